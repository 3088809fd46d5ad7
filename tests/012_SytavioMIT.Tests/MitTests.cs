/*
 * Tests for the MIT programming tool: service registration and platform loading, argument parsing,
 * S-record serialisation, and a program, read and verify run against the DAAS board on serial port
 * 3. Each test gets its object factory through SetUp and takes every service from it. WriteImage
 * writes a small S19 file with one four-byte S1 record at 0x8000, and Map turns a space-separated
 * argument line into a mapper that has been set up.
 */
using System.IO;
using System.Linq;
using Sytavio.MIT;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.Motorola;
using Xunit;

namespace Sytavio.MIT.Tests
{
    public class MitTests
    {
        /// <summary>
        /// Setup is called on the factory before any service is instantiated from it in these
        /// tests.
        /// </summary>
        static IObjectFactory SetUp()
        {
            var factory = ObjectFactory.Instance();
            factory.Setup();
            return factory;
        }

        static string WriteImage(string name, string data)
        {
            // One S1 record of four bytes at 0x8000, with its checksum.
            byte[] bytes = { 0x07, 0x80, 0x00 };
            // The eight hex digits of data become four bytes, two digits each. The count byte 0x07
            // covers 2 address bytes, 4 data bytes and 1 checksum byte.
            bytes = bytes.Concat(Enumerable.Range(0, 4).Select(i => System.Convert.ToByte(data.Substring(i * 2, 2), 16))).ToArray();
            // The checksum is the ones' complement of the low byte of the sum of count, address
            // and data bytes. For "01020304": 0x07 + 0x80 + 0x00 + 1 + 2 + 3 + 4 = 0x91, and ~0x91
            // is 0x6E.
            string line = "S1" + string.Concat(bytes.Select(b => b.ToString("X2"))) + ((byte)~bytes.Sum(b => b)).ToString("X2");
            string path = Path.Combine(Path.GetTempPath(), name);
            // The image is a fixed S0 header, the data record and a fixed S9 end record.
            File.WriteAllText(path, "S0030000FC\r\n" + line + "\r\nS9030000FC\r\n");
            return path;
        }

        [Fact]
        public void SetupRegistersServicesAndEveryPlatformLoads()
        {
            var factory = SetUp();
            Assert.Contains(typeof(IArgumentsMapper), factory.GetServices());
            Assert.NotNull(factory.Instantiate<ISRecordInspector>());

            var platforms = factory.Instantiate<IPlatformInfoRetriever>().RetrievePlatforms();
            // Renesas3x has to be among the platforms, since the argument tests below use it.
            Assert.Contains("Renesas3x", platforms);
            // Each platform the retriever lists must give both settings and an algorithm built
            // from those settings.
            foreach (var platform in platforms)
            {
                var settings = factory.InstantiateSettings(platform);
                Assert.NotNull(settings);
                Assert.NotNull(factory.InstantiateAlgorithm(settings));
            }
        }

        [Fact]
        public void ArgumentLineIsParsedAndABadArgumentRejected()
        {
            var factory = SetUp();
            string image = WriteImage("mit-args.s19", "01020304");

            // Map splits on single spaces, so the image path must contain no space.
            IArgumentsMapper mapper = Map(factory, "/Platform=Renesas3x /Action=Program /SRecord=" + image);
            // An empty string means the mapper found no argument error.
            Assert.Equal("", mapper.FindArgumentError());
            Assert.Equal("Renesas3x", mapper.Platform());
            // The single S-record image starts at 0x8000, the address WriteImage puts its one
            // record at.
            Assert.Equal(0x8000u, mapper.SRecord().Single().Contents.MinAddress);

            // A misspelled key ("Platfrom") gives an error, and so does leaving out the /SRecord
            // argument.
            Assert.NotEqual("", Map(factory, "/Platfrom=Renesas3x /Action=Program /SRecord=" + image).FindArgumentError());
            Assert.NotEqual("", Map(factory, "/Platform=Renesas3x /Action=Program").FindArgumentError());

            // An input file's settings, a number list in its parenthesised form among them.
            var settings = factory.Instantiate<IInputFileInterpreter>().InstantiateFromInputFileContents("/Platform=Renesas3x\r\n/General_DefaultBoardId=(1;0x2)");
            // The list "(1;0x2)" mixes decimal and hex and still gives the bytes 1 and 2.
            Assert.Equal(new byte[] { 1, 2 }, settings.General_DefaultBoardId);
        }

        [Fact]
        public void SerializerWritesTheRecordsItIsSetUpFor()
        {
            var factory = SetUp();
            var image = factory.Instantiate<ISRecordFromFileFactory>().Instantiate(WriteImage("mit-serialize.s19", "A1B2C3D4"));
            string path = Path.Combine(Path.GetTempPath(), "mit-serialize.s28");
            factory.Instantiate<ISRecordSerializer>().Setup(" ", 0x1E, SRecordFormatCodes.S2_S8_FORMAT).Serialize(image, path);
            Assert.StartsWith("S208008000A1B2C3D4", File.ReadAllLines(path)[1]);
        }

        static IArgumentsMapper Map(IObjectFactory factory, string line)
        {
            // The tokens become arguments, are merged with "InputFile" given, and are handed to a
            // new mapper through Setup before it is queried.
            var args = factory.Instantiate<IArgumentsMerger>().Merge(factory.Instantiate<IArgumentsFactory>().Instantiate(line.Split(' ')), "InputFile");
            var mapper = factory.Instantiate<IArgumentsMapper>();
            mapper.Setup(args);
            return mapper;
        }

        [Fact]
        public void ProgramThenVerifyAgainstTheDaasStandIn()
        {
            var factory = SetUp();
            var serial = factory.Instantiate<ISerialPortController>();
            serial.ChosenPort = 3;
            serial.ChosenBaudRate = 9600;
            // The port is opened before the algorithm runs and is closed in the finally block, so
            // a failing assert still frees port 3.
            serial.Open(3, 9600, 1000);
            try
            {
                var srecs = factory.Instantiate<ISRecordFromFileFactory>();
                var image = srecs.Instantiate(WriteImage("mit-a.s19", "A1B2C3D4"));
                var other = srecs.Instantiate(WriteImage("mit-b.s19", "A1B2C3D5"));

                // The platform whose firmware programs itself: it needs no plug-in, whose images are blank here.
                var settings = factory.InstantiateSettings("InductionHobControl");
                settings.General_SleepTimeBeforeReconnecting = 0;
                var algorithm = factory.InstantiateAlgorithm(settings);
                algorithm.Setup();
                // The image goes to internal flash, and the read-back of that memory type is kept
                // for the comparisons at the end.
                algorithm.ExecuteProgram(new[] { new ContentAndType(image, MemoryType.FlashInternal) });
                var read = algorithm.ExecuteRead().Single(c => c.MemType == MemoryType.FlashInternal).Contents;
                // TearDown ends the programming run before the collaborators are set up again for
                // reading the IDs.
                algorithm.TearDown();

                // As the compliance run does: collaborators set up once, then the IDs read with a read plug-in
                // of its own, uploaded in chunks. The hardware ID follows the board ID (0x409).
                Sytavio.RENBETIX.Daas.DaasAPI.SendWrite(3, 0x409, 4, new byte[] { 0x24, 0x49, 0x48, 0x43 });
                // The read plug-in is the same test image, with its entry point at 0x8000, where
                // the image's only record starts.
                settings.Plugin_Read = new Sytavio.MIT.Components.Plugins.PluginDescriptor { Executable = image, EntryPoint = 0x8000, Name = "read" };
                algorithm.SetupCollaborators();
                var info = algorithm.AlgorithmAdvanced.RetrieveInfo;
                info.Execute(settings);
                // The expected hardware ID comes from the four bytes written to the board at
                // 0x409.
                Assert.Equal("IHC", info.HardwareId);

                var inspector = factory.Instantiate<ISRecordInspector>();
                // The programmed image matches what was read back on their common addresses,
                // outside the no-verification areas.
                Assert.True(inspector.CheckIntersectionContentsAreEqual(image, read, settings.Firmware_NoVerificationAreas));
                // The other image differs only in its last byte (D5 against D4), and that one byte
                // is enough to make the comparison fail.
                Assert.False(inspector.CheckIntersectionContentsAreEqual(other, read, settings.Firmware_NoVerificationAreas));
            }
            finally
            {
                serial.Close(3);
            }
        }
    }
}
