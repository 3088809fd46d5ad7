using System.Linq;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using EventType = IHostInterface.EventType;

    /// <summary>
    /// Runs the diagnostic tests of a service data: each test names, per event, the command
    /// (a plug-in assembly in the Command table) that carries it out.
    /// </summary>
    public class cTest
    {
        private DataSource.dsDiagnosticTestCommand.DiagnosticTestCommandRow FindCommand(string serviceData, string testName, EventType databaseEvent)
        {
            if (Program.dtDiagnosticTestCommand == null)
                return null;
            return Program.dtDiagnosticTestCommand.Rows.Cast<DataSource.dsDiagnosticTestCommand.DiagnosticTestCommandRow>().FirstOrDefault(r => r.TestName == testName && r.ServiceDataName == serviceData && r.EventName == databaseEvent.ToString());
        }

        public bool CheckIfTestExists(string serviceData, string testName, EventType databaseEvent)
        {
            return FindCommand(serviceData, testName, databaseEvent) != null;
        }

        /// <summary>
        /// Runs the command that the test has for the event; Cancel when it has none.
        /// </summary>
        public IHostInterface.TestResult RunTest(string serviceData, string testName, EventType databaseEvent, EventType assemblyEvent)
        {
            var row = FindCommand(serviceData, testName, databaseEvent);
            if (row == null)
                return IHostInterface.TestResult.Cancel;
            Program.currentTest = new DiagnosticTest { ServiceData = serviceData, Name = testName, CommandName = row.CommandName };
            Program.isTest = true;
            try
            {
                double parameterValue = row.IsParameterValueNull() ? 0 : row.ParameterValue;
                return Program.TroubleShooting.RunCommand(row.CommandName, databaseEvent, assemblyEvent, parameterValue);
            }
            finally
            {
                Program.isTest = false;
            }
        }

        /// <summary>
        /// Ends the running test: its command runs with hevChange, as the attach command on connect
        /// does, since the board is still connected (hevDisconnect is OnConnectionLost, during which
        /// the host refuses the board calls).
        /// </summary>
        public void StopCurrentTest()
        {
            DiagnosticTest test = Program.currentTest;
            if (test != null && Program.protocol != null && Program.protocol.IsConnected)
                RunTest(test.ServiceData, test.Name, EventType.hevOpen, EventType.hevChange);
            Program.currentTest = null;
            Program.isTest = false;
        }
    }
}
