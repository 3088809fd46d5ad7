/*
 * Runs commands stored as assemblies and loads troubleshooting step commands from the local
 * database. RunCommand records the current event and command in Program's static fields, looks the
 * command up in Program.dtCommand and hands its assembly bytes and hash to cAssembly.VerifyAndRun.
 * GetTroubleshootingStepCommandByStepEventName calls a stored procedure and returns the rows in a
 * new DataSet. StopCurrentTroubleshootingProcedure reruns the current command for the
 * OpenTroubleShootingStep event and then clears the troubleshooting state in Program.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Updater;
using System.Data;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Holds one connection, transaction and in-use flag, shared by calls on the same instance.
    /// </summary>
    class cTroubleshooting
    {

        SqlConnection LocalConnection;
        SqlTransaction LocalTransaction;
        /// <summary>
        /// When true, the query method neither opens nor closes LocalConnection and leaves that to
        /// the caller.
        /// </summary>
        bool LocalConnectionInUse = false;

        public IHostInterface.TestResult RunCommand(string commandName, IHostInterface.EventType databaseEventName, IHostInterface.EventType assemblyEvent, double parameterValue)
        {
            DataSource.dsCommand.CommandRow commandData;
            byte[] updateAssembly = new byte[0];
            byte[] updateHash = new byte[0];
            cAssembly clsAssembly = new cAssembly();
            // Cancel is the result when the command name is not found.
            IHostInterface.TestResult verification = IHostInterface.TestResult.Cancel;
            // Program's current event and command are set before the lookup, so even an unknown
            // command name updates them.
            Program.currentAssemblyEvent = assemblyEvent;
            Program.currentEvent = databaseEventName;
            Program.currentCommand = commandName;

            commandData = Program.dtCommand.FindByCommandName(commandName);
            if (commandData != null)
            {
                updateAssembly = commandData.Assembly;
                updateHash = commandData.Hash;
                // The result of verifying and running the stored assembly is passed straight back
                // to the caller.
                verification = clsAssembly.VerifyAndRun(updateAssembly, updateHash, commandData.AssemblyFileName, parameterValue);
            }
            return verification;

        }

        public DataSet GetTroubleshootingStepCommandByStepEventName(string stepName, IHostInterface.EventType eventName)
        {
            string proc = "dbo.GetTroubleshootingStepCommandByStepEventName";
            // Each call replaces LocalConnection with a new connection built from the application
            // settings.
            LocalConnection = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);
            SqlCommand command = new SqlCommand(proc, LocalConnection);
            command.Parameters.Add("@stepName", SqlDbType.NVarChar, 50).Value = stepName;
            command.Parameters.Add("@eventName", SqlDbType.NVarChar, 50).Value = eventName.ToString();

            //If the call is to be enlisted within a transaction, enlist it by assiging the transaction to the Command object. 
            //If no transaction, attach null

            command.Transaction = LocalTransaction;

            // Execution environment.
            command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;
            // Both parameters are NVarChar(50), and the event enum is passed by its name.
            command.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter dataAdapter = new SqlDataAdapter();
            dataAdapter.SelectCommand = command;

            DataSet dataSet = new DataSet("SidekickPC");

            try
            {
                // The connection is opened only when it is not in use and is closed, and the
                // finally block mirrors this by closing it. An exception from Fill still
                // propagates after the close.
                if (!LocalConnectionInUse)
                {
                    if (LocalConnection.State.Equals(ConnectionState.Closed))
                    {
                        LocalConnection.Open();
                    }
                }

                // Rows land in a table named "TroubleshootingStepCommand" inside a DataSet named
                // "SidekickPC".
                dataAdapter.Fill(dataSet, "TroubleshootingStepCommand");
            }
            finally
            {
                if (!LocalConnectionInUse)
                {
                    if (!LocalConnection.State.Equals(ConnectionState.Closed))
                    {
                        LocalConnection.Close();
                    }
                }
            }

            return dataSet;

        }

        public void StopCurrentTroubleshootingProcedure()
        {
            try
            {
                if (Program.protocol != null)
                {
                    // It acts only when a protocol is connected and a procedure name is set;
                    // otherwise nothing changes.
                    if (Program.protocol.IsConnected && Program.currentTroubleshootingProcedure != "")
                    {
                        double parameterValue = 0;
                        DataSource.dsTroubleshootingStepCommand.TroubleshootingStepCommandRow drTroubleshootingStepCommand;

                        // Finds the step row for the current command and step under the
                        // OpenTroubleShootingStep event. If no row exists, or its ParameterValue
                        // is null, the value stays 0.
                        drTroubleshootingStepCommand = Program.dtTroubleshootingStepCommand.FindByCommandNameStepNameEventName(Program.currentCommand, Program.currentTroubleshootingStep, IHostInterface.EventType.OpenTroubleShootingStep.ToString());
                        if (drTroubleshootingStepCommand != null)
                        {
                            if (!drTroubleshootingStepCommand.IsParameterValueNull())
                            {
                                parameterValue = drTroubleshootingStepCommand.ParameterValue;
                            }
                        }

                        // The call goes through the shared Program.TroubleShooting instance, and
                        // it sets Program's current command and event again.
                        Program.TroubleShooting.RunCommand(Program.currentCommand, IHostInterface.EventType.OpenTroubleShootingStep, IHostInterface.EventType.OpenTroubleShootingStep, parameterValue);
                        // The flags are cleared only after RunCommand returns. On an exception
                        // they stay set and the message is shown below.
                        Program.isTroubleshooting = false;
                        Program.currentTroubleshootingProcedure = "";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
