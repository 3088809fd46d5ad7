/*
 * Holds the application's data layer in one static place. Initialize puts a fresh, empty typed
 * DataTable into each of fifteen static fields on Program. setConnection points each of fifteen
 * static table adapters at the local database with the configured command timeout. The adapters
 * come from static field initializers, which run before either method body, so the two methods do
 * not depend on each other's order. Each run of Initialize drops any rows loaded into the previous
 * table instances.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceDataTableAdapters;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsPmrBrTableAdapters;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public static class DataSetManager
    {
        /// <summary>
        /// Creates new instances rather than clearing existing ones, so anything still holding a
        /// reference to an earlier table keeps the old object.
        /// </summary>
        public static void Initialize()
        {
            Program.dtCommand = new dsCommand.CommandDataTable();
            Program.dtEvent = new dsEvent.EventDataTable();
            Program.dtTroubleshootingStepCommand = new dsTroubleshootingStepCommand.TroubleshootingStepCommandDataTable();
            Program.dtBitFieldReference = new dsBitFieldReference.BitFieldReferenceDataTable();
            Program.dtEnumeration = new dsEnumeration.EnumerationDataTable();
            Program.dtEnumerationItem = new dsEnumerationItem.EnumerationItemDataTable();
            Program.dtEnumerationItemDisplay = new dsEnumerationItemDisplay.EnumerationItemDisplayDataTable();
            Program.dtPhysicalMemoryReference = new dsPhysicalMemoryReference.PhysicalMemoryReferenceDataTable();
            Program.dtServiceData = new dsServiceData.ServiceDataDataTable();
            // The PmrBr table is the by-service-data-name variant, matching
            // pmrBrByServiceDataNameTableAdapter below.
            Program.dtPmrBr = new dsPmrBr.PmrBrByServiceDataNameDataTable();
            Program.dtDiagnosticTest = new dsDiagnosticTest.DiagnosticTestDataTable();
            Program.dtTroubleshootingProcedure = new dsTroubleshootingProcedure.TroubleshootingProcedureDataTable();
            Program.dtDiagnosticTestCommand = new dsDiagnosticTestCommand.DiagnosticTestCommandDataTable();
            Program.dtTroubleshootingProcedureStep = new dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable();
            Program.dtTroubleshootingStep = new dsTroubleshootingStep.TroubleshootingStepDataTable();
        }

        /// <summary>
        /// Passes a null transaction and ApplicationSettings.LocalDB_ConnectionTimeout to every
        /// adapter. For the EnumerationItemDisplay adapter, the first call lazily builds its
        /// SqlDataAdapter and select command and briefly attaches a connection from the designer
        /// settings string. It then replaces that connection with the one passed here and sets the
        /// timeout on each select command.
        /// </summary>
        public static void setConnection()
        {
            // SQLConnection is read anew on each of these fifteen lines, so every adapter receives
            // its own SqlConnection object built from the same connection string rather than one
            // shared connection.
            bitFieldReferenceTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            enumerationTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            enumerationItemTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            enumerationItemDisplayTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            physicalMemoryReferenceTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            serviceDataTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            pmrBrByServiceDataNameTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            diagnosticTestTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            commandTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingProcedureTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            diagnosticTestCommandTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            eventTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingProcedureStepTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingStepCommandTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingStepTableAdapter.SetConnection(SQLConnection, null, ApplicationSettings.LocalDB_ConnectionTimeout);
        }
        /// <summary>
        /// Builds a new, unopened SqlConnection on each read; SqlDataAdapter.Fill opens a closed
        /// connection and closes it again afterwards.
        /// </summary>
        private static System.Data.SqlClient.SqlConnection SQLConnection
        {
            get { return new System.Data.SqlClient.SqlConnection(ApplicationSettings.LocalDB_ConnectionString); }
        }

        /// <summary>
        /// Created once when DataSetManager is first used and shared by the whole program. Each
        /// field is public and not readonly, so other code may swap an adapter, after which
        /// setConnection configures the replacement.
        /// </summary>
        public static DataSource.dsBitFieldReferenceTableAdapters.BitFieldReferenceTableAdapter bitFieldReferenceTableAdapter = new DataSource.dsBitFieldReferenceTableAdapters.BitFieldReferenceTableAdapter();
        public static DataSource.dsEnumerationTableAdapters.EnumerationTableAdapter enumerationTableAdapter = new DataSource.dsEnumerationTableAdapters.EnumerationTableAdapter();
        public static DataSource.dsEnumerationItemTableAdapters.EnumerationItemTableAdapter enumerationItemTableAdapter = new DataSource.dsEnumerationItemTableAdapters.EnumerationItemTableAdapter();
        public static DataSource.dsEnumerationItemDisplayTableAdapters.EnumerationItemDisplayTableAdapter enumerationItemDisplayTableAdapter = new DataSource.dsEnumerationItemDisplayTableAdapters.EnumerationItemDisplayTableAdapter();
        public static DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter physicalMemoryReferenceTableAdapter = new DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter();
        public static DataSource.dsServiceDataTableAdapters.ServiceDataTableAdapter serviceDataTableAdapter = new DataSource.dsServiceDataTableAdapters.ServiceDataTableAdapter();
        public static DataSource.dsPmrBrTableAdapters.PmrBrByServiceDataNameTableAdapter pmrBrByServiceDataNameTableAdapter = new DataSource.dsPmrBrTableAdapters.PmrBrByServiceDataNameTableAdapter();
        public static DataSource.dsDiagnosticTestTableAdapters.DiagnosticTestTableAdapter diagnosticTestTableAdapter = new DataSource.dsDiagnosticTestTableAdapters.DiagnosticTestTableAdapter();
        public static DataSource.dsCommandTableAdapters.CommandTableAdapter commandTableAdapter = new DataSource.dsCommandTableAdapters.CommandTableAdapter();
        public static DataSource.dsTroubleshootingProcedureTableAdapters.TroubleshootingProcedureTableAdapter troubleshootingProcedureTableAdapter = new DataSource.dsTroubleshootingProcedureTableAdapters.TroubleshootingProcedureTableAdapter();
        public static DataSource.dsDiagnosticTestCommandTableAdapters.DiagnosticTestCommandTableAdapter diagnosticTestCommandTableAdapter = new DataSource.dsDiagnosticTestCommandTableAdapters.DiagnosticTestCommandTableAdapter();
        public static DataSource.dsEventTableAdapters.EventTableAdapter eventTableAdapter = new DataSource.dsEventTableAdapters.EventTableAdapter();
        public static DataSource.dsTroubleshootingProcedureStepTableAdapters.TroubleshootingProcedureStepTableAdapter troubleshootingProcedureStepTableAdapter = new DataSource.dsTroubleshootingProcedureStepTableAdapters.TroubleshootingProcedureStepTableAdapter();
        public static DataSource.dsTroubleshootingStepCommandTableAdapters.TroubleshootingStepCommandTableAdapter troubleshootingStepCommandTableAdapter = new DataSource.dsTroubleshootingStepCommandTableAdapters.TroubleshootingStepCommandTableAdapter();
        public static DataSource.dsTroubleshootingStepTableAdapters.TroubleshootingStepTableAdapter troubleshootingStepTableAdapter = new DataSource.dsTroubleshootingStepTableAdapters.TroubleshootingStepTableAdapter();
    }
}
