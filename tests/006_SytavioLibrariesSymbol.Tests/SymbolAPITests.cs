/*
 * Runs the symbol library's loader on three listing formats written to temp files, checking the
 * format code LoadSymbolFile returns and then looking symbols up with GetSymbolInfoEx and
 * GetStructureFieldsEx. The lookups take no file argument, so each test loads its file before it
 * asks anything. The last test builds a Variable by hand and checks its text form and its array
 * dimensions.
 */
using System.Collections.Specialized;
using System.IO;
using Sytavio.Libraries.Symbol.Common;
using Sytavio.RENBETIX.Symbol.Interop;
using Xunit;

namespace Sytavio.Libraries.Symbol.Tests
{
    public class SymbolAPITests
    {
        /// <summary>
        /// Two plain globals, a struct type whose fields carry offsets, an instance of that struct,
        /// and a function with a frame-relative local. LoadsCosmicListing looks up table as a
        /// one-dimensional array of 4 items and position as a struct.
        /// </summary>
        internal const string CosmicListing =
            "source file main.c:\n" +
            "char counter at 0x1000\n" +
            "int table[4] at 0x1010\n" +
            "struct pos {\n" +
            "\tint x offset 0\n" +
            "\tchar flag offset 2\n" +
            "} position at 0x1002\n" +
            "void main() lines 10 to 20 at 0x2000-0x2050\n" +
            "\tauto int i at -2 from frame pointer\n" +
            "\n";

        /// <summary>
        /// Overwrites any file of that name left in the temp folder and returns its full path. The
        /// three tests use different names, so their files do not overlap.
        /// </summary>
        internal static string Write(string name, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void LoadsIarListing()
        {
            // Addresses are hex with an H suffix and sit between BEGIN and END, so 1002H is
            // expected back as 0x1002 for flags.
            string file = Write("symbols.iar", "BEGIN\n1000H   counter\n1002H   flags\nEND\n");
            Assert.Equal(SymbolResult.IarFormat, SymbolAPI.LoadSymbolFile(file, 0));
            int address = 0, items = 0, arrayDim = 0;
            string dataType = null;
            // The int[4] receives the size of each array dimension. Only the address is checked
            // here.
            Assert.Equal(SymbolResult.Success, SymbolAPI.GetSymbolInfoEx("flags", ref address, ref items, ref dataType, ref arrayDim, new int[4]));
            Assert.Equal(0x1002, address);
        }

        [Fact]
        public void LoadsCosmicListing()
        {
            string file = Write("symbols.cos", CosmicListing);
            Assert.Equal(SymbolResult.ExtendedCosmicFormat, SymbolAPI.LoadSymbolFile(file, 0));
            int address = 0, items = 0, arrayDim = 0;
            string dataType = null;
            var sizes = new int[4];
            // table is declared int table[4] at 0x1010, so the expected values are address 0x1010,
            // 4 items, 1 dimension and a first-dimension size of 4.
            Assert.Equal(SymbolResult.Success, SymbolAPI.GetSymbolInfoEx("table", ref address, ref items, ref dataType, ref arrayDim, sizes));
            Assert.Equal(new object[] { 0x1010, 4, 1, 4 }, new object[] { address, items, arrayDim, sizes[0] });
            // A struct symbol answers StructSuccess instead of Success. dataType now holds the
            // type name that GetStructureFieldsEx takes in the next call.
            Assert.Equal(SymbolResult.StructSuccess, SymbolAPI.GetSymbolInfoEx("position", ref address, ref items, ref dataType, ref arrayDim, sizes));
            Assert.Equal(0x1002, address);
            int fields = 0;
            var types = new StringCollection();
            var names = new StringCollection();
            var offsets = new int[8];
            // Each output array has eight slots, which is enough for the two fields of struct pos:
            // x at offset 0 and flag at offset 2.
            Assert.Equal(SymbolResult.Success, SymbolAPI.GetStructureFieldsEx(dataType, ref fields, types, names, offsets, new int[8], new int[8, 4], new int[8]));
            Assert.Equal(2, fields);
            Assert.Equal(new[] { "x", "flag" }, new[] { names[0], names[1] });
            Assert.Equal(new[] { 0, 2 }, new[] { offsets[0], offsets[1] });
        }

        [Fact]
        public void LoadsXymDocument()
        {
            // int is 2 bytes wide. outer returns a pointer to inner, and fp points to outer, so
            // fp's type name has to be spelled through two levels of function pointer. counter is
            // a plain int at address 4096.
            string file = Write("symbols.xym",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<XYMDocument version=\"2.52\" dwarfVersion=\"2\" endianness=\"LittleEndian\" dataStructureAlignment=\"1\">\n" +
                "  <FundamentalTypeSizeCollection><FundamentalTypeSize name=\"int\" size=\"2\" /></FundamentalTypeSizeCollection>\n" +
                "  <SourceFileCollection><SourceFile fileName=\"main.c\" /></SourceFileCollection>\n" +
                "  <UserTypeCollection><Structure originalTypeName=\"pos\" xymTypeName=\"pos\" size=\"2\"><MemberCollection>\n" +
                "    <Member name=\"x\" location=\"0\" hasAbsoluteLocation=\"false\" isStatic=\"false\"><VariableDefinition><Fundamental typeName=\"int\" /></VariableDefinition></Member>\n" +
                "  </MemberCollection></Structure>\n" +
                "  <Subroutine xymTypeName=\"inner\" size=\"2\"><Signature><ReturnType><Fundamental typeName=\"int\" /></ReturnType></Signature></Subroutine>\n" +
                "  <Subroutine xymTypeName=\"outer\" size=\"2\"><Signature><ReturnType><PointerTo><UserTypeReference xymTypeName=\"inner\" /></PointerTo></ReturnType></Signature></Subroutine></UserTypeCollection>\n" +
                "  <InstanceGroupCollection><InstanceGroup ownerSourceFile=\"main.c\">\n" +
                "    <Function name=\"origin\" isStatic=\"false\" address=\"8192\" isExtern=\"false\" endAddress=\"8208\"><Signature><ReturnType><UserTypeReference xymTypeName=\"pos\" /></ReturnType></Signature></Function>\n" +
                "    <Variable name=\"fp\" isStatic=\"false\" address=\"4098\" isExtern=\"false\"><VariableDefinition><PointerTo><UserTypeReference xymTypeName=\"outer\" /></PointerTo></VariableDefinition></Variable>\n" +
                "    <Variable name=\"counter\" isStatic=\"false\" address=\"4096\" isExtern=\"false\"><VariableDefinition><Fundamental typeName=\"int\" /></VariableDefinition></Variable>\n" +
                "  </InstanceGroup></InstanceGroupCollection>\n" +
                "  <Metadata><XmlMetadata version=\"1\"><XmlMetadataItemCollection /></XmlMetadata></Metadata>\n" +
                "</XYMDocument>\n");
            Assert.Equal(SymbolResult.XYMFormat, SymbolAPI.LoadSymbolFile(file, 0));
            int address = 0, items = 0, arrayDim = 0;
            string dataType = null;
            Assert.Equal(SymbolResult.Success, SymbolAPI.GetSymbolInfoEx("counter", ref address, ref items, ref dataType, ref arrayDim, new int[4]));
            Assert.Equal(new object[] { 4096, "int" }, new object[] { address, dataType });
            Assert.Equal(SymbolResult.Success, SymbolAPI.GetSymbolInfoEx("fp", ref address, ref items, ref dataType, ref arrayDim, new int[4]));
            // Trace of the declarator: fp is a pointer to outer, outer returns a pointer to inner,
            // and inner returns int, which nests into int (*(*)())().
            Assert.Equal(new object[] { 4098, "int (*(*)())()" }, new object[] { address, dataType });
        }

        [Fact]
        public void VariableWithoutIdOrEnumBaseFormats()
        {
            // xymSetEnumDT gives the variable the type "enum modes", and ToString prints the type,
            // the ID and then "offset" followed by Addr (4).
            var mode = new Variable { ID = "mode", Addr = 4 };
            mode.xymSetEnumDT("modes");
            Assert.Equal("enum modes mode offset 4", mode.ToString());
            // A Variable with no ID still records array dimensions in the order they are added.
            var unnamed = new Variable();
            unnamed.AddArrayDimension(3);
            Assert.Equal(new[] { 3 }, unnamed.GetArrayData);
        }
    }
}
