using Sytavio.RENBETIX.Common;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    public class StartupAndStatusTests
    {
        [Fact]
        public void CmdLine_ReadsFlagsValuesAndQuotedLogPath()
        {
            // The connection value keeps its ';' and '='. The quoted log path keeps its space. A
            // password that isn't given reads as "", not null.
            var cmd = new CmdLine(@"SidekickPC.exe /test /proxyuser=bob /user=ann /connection=Server=x;Db=y /logpath=""C:\my logs\run.xml"" /incrementalupdate");

            Assert.True(cmd.Test);
            Assert.True(cmd.IncrementalUpdate);
            Assert.False(cmd.WebLoadTestMode);
            Assert.Equal("ann", cmd.User);
            Assert.Equal("bob", cmd.ProxyUser);
            Assert.Equal("Server=x;Db=y", cmd.ConnectionString);
            Assert.Equal(@"C:\my logs\run.xml", cmd.LogPath);
            Assert.Equal("", cmd.Password);
            // An unquoted log path ends at the next space.
            Assert.Equal("plain.xml", new CmdLine("x /logpath=plain.xml /test").LogPath);
        }

        [Fact]
        public void Status_TextAndEnumStayInStep()
        {
            var status = new Status();
            status.ActivityString = "Data Flash Reading";
            status.Connection = StatusTypes.Disconnected;

            Assert.Equal(ActivityTypes.DataFlashReading, status.Activity);
            Assert.Equal("Disconnected", status.ConnectionString);
            // A description that matches no value throws ArgumentException.
            Assert.Throws<System.ArgumentException>(() => EnumHelper.GetEnumFromDescription<StatusTypes>("Unknown"));
        }

        [Fact]
        public void SymbolSolver_AddsOffsetToAddress()
        {
            var pmr = new MonitoredVariable { ReferenceSymbol = "sym", Size = 2, PhysicalAddress = 0x2000, MemoryOffSet = 0x10 };
            var v = new SymbolSolver().Prepare(pmr);

            Assert.Equal("sym", v.VariableName);
            Assert.Equal(2, v.Size);
            // The offset is added directly, 0x2000 + 0x10, unlike PointerSolver.
            Assert.Equal(0x2010u, v.PhysicalAddress);
        }
    }
}
