/*
 * Tests for monitored variables: how a read value is formatted for display, how pointer and RCI
 * 2.0 references resolve to addresses, how a memory range is read through the DAAS adapter, and
 * how the connection speed is reported. The tests write the static fields Program.protocol,
 * Program.VariablesToMonitored and Program.EnumItemDisplay, which the code under test reads.
 * FakeProtocol gives one connected board, HC1 with service data "SD", and its reads return one
 * fixed value. Bare builds the DAAS adapter and connector without running their field
 * initialisers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector;
using Sytavio.RENBETIX.Symbol;
using Xunit;
using H = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace SidekickPC.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, so tests that share the static Program
    /// fields cannot overwrite each other's values mid-test.
    /// </summary>
    [Collection("Program state")]
    public class PmrFormattingTests
    {
        public PmrFormattingTests()
        {
            // xUnit makes a new instance for each test, so each test runs under the invariant
            // culture and the expected strings can use "." as the decimal separator, as in "12.0
            // C".
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void DisplayValue_NarrowsScalesAndLabels()
        {
            var direct = new MonitoredVariable { Type = H.DataType.DataType_UInt8, VariableReferenceType = H.VariableType.VariableType_Direct,
                ValMultiplier = 0.5, ValOffSet = -10, ValPrecision = 1, ShowMode = H.ShowMode.ShowMode_Dec, Units = "C", Code = "" };
            // 300 read as a byte is 44; 44 * 0.5 - 10 = 12
            Assert.Equal("12.0 C", PMRVariableFormatter.DisplayValue(direct, 300));

            // The expected text is 31 (0x1F) padded to four hex digits, which matches the two-byte
            // Size, followed by " Hex" instead of units.
            var hex = new MonitoredVariable { Type = H.DataType.DataType_UInt16, Size = 2, ShowMode = H.ShowMode.ShowMode_Hex, Units = "", Code = "" };
            Assert.Equal("001F Hex", PMRVariableFormatter.DisplayValue(hex, 31));

            // The item is found by Name "Door" and ServiceData "SD", which match the variable's
            // EnumerationName and ServiceData; its Value 3 gives the label "Open".
            Program.EnumItemDisplay = new List<EnumerationItem> { new EnumerationItem { Name = "Door", ServiceData = "SD", Value = 3, ItemDisplayName = "Open" } };
            var enumerated = new MonitoredVariable { Type = H.DataType.DataType_UInt8, EnumerationName = "Door", ServiceData = "SD", Units = "", Code = "E3" };
            // An enumerated value is shown as the variable's Code, " : " and the item's display
            // name, not as a number.
            Assert.Equal("E3 : Open", PMRVariableFormatter.DisplayValue(enumerated, 3));
        }

        [Fact]
        public void PointerSolver_ReadsThePointerAndShiftsHighOffsets()
        {
            var symbols = new Symbols();
            // The pointer variable is two bytes at 0x200 on the board the fake protocol lists, so
            // Prepare can find it there.
            symbols.Variables["ptr"] = new Variable { VariableName = "ptr", PhysicalAddress = 0x200, Size = 2 };
            Program.protocol = new FakeProtocol(symbols, 0x0100);
            Program.VariablesToMonitored = new BindingList<MonitoredVariable>();

            var pmr = new MonitoredVariable { Name = "level", ReferenceSymbol = "ptr", Id = H.BoardId.HC1, ServiceData = "SD", Size = 2, MemoryOffSet = 4 };
            // Prepare reads the pointer through the protocol's table processor. The fake answers
            // 0x0100, and with offset 4 the solved variable's address is that value, 0x0100.
            Variable solved = new PointerSolver().Prepare(pmr);
            Assert.Equal("level", solved.VariableName);
            Assert.Equal(0x0100u, solved.PhysicalAddress);

            // 70000 is 0x11170, so it does not fit in 16 bits; the test expects 0x10100, which is
            // the pointer value plus 0x10000.
            pmr.MemoryOffSet = 70000;
            Assert.Equal(0x10100u, new PointerSolver().Prepare(pmr).PhysicalAddress);

            pmr.ReferenceSymbol = "missing";
            // A reference symbol that is not among the board's variables ends in a
            // SideKickException, not a null result.
            Assert.Throws<cDiagnostic.SideKickException>(() => new PointerSolver().Prepare(pmr));
        }

        [Fact]
        public void RciCollections_SolveRci20VariablesAndFlagASymbolThatIsOnlyAStructure()
        {
            var symbols = new Symbols();
            // The symbols hold a structure named motor_t but no variable of that name, so the
            // motor entry's reference symbol cannot be solved as a variable.
            symbols.Structures["motor_t"] = new Structure();
            Program.protocol = new FakeProtocol(symbols, 0);
            // The variable carries its own PhysicalAddress of 0x200 and a MemoryOffSet of 4; after
            // solving, the board's "level" variable is expected at 0x200 + 4 = 0x204.
            var level = new MonitoredVariable { Name = "level", ReferenceSymbol = "level", RefType = H.ReferenceType.RCI_2_0_SYMBOL, Id = H.BoardId.HC1, ServiceData = "SD", Size = 2, PhysicalAddress = 0x200, MemoryOffSet = 4 };
            var motor = new MonitoredVariable { Name = "Motor", DisplayName = "Motor", ReferenceSymbol = "motor_t", RefType = H.ReferenceType.MOTHER_BOARD_CONTROL, VariableReferenceType = H.VariableType.SINGLE, Id = H.BoardId.HC1, ServiceData = "SD", Size = 1 };
            Program.VariablesToMonitored = new BindingList<MonitoredVariable> { level, motor };

            // Solver runs first and the preparer after it, as the program runs them. The asserts
            // check the board's symbol table and the motor entry after both steps.
            new Solver().Execute();
            new RciCollectionPreparer().Prepare();
            Assert.Equal(0x204u, symbols.Variables["level"].PhysicalAddress);
            Assert.True(motor.IsMissingReferenceSymbol);
            // A missing reference symbol also changes the shown name, to the display name followed
            // by the symbol in parentheses.
            Assert.Equal("Motor(motor_t)", motor.DisplayName);
        }

        // The DAAS board stand-in (stubs/native/DaasComm.c) holds 60 bytes; a short and a long range read them back.
        [Fact]
        public void ReadMemoryRange_GivesTheBytesInAddressOrderBelowAndAbove50()
        {
            // The bytes 1 to 60 make any misplaced or reordered byte show in the comparison.
            byte[] memory = Enumerable.Range(1, 60).Select(i => (byte)i).ToArray();
            var processor = new DaasTableProcessor(true, true, false);
            processor.Connect(9);
            // All 60 bytes are written to port 9 from 0x1000, so 0x1000 to 0x103B hold known
            // values before the host reads them back.
            Sytavio.RENBETIX.Daas.DaasAPI.SendWrite(9, 0x1000, 60, memory);
            // The adapter is built without initialisers and given the connected table processor,
            // so reads through Program.protocol go to port 9.
            var adapter = Bare<DaasProtocolAdapterClass>();
            adapter.TableProcessor = processor;
            Program.protocol = adapter;
            try
            {
                // The end address is exclusive: 0x1000 to 0x100A gives 10 bytes, the first ten
                // written.
                Assert.Equal(memory.Take(10), new HostImplementation().ReadMemoryRange(0x1000, 0x100A, 0));
                // 0x103C - 0x1000 = 60, so this read takes all the written bytes and is longer
                // than 50.
                Assert.Equal(memory, new HostImplementation().ReadMemoryRange(0x1000, 0x103C, 0));
            }
            finally { processor.Disconnect(); }
        }

        [Fact]
        public void GetBaudRate_IsTheConnectionSpeed()
        {
            // Each rate is tried on a new adapter and connector, so no speed carries over from one
            // check to the next.
            foreach (BaudRate rate in new[] { BaudRate.Baud57600, BaudRate.Baud115200, BaudRate.Baud460800 })
            {
                var adapter = Bare<DaasProtocolAdapterClass>();
                var connector = Bare<DAASConnector>();
                // The speed is stored as the enum's int value; getBaudRate has to turn it back
                // into the same BaudRate member on both classes.
                adapter.CommunicationSpeed = connector.CommunicationSpeed = (int)rate;
                Assert.Equal(rate, adapter.getBaudRate());
                Assert.Equal(rate, connector.getBaudRate());
            }
        }

        // Made without the field initialisers, which read the program's settings file (this test process has none).
        static T Bare<T>() { return (T)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T)); }

        /// <summary>One board whose table processor answers every read with the same value.</summary>
        private class FakeProtocol : IProtocol, ITableProcessor
        {
            /// <summary>
            /// The value returned by every single-item read, such as a pointer's contents in the
            /// pointer test.
            /// </summary>
            private readonly int value;

            public FakeProtocol(Symbols symbols, int value)
            {
                this.value = value;
                // The fake is its own table processor, so code that reads through
                // protocol.TableProcessor reaches Read(RemoteControlItem) on this instance.
                TableProcessor = this;
                // The board's Id HC1 and service data "SD" match those of the test variables, so
                // the solvers look up symbols on this board.
                ConnectedBoards = new List<ConnectedBoard> { new ConnectedBoard { Id = H.BoardId.HC1, SWIdentity = new H.Identification { ServiceData = "SD" }, SymbolVariables = symbols } };
            }

            /// <summary>
            /// Every item read gets the same value, whatever its address.
            /// </summary>
            public void Read(RemoteControlItem item) { item.Value = value; }
            public bool Is32bitMicrocontroller { get; set; } = true;
            public ITableProcessor TableProcessor { get; set; }
            public List<ConnectedBoard> ConnectedBoards { get; set; }
            public int CommunicationSpeed { get; set; }
            public bool IsConnected { get; set; }
            public event OnProtocolFailureHandler OnProtocolFailure { add { } remove { } }
            public BaudRate getBaudRate() { return default(BaudRate); }
            public List<ConnectedBoard> Connect() { return ConnectedBoards; }
            public void Disconnect() { }
            public void Reset() { }
            public IEnumerable<Sytavio.Sidekick.Diagnostics.Utilities.TimestampedMessage> GetLoggedMessages() { return null; }
            public string GetPrintLoggedMessages() { return null; }
            public void Start() { }
            public void Stop() { }
            public void Write(RciCollection items) { }
            public void Write(RemoteControlItem item) { }
            public void Read(RciCollection items) { }
            public void SetConnectionSpeed(BaudRate rate) { }
            public void Connect(int port) { }
            public void SendCommand(CommandCode command) { }
            public int ConnectionPort { get { return 0; } }
            public string ConnectionID { get { return "fake"; } }
            public string ConnectionID1 { get { return "fake"; } }
            public BaudRate ConnectionSpeed { get { return default(BaudRate); } }
        }
    }
}
