using System.IO;
using System.Linq;
using Sytavio.XYMLibrary;
using Sytavio.XYMLibrary.Metrics;
using Sytavio.XYMLibrary.Runtime;
using Xunit;

namespace Sytavio.XYMLibrary.Tests
{
    public class XYMDocumentTests
    {
        /// <summary>
        /// The document declares int as 2 bytes and big endian. So pos is 3 bytes: int x at 0 and
        /// unsigned char flag at 2, and position at 4098 follows the 2-byte counter at 4096.
        /// </summary>
        internal const string Document =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<XYMDocument version=""2.52"" dwarfVersion=""2"" endianness=""BigEndian"" dataStructureAlignment=""1"">
  <FundamentalTypeSizeCollection>
    <FundamentalTypeSize name=""unsigned char"" size=""1"" />
    <FundamentalTypeSize name=""int"" size=""2"" />
  </FundamentalTypeSizeCollection>
  <SourceFileCollection><SourceFile fileName=""main.c"" /></SourceFileCollection>
  <UserTypeCollection>
    <Structure ownerSourceFile=""main.c"" originalTypeName=""struct pos"" xymTypeName=""pos"" size=""3"">
      <MemberCollection>
        <Member name=""x"" location=""0"" hasAbsoluteLocation=""false"" isStatic=""false""><VariableDefinition><Fundamental typeName=""int"" /></VariableDefinition></Member>
        <Member name=""flag"" location=""2"" hasAbsoluteLocation=""false"" isStatic=""false""><VariableDefinition><Fundamental typeName=""unsigned char"" /></VariableDefinition></Member>
      </MemberCollection>
    </Structure>
  </UserTypeCollection>
  <InstanceGroupCollection>
    <InstanceGroup ownerSourceFile=""main.c"">
      <Variable name=""counter"" isStatic=""false"" address=""4096"" isExtern=""false""><VariableDefinition><Fundamental typeName=""int"" /></VariableDefinition></Variable>
      <Variable name=""position"" isStatic=""false"" address=""4098"" isExtern=""false""><VariableDefinition><UserTypeReference ownerSourceFile=""main.c"" xymTypeName=""pos"" /></VariableDefinition></Variable>
    </InstanceGroup>
  </InstanceGroupCollection>
  <Metadata><XmlMetadata version=""1""><XmlMetadataItemCollection /></XmlMetadata></Metadata>
</XYMDocument>";

        [Fact]
        public void LoadsValidatesAndDecodesValues()
        {
            string file = Path.Combine(Path.GetTempPath(), "xym-test.xym");
            // A fixed temp path, overwritten on each run.
            File.WriteAllText(file, Document);

            string message;
            // On failure the validation message becomes the assert message.
            Assert.True(XYMDocument.ValidateDocument(file, out message), message);
            XYMDocument document = XYMDocument.Load(file);
            Assert.True(document.Validate());

            RuntimeInstanceCreationResult result = document.CreateRuntimeInstances();
            Assert.Empty(result.GetFailures());
            BaseRuntimeInstance[] instances = result.GetRuntimeInstances();
            BaseRuntimeInstance counter = instances.Single(i => i.Name == "counter");
            Assert.Equal(4096u, counter.Address);
            Assert.Equal(2, counter.Size);
            // ReadValue decodes the given buffer at the given offset: big endian 12 34 gives
            // 0x1234.
            Assert.Equal((short)0x1234, counter.ReadValue(new byte[] { 0x12, 0x34 }, 0));

            var position = (BaseRuntimeTypeWithMembers)instances.Single(i => i.Name == "position");
            Assert.Equal(3, position.Size);
            // The raw bytes are split by member location: 00 05 gives x = 5 and FF gives flag =
            // 255.
            position.SetRawValue(new byte[] { 0x00, 0x05, 0xFF });
            Assert.Equal(new object[] { (short)5, (byte)255 }, position.Members.Select(m => m.Value).ToArray());
        }

        private static XYMDocument Load(string xml)
        {
            return XYMDocument.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void DecodesMemberAtAbsoluteLocation()
        {
            // With an absolute location, flag's Address is 4100 and its Location is relative to
            // position: 4100 - 4098 = 2.
            XYMDocument document = Load(Document.Replace(@"name=""flag"" location=""2"" hasAbsoluteLocation=""false""", @"name=""flag"" location=""4100"" hasAbsoluteLocation=""true"""));

            var position = (BaseRuntimeTypeWithMembers)document.CreateRuntimeInstances().GetRuntimeInstances().Single(i => i.Name == "position");
            BaseRuntimeInstance flag = position.Members[1];
            Assert.Equal(4100u, flag.Address);
            Assert.Equal(2L, flag.Location);
            position.SetRawValue(new byte[] { 0x00, 0x05, 0x7F });
            Assert.Equal((byte)0x7F, flag.Value);
        }

        [Fact]
        public void ReplacedTypeSizesAndUndeclaredDoubleMakeVirtualInstances()
        {
            XYMDocument document = Load(Document);
            // The document's declared sizes are dropped, and lookups by name find only entries
            // added afterwards.
            document.FundamentalTypeSizeCollection.Clear();
            document.FundamentalTypeSizeCollection.Add(new XYMFundamentalTypeSize { Name = "int", Size = 2 });
            Assert.Equal(2L, document.FundamentalTypeSizeCollection.GetItem("int").Size);
            // A size not yet named waits without a key, and is removed like any other.
            var unnamed = new XYMFundamentalTypeSize { Size = 4 };
            document.FundamentalTypeSizeCollection.Add(unnamed);
            Assert.True(document.FundamentalTypeSizeCollection.Remove(unnamed));

            // Double has no declared size here, so the 8 bytes are passed in and read big endian.
            VirtualRuntimeFundamental number = document.CreateVirtualRuntimeInstance("number", 0x2000, FwFundamentalDataType.Double, 8);
            Assert.Equal(8, number.Size);
            Assert.Equal(1.5, number.ReadValue(new byte[] { 0x3F, 0xF8, 0, 0, 0, 0, 0, 0 }, 0));
        }

        [Fact]
        public void InstanceGroupAddedAgainCreatesItsInstances()
        {
            XYMDocument document = Load(Document);
            XYMInstanceGroup group = document.InstanceGroupCollection[0];
            // The group is taken out and added back, and its items still create instances at their
            // declared addresses.
            document.InstanceGroupCollection.Remove(group);
            document.InstanceGroupCollection.Add(group);

            Assert.Equal(4096u, group.Items[0].CreateRealInstance().Address);
        }

        [Fact]
        public void MasksOnStructureAreReportedAsMetadataErrors()
        {
            // Two masks are put on position, a structure. The test expects a single metadata error
            // about fundamental types, not one for each mask.
            XYMDocument document = Load(Document
                .Replace(@"xymTypeName=""pos"" /></VariableDefinition>", @"xymTypeName=""pos"" /></VariableDefinition><FwMetaPropertyRefCollection><FwMetaPropertyRef idRef=""1"" /><FwMetaPropertyRef idRef=""2"" /></FwMetaPropertyRefCollection>")
                .Replace("</XmlMetadata>", @"</XmlMetadata><FwMetadata><FwMetaPropertyCollection><FwMetaSimpleProperty id=""1"" name=""mask"" value=""1"" /><FwMetaSimpleProperty id=""2"" name=""mask"" value=""2"" /></FwMetaPropertyCollection></FwMetadata>"));

            BaseRuntimeInstance position = document.CreateRuntimeInstances().GetRuntimeInstances().Single(i => i.Name == "position");
            Assert.Contains("fundamental type", Assert.Single(position.Metadata.Errors));
        }

        [Fact]
        public void MetricsListEachUnmatchedSymbolOnce()
        {
            // counter matches the add item and nothing matches "none". So position is the only
            // unmatched symbol.
            MetricsRule rule = new MetricsRule { Name = "ram", Algorithm = RuleAlgorithm.Logical };
            rule.Items.Add(new MetricsAdd { RegExpression = "counter", Group = "counters" });
            rule.Items.Add(new MetricsSub { RegExpression = "none", Group = "none" });
            MetricsDocument metrics = new MetricsDocument();
            metrics.RuleCollection.Add(rule);

            metrics.CalculateMetrics(Load(Document));
            // Each unmatched entry is tab-separated, and its first field is "file;name;".
            Assert.Equal("main.c;position;", Assert.Single(rule.UnmatchedDescriptions).Split('\t')[0]);
        }

        [Fact]
        public void BrokenDocumentIsReported()
        {
            string message;
            // An endianness outside the schema's values fails validation, and the message names
            // the attribute.
            var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Document.Replace(@"endianness=""BigEndian""", @"endianness=""Sideways""")));
            Assert.False(XYMDocument.ValidateDocument(stream, out message));
            Assert.Contains("endianness", message);
        }
    }
}
