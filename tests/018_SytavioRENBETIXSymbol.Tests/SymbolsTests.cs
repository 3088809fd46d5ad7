using System.IO;
using Xunit;

namespace Sytavio.RENBETIX.Symbol.Tests
{
    public class SymbolsTests
    {
        /// <summary>
        /// Struct sizes follow from the last field's offset plus its size: pos is 3 bytes and seg,
        /// with two pos at 0 and 3, is 6. The union field, the function and its frame-relative
        /// local are parsed alongside.
        /// </summary>
        const string CosmicListing =
            "source file main.c:\n" +
            "char counter at 0x1000\n" +
            "struct pos {\n" +
            "\tint x offset 0\n" +
            "\tchar flag offset 2\n" +
            "} position at 0x1002\n" +
            "struct pos home at 0x1010\n" +
            "struct seg {\n" +
            "\tstruct pos start offset 0\n" +
            "\tstruct pos stop offset 3\n" +
            "} line at 0x1020\n" +
            "union node {\n" +
            "\tunion node *next offset 0\n" +
            "\tint v offset 0\n" +
            "} head at 0x1040\n" +
            "struct box {\n" +
            "\tunion node inner offset 0\n" +
            "\tchar flag offset 2\n" +
            "} boxed at 0x1050\n" +
            "void main() lines 10 to 20 at 0x2000-0x2050\n" +
            "\tauto int i at -2 from frame pointer\n" +
            "\n";

        /// <summary>
        /// ext is a 2 by 3 int array, 6 elements. The parameter name "*value" carries the pointer
        /// mark, which ends up in the type as "int *".
        /// </summary>
        const string ExternalXml =
            "<ExternalSymbols>" +
            "<Variable><VariableName>ext</VariableName><PhysicalAddress>8192</PhysicalAddress><TypeName>int</TypeName>" +
            "<ElementsNumber>6</ElementsNumber><ArrayDimensions>2</ArrayDimensions><InitialRead>1</InitialRead><FinalWrite>0</FinalWrite>" +
            "<Array><ArraySize>2</ArraySize></Array><Array><ArraySize>3</ArraySize></Array></Variable>" +
            "<Function><FunctionName>extf</FunctionName><PhysicalAddress>12288</PhysicalAddress><ReturnTypeName>void</ReturnTypeName>" +
            "<ParametersNumber>1</ParametersNumber><Parameter><ParameterTypeName>int</ParameterTypeName><ParameterName>*value</ParameterName></Parameter></Function>" +
            "</ExternalSymbols>";

        static string Write(string name, string text)
        {
            // Fixed temp names are used, overwritten on each run.
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void CreatesSymbolsFromCosmicListing()
        {
            Symbols symbols = Symbols.CreateSymbols(Write("symbols18.cos", CosmicListing));
            Assert.Equal(0x1000u, symbols.Variables["counter"].PhysicalAddress);
            Assert.Equal("position", symbols.GetVariableName(0x1002u));
            Assert.Equal("main", symbols.GetFunctionName(0x2000u));
            Assert.True(symbols.Structures.ContainsKey("pos"));
            // home reuses struct pos by name, so it gets the same size as the inline definition.
            Assert.Equal(new[] { 3, 3, 6 }, new[] { symbols.Variables["position"].Size, symbols.Variables["home"].Size, symbols.Variables["line"].Size });
            Assert.Equal("pos", symbols.Structures["seg"].FieldTypeNames[1]);
            // A union-typed field records the union's name without the keyword.
            Assert.Equal("node", symbols.Structures["box"].FieldTypeNames[0]);
        }

        [Fact]
        public void MergesExternalSymbols()
        {
            // The second file's symbols are added to those of the listing.
            Symbols symbols = Symbols.CreateSymbols(Write("symbols18b.cos", CosmicListing), Write("external.xml", ExternalXml));
            Variable ext = symbols.Variables["ext"];
            Assert.Equal(new[] { 2, 3 }, ext.ArraySizes);
            Assert.Equal(8192u, ext.PhysicalAddress);
            Function extf = symbols.Functions["extf"];
            Assert.Equal("value", extf.ParameterNames[0]);
            Assert.Equal("int *", extf.ParameterTypeNames[0]);
        }

        [Fact]
        public void MissingFileIsReported()
        {
            var ex = Assert.Throws<FileNotFoundException>(() => Symbols.CreateSymbols(Path.Combine(Path.GetTempPath(), "no-such.cos")));
            // The message is matched exactly.
            Assert.Equal("The symbol file was not found.", ex.Message);
        }
    }
}
