/*
 * Helper routines for the diagnostic side of the PC client. They size and narrow host data types,
 * turn a remote-control item's bytes into text, and stop tests and clear plugins when diagnostic
 * windows close. They also run stored-procedure or text queries against the local database,
 * returning DataSets or a parsed symbol table. The query methods share LocalConnection,
 * LocalTransaction and LocalConnectionInUse: each one replaces LocalConnection with a new
 * connection, and opens and closes it around its Fill only while LocalConnectionInUse is false.
 * Errors in the symbol lookup are shown with text from GetErrorMessage, whose detail depends on
 * ApplicationSettings.SDFDebug.
 */
using IClientInterface;
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Soldenix.Wg.Lpd.Daas;
    using IPHostTypes = IHostInterface.DataType;

    internal class cDiagnostic
    {
        public class SideKickException : ApplicationException
        {
            private string sideKickMessage;
            public String SideKickMessage
            {
                get 
                {
                    return sideKickMessage;
                }
                set
                {
                    sideKickMessage = value;
                }
            }

            public SideKickException()
                : base()
            { }

            /// <summary>
            /// This constructor calls the parameterless base, so Message keeps the framework's
            /// default text and only SideKickMessage holds the given string.
            /// </summary>
            public SideKickException(string SideKickMessage)
            {
                this.SideKickMessage = SideKickMessage;
            }
        }
        // Private variables for internal use only
        private SqlConnection LocalConnection;
        /// <summary>
        /// This is set as each command's Transaction; while it is null, the commands run outside
        /// any transaction.
        /// </summary>
        private SqlTransaction LocalTransaction;
        /// <summary>
        /// When true, the query methods skip both Open and Close, leaving the connection state as
        /// they found it.
        /// </summary>
        private bool LocalConnectionInUse;

        /// <summary>
        /// Set the culture for all SidekickPC processes
        /// </summary>
        public void SetCulture()
        {
            // Set current thread culture based on the options specified
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ApplicationSettings.Program_LanguageID);

            // Set current thread culture UI based on the options specified
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ApplicationSettings.Program_LanguageID);
        }

        /// <summary>
        /// Gets the variable size considering the dateType
        /// </summary>
        /// <param name="dataType">The data type</param>
        /// <param name="numItem">The number of items</param>
        /// <returns>The variable size</returns>
        public int GetVariableSize(string dataType, int numItem)
        {
            // Sizes double with the type width: 4-bit types give 1, 8-bit give 2, 16-bit give 4.
            // For bits the size is numItem, and any other type, floating32 included, keeps this
            // default of 1.
            int thisDataSize = 1;

            // The name is lower-cased before parsing, so "Signed8" and "SIGNED8" map to the same
            // member.
            IPHostTypes thisType = (IPHostTypes)cCustomTypes.StringToEnum<IPHostTypes>(dataType.ToLower());
            switch (thisType)
            {
                case IPHostTypes.signed4:
                case IPHostTypes.unsigned4:
                    thisDataSize = 1;							
                    break;
                case IPHostTypes.signed8:
                case IPHostTypes.unsigned8:
                    thisDataSize = 2;
                    break;
                case IPHostTypes.signed16:
                case IPHostTypes.unsigned16:
                    thisDataSize = 4;
                    break;
                case IPHostTypes.bits:
                    thisDataSize = numItem;
                    break;
            }
            return thisDataSize;
        }

        public double GetVariableValueByType(double value, string dataType)
        {
            // Narrowing casts truncate toward zero: 3.7 as unsigned4 gives 3, and -2.9 as signed8
            // gives -2. floating32 passes the value through, and any unlisted type yields this 0.
            double thisValue = 0;
            IPHostTypes thisType = (IPHostTypes)cCustomTypes.StringToEnum<IPHostTypes>(dataType.ToLower());
            switch (thisType)
            {
                case IPHostTypes.unsigned4:
                    thisValue = (byte)value;
                    break;
                case IPHostTypes.signed4:
                    thisValue = (sbyte)value;
                    break;
                case IPHostTypes.unsigned8:
                    thisValue = (ushort)value;
                    break;
                case IPHostTypes.signed8:
                    thisValue = (short)value;
                    break;
                case IPHostTypes.unsigned16:
                    thisValue = (uint)value;
                    break;
                case IPHostTypes.signed16:
                    thisValue = (int)value;
                    break;
                case IPHostTypes.floating32:
                    thisValue = (double)value;
                    break;
            }
            return thisValue;
        }
        public string GetAsciiStringPMRValue(RemoteControlItem thisRCI)
        {
            string result = "";
            if (thisRCI != null)
            {
                byte[] InternalValueArray = thisRCI.InternalValueArray;
                if (InternalValueArray != null)
                {
                    if (InternalValueArray.Length > 0)
                    {
                        // The bytes are reversed before decoding, so the last stored byte becomes
                        // the first character; bytes stored as 'C','B','A' read as "ABC".
                        byte[] sortedInternalValueArray = new byte[InternalValueArray.Length];
                        for (int i = 0; i < InternalValueArray.Length; i++)
                        {
                            sortedInternalValueArray[i] = InternalValueArray[InternalValueArray.Length - i - 1];
                        }
                        InternalValueArray = sortedInternalValueArray;
                        // For ASCII the character count equals the byte count, so the array fits
                        // exactly; bytes above 127 decode as '?'.
                        char[] asciiCharArray = new char[System.Text.Encoding.ASCII.GetCharCount(InternalValueArray, 0, InternalValueArray.Length)];
                        System.Text.Encoding.ASCII.GetChars(InternalValueArray, 0, InternalValueArray.Length, asciiCharArray, 0);
                        result = new string(asciiCharArray);
                    }
                }
            }
            // A null item, a null array or an empty array all give an empty string.
            return result;
        }

        /// <summary>
        /// Closing mdi children form
        /// </summary>
        /// <returns></returns>
        public bool OnClosingMdiChildForm()
        {
            // Cleanup runs only while the protocol is connected and at most one open form
            // implements IDiagnostic. It stops any troubleshooting procedure and test, and sends a
            // detach test to each board unless the connection is already terminating. Then it goes
            // over the plugins and clears the registry. Every path returns true.
            if (Program.protocol != null && Program.protocol.IsConnected)
            {
                // check if there is any mdi child form open
                int formsOpened = Application.OpenForms.OfType<IDiagnostic>().Count();
                                    
                if (formsOpened <= 1)
                {
                    //clear all sent Procedures and Tests if any
                    if (Program.TroubleShooting != null)
                    {
                        Program.TroubleShooting.StopCurrentTroubleshootingProcedure();
                    }

                    if (Program.Test != null)
                    {
                        Program.Test.StopCurrentTest();
                    }
                    
                    //send detaching message to connected boards
                    if (Program.currentEvent != IHostInterface.EventType.EV_CONNECTION_TERMINATING)
                    {
                        // This guard covers only the loop; Program.currentTest is reset below
                        // either way.
                        if (Program.Test != null)
                        foreach (ConnectedBoard thisBoard in Program.protocol.ConnectedBoards)
                        {
                            // Initialize the variables with its correspondent values
                            DiagnosticTest thisDevAttachTest = new DiagnosticTest();
                            // Each board gets its own test object, so every detach command is sent
                            // with that board's service data.
                            thisDevAttachTest.ServiceData = thisBoard.SWIdentity.ServiceData;
                            thisDevAttachTest.Name = "_DEVICE_ATTACH_DETACH";
                            // Run the test
                            Program.Test.RunTest(thisDevAttachTest.ServiceData, thisDevAttachTest.Name, IHostInterface.EventType.EV_START,
                                IHostInterface.EventType.EV_TEST_COMMAND);
                        }

                        // Reset current test
                        Program.currentTest = null;
                    }

                    WaitForThreadEndInAllPlugins();

                    // Clearing comes after the plugin pass, so that pass still sees every
                    // registered plugin.
                    Program.plugin_registry.Clear();
                }
            }

            return true;
        }

        private static void WaitForThreadEndInAllPlugins()
        {
            foreach (IClientInterface.IClientInterface plugin in Program.plugin_registry)
            {
                if (plugin is IClientInterface2)
                {
                    IClientInterface.IClientInterface2 iface2 = (IClientInterface.IClientInterface2)plugin;
                }
                if (plugin is IClientInterface3)
                {
                    IClientInterface.IClientInterface3 iface3 = (IClientInterface.IClientInterface3)plugin;
                }
            }
        }

        /// <summary>
        /// Get the RCI value considering PMR, BR values and RciCollection
        /// </summary>
        /// <param name="pmrValue">PMR value</param>
        /// <param name="brValue">BR value</param>
        /// <param name="collection">RciCollection</param>
        /// <returns>The RCI value</returns>
        public int GetRciValue(string pmrValue, string brValue, RciCollection collection)
        {
            //Get rci value
            foreach (RemoteControlItem thisRci in collection)
            {
                // The Id must equal pmrValue, a '|' and brValue exactly: "12" and "3" match
                // "12|3". The first match wins, and no match returns 0, the same as an item whose
                // value is 0.
                if (thisRci.Id == (pmrValue + "|" + brValue))
                {
                    return thisRci.Value;
                }
            }

            //Return '0' in case not match is found
            return 0;
        }

        /// <summary>
        /// Obtains a DataSet containing the families the specific firmware defines.
        /// </summary>
        /// <param name="firmware">Firmware's ANC</param>
        /// <returns>DataSet the query statement returns</returns>
        public DataSet GetPlatformByFirmware(string firmware)
        {
            // Prepare the query statement with needed parameters
            string query = "dbo.GetPlatformByFirmware";
            // A new connection replaces the shared field on every call. If LocalConnectionInUse is
            // true, Open and Close are skipped here, and Fill then opens and closes the closed
            // connection itself, as DataAdapter does.
            LocalConnection = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);

            SqlCommand command = new SqlCommand(query, LocalConnection);

            // Add needed parameters
            command.Parameters.Add("@firmware", SqlDbType.VarChar, 9).Value = firmware;
            // Add other parameters
            command.Transaction = LocalTransaction;
            command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;
            command.CommandType = CommandType.StoredProcedure;

            // Prepare SqlDataAdapters needed later
            SqlDataAdapter adapter = new SqlDataAdapter();

            adapter.SelectCommand = command;

            DataSet thisDS = new DataSet("SidekickPC");
            try
            {
                // Open DB connection if no other connection is using it
                if (!LocalConnectionInUse && LocalConnection.State == ConnectionState.Closed)
                {
                    LocalConnection.Open();
                }

                // Fill adapters and dataset

                adapter.Fill(thisDS, "Firmware");
            }
            finally
            {
                // Close DB connection if no other connection is using it
                if (!LocalConnectionInUse && LocalConnection.State != ConnectionState.Closed)
                {
                    LocalConnection.Close();
                }
            }
            return thisDS;
        }

        /// <summary>
        /// Obtains a DataSet containing the ELCs the specific PNC defines.
        /// </summary>
        /// <param name="pnc">PNC</param>
        /// <param name="elc">ELC</param>
        /// <returns>DataSet the query statement returns</returns>
        public DataSet LookupInBillOfMaterial(string pnc, string elc)
        {
            // Prepare the query statement with needed parameters
            string query = "dbo.LookupInBillOfMaterial";
            LocalConnection = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);
                       
            SqlCommand command = new SqlCommand(query, LocalConnection);

            // Add needed parameters
            command.Parameters.Add("@pnc", SqlDbType.VarChar, 9).Value = pnc;
            // A one-character ELC is left-padded with '0' to fill the two-character parameter, so
            // "7" becomes "07"; longer values pass as they are. A null elc throws on Length.
            command.Parameters.Add("@elc", SqlDbType.VarChar, 2).Value = elc.Length ==1?"0"+elc:elc;
       
            // Add other parameters
            command.Transaction = LocalTransaction;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;

            // Prepare SqlDataAdapters needed later
            SqlDataAdapter adapter = new SqlDataAdapter();
            
            adapter.SelectCommand = command;

            DataSet thisDS = new DataSet("SidekickPC");
            try
            {
                // Open DB connection if no other connection is using it
                if (!LocalConnectionInUse && LocalConnection.State == ConnectionState.Closed)
                {
                    LocalConnection.Open();
                }

                // Fill adapters and dataset
                adapter.Fill(thisDS, "BillOfMaterial");
            }          
            finally
            {
                // Close DB connection if no other connection is using it
                if (!LocalConnectionInUse && LocalConnection.State != ConnectionState.Closed)
                {
                    LocalConnection.Close();
                }
            }
            return thisDS;
        }
        
        /// <summary>
        /// Get symbols from a specific DataBase
        /// </summary>
        /// <param name="firmware">The instance firmware</param>
        /// <param name="fwanc">The FAW or FPREP </param>
        /// <param name="platform">the platform</param>
        /// <param name="pl">The product line</param>
        /// <param name="boardname">The board name</param>
        /// <returns>The symbols object</returns>
        public Sytavio.RENBETIX.Symbol.Symbols GetSymbolsFromDataBase(string firmware, string fwanc, string platform, IHostInterface.ProductLine pl, string boardname)
        {
            // Finds the firmware row that holds a symbol table, then parses its ExtraInfo column
            // into Symbols. With a firmware ANC the stored procedure is used. Without one, an
            // ezsteam line with fwanc first looks up a ConfigurationANC and uses it as the
            // firmware for a Firmware–FirmwareCatalog join. Null is returned when no configuration
            // row exists, no Firmware row exists, parsing fails, or a SystemException is caught.
            Sytavio.RENBETIX.Symbol.Symbols symbols = null;

            string query = String.Empty;
            SqlCommand command = null;
            SqlDataAdapter adapter = null;
            DataSet ds = new DataSet("SidekickPC");
            
            try
            {
                LocalConnection = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);

                if (!String.IsNullOrEmpty(firmware))
                {
                    query = "dbo.GetSymbolsFromDataBase";
                    command = new SqlCommand(query, LocalConnection);
                    // Add needed parameters
                    command.Parameters.Add("@firmware", SqlDbType.VarChar, 9).Value = firmware;
                    command.Parameters.Add("@platform", SqlDbType.VarChar, 10).Value = platform;
                    // Add other parameters
                    command.CommandType = CommandType.StoredProcedure;
                    command.Transaction = LocalTransaction;
                    command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;

                    // Prepare SqlDataAdapters needed later
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = command;
                    try
                    {
                        //Get firmware with symbol table from tblFirmware
                        if (!LocalConnectionInUse && LocalConnection.State == ConnectionState.Closed)
                        {
                            LocalConnection.Open();
                        }                       
                        adapter.Fill(ds, "Firmware");

                    }
                    finally
                    {
                        if (!LocalConnectionInUse && LocalConnection.State != ConnectionState.Closed)
                        {
                            LocalConnection.Close();
                        }
                    }
                }
                else
                {
                    if (pl == IHostInterface.ProductLine.ezsteam
                        && !String.IsNullOrEmpty(fwanc))
                    {
                        // Only the first matching configuration row is read.
                        query = "SELECT TOP 1 * FROM FPrep_Configuration_Info WHERE FileANC = @fwanc";
                        command = new SqlCommand(query, LocalConnection);
                        command.Parameters.Add("@fwanc", SqlDbType.VarChar, 9).Value = fwanc;
                        command.CommandType = CommandType.Text;
                        command.Transaction = LocalTransaction;
                        command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;

                        adapter = new SqlDataAdapter();
                        adapter.SelectCommand = command;
                        try
                        {
                            if (!LocalConnectionInUse && LocalConnection.State == ConnectionState.Closed)
                            {
                                LocalConnection.Open();
                            }
                            adapter.Fill(ds, "FPrep_Configuration_Info");
                        }
                        finally
                        {
                            if (!LocalConnectionInUse && LocalConnection.State != ConnectionState.Closed)
                            {
                                LocalConnection.Close();
                            }
                        }

                        if (ds.Tables["FPrep_Configuration_Info"].Rows.Count > 0)
                        {
                            // From here on, firmware holds the configuration ANC, which the join
                            // below matches against FileANC.
                            firmware = ds.Tables["FPrep_Configuration_Info"].Rows[0]["ConfigurationANC"].ToString();
                        }
                        else
                        {
                            // Returning before the join leaves symbols null, and no message is
                            // shown.
                            return symbols;
                        }
                    }

                    //Get firmware with symbol table from tblFirmware
                    query = "SELECT [Firmware].ExtraInfo, [FirmwareCatalog].Lpd_PlatformName, [FirmwareCatalog].Model, [FirmwareCatalog].Board " +
                        "FROM [Firmware] " +
                        "INNER JOIN [FirmwareCatalog] ON [Firmware].FirmwareResourceId = [FirmwareCatalog].FirmwareResourceId " +
                        "WHERE [FirmwareCatalog].FileANC = @firmware ORDER BY [FirmwareCatalog].Board ASC";

                    command = new SqlCommand(query, LocalConnection);
                    command.Parameters.Add("@firmware", SqlDbType.VarChar, 9).Value = firmware;
                    command.CommandType = CommandType.Text;
                    command.Transaction = LocalTransaction;
                    command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = command;

                    try
                    {
                        if (!LocalConnectionInUse && LocalConnection.State == ConnectionState.Closed)
                        {
                            LocalConnection.Open();
                        }
                        adapter.Fill(ds, "Firmware");

                    }
                    finally
                    {
                        if (!LocalConnectionInUse && LocalConnection.State != ConnectionState.Closed)
                        {
                            LocalConnection.Close();
                        }
                    }

                }

                // Both branches fill a table named Firmware, so this lookup finds it whichever
                // query ran.
                if (ds.Tables["Firmware"].Rows.Count > 0)
                {
                    string symbolStr = ds.Tables["Firmware"].Rows[0]["ExtraInfo"].ToString();

                    // The symbol text is decrypted only when settings mark the local database as
                    // encrypted; otherwise it is used as read.
                    if (ApplicationSettings.LocalDatabaseEncrypted)
                    {
                        Sytavio.ClientDbUpdater.Encryption.SymmCrypto encrypter = new Sytavio.ClientDbUpdater.Encryption.SymmCrypto(Sytavio.ClientDbUpdater.Encryption.SymmCrypto.SymmProvEnum.Scramble);

                        symbolStr = encrypter.DecryptString(symbolStr);
                    }

                    // Characters outside ASCII become '?' in the bytes handed to the parser.
                    byte[] thisByteSymbols = ASCIIEncoding.ASCII.GetBytes(symbolStr);
                    try
                    {
                        // A parse failure is swallowed and leaves symbols null, which looks the
                        // same to callers as a missing row.
                        symbols = Sytavio.RENBETIX.Symbol.Symbols.CreateSymbols(ref thisByteSymbols);
                    }
                    catch (Exception) { }
                }               

            }
            catch (SystemException ex)
            {
                // Only SystemException is caught, which includes SqlException. The message is
                // built with an empty label, so no heading line appears before the exception text.
                string s = GetErrorMessage("", ex);

                MessageBox.Show(s, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            return symbols;
     
        }

        private void ShowPartialExceptionMessage(ref StringBuilder thisSB, Exception thisEx)
        {
            string[] stringSeparators = new string[] { Environment.NewLine };
            // Empty lines are dropped by the split, so only lines with text are considered.
            string[] thisExMessages = thisEx.Message.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

            //We need to include blank lines in the partial message
            thisSB.AppendLine(string.Empty);

            foreach (string exMessage in thisExMessages)
            {
                // Lines whose trimmed text starts with "at" in any letter case are skipped, which
                // removes stack-trace lines but also ordinary sentences such as "Attempted to…",
                // since this is a plain prefix test.
                if (!exMessage.Trim().StartsWith("at", StringComparison.InvariantCultureIgnoreCase))
                {
                    thisSB.AppendLine(exMessage);
                }
            }
        }

        public string GetErrorMessage(string labelMessage, Exception ex)
        {
            StringBuilder exMessage = new StringBuilder();
            //We are including total exceptions info unless ApplicationSettings.SDFDebug is false
            //in that case we will only show inner exception messages
            bool isDebugging = ApplicationSettings.SDFDebug;

            // The label is written only when it is non-empty and differs from the exception
            // message under the current culture's comparison, so the same text isn't shown twice.
            if (!String.IsNullOrEmpty(labelMessage) && labelMessage.CompareTo(ex.Message) != 0)
            {
                exMessage.AppendLine(labelMessage);
            }

            // Without SDFDebug, only the filtered lines of the exception and of its direct inner
            // exception appear; deeper inner exceptions are not reached.
            if (!isDebugging)
            {
                //Get partial Exception message containing only relevant info by the user
                ShowPartialExceptionMessage(ref exMessage, ex);

                if (ex.InnerException != null)
                {
                    //We need to add a new line after typing the inner exception message header
                    exMessage.AppendLine();
                    exMessage.AppendLine("Inner Exception Message:");
                    ShowPartialExceptionMessage(ref exMessage, ex.InnerException);
                }
            }
            else
            {
                //We need to add a new line after typing the exception message header
                exMessage.AppendLine();
                exMessage.AppendLine("Exception Message:");
                exMessage.AppendLine(ex.Message);

                if (ex.InnerException != null)
                {
                    //We need to add a new line after typing the inner exception message header
                    exMessage.AppendLine();
                    exMessage.AppendLine("Inner Exception Message:");
                    exMessage.AppendLine(ex.InnerException.Message);
                }

                // Passing true asks for file and line details, which are present only when debug
                // symbols can be found. Frame 0 is the method where the exception was thrown.
                StackTrace trace = new StackTrace(ex, true);
                StackFrame frame = null;
                if (trace.FrameCount > 0)
                {
                    frame = trace.GetFrame(0);
                }

                //We need to add a new line after typing the Stack Trace header
                exMessage.AppendLine();
                exMessage.AppendLine("Stack Trace:");
                exMessage.AppendLine(trace.ToString());

                if (frame != null)
                {
                    // Each detail is written only when known; missing file names and zero line or
                    // column numbers are left out.
                    if (frame.GetFileName() != null)
                    {
                        exMessage.AppendLine("File Name: " + frame.GetFileName());
                    }

                    if (frame.GetMethod().Name != null)
                    {
                        exMessage.AppendLine("Method Name: " + frame.GetMethod().Name);
                    }

                    if (frame.GetFileLineNumber() > 0)
                    {
                        exMessage.AppendLine("Line: " + frame.GetFileLineNumber());
                    }

                    if (frame.GetFileColumnNumber() > 0)
                    {
                        exMessage.AppendLine("Column: " + frame.GetFileColumnNumber());
                    }
                }
            }

            return exMessage.ToString();
        }

        /// <summary>
        /// Write message to log file
        /// </summary>
        /// <param name="filePath">Log file path</param>
        /// <param name="message">Message to write</param>
        public void WriteLog(string filePath, string message)
        {


            // The message is appended as one line, creating the file if needed. Failures while
            // opening or writing are swallowed, so a bad path or a locked file loses the message
            // without raising an error, and finally still closes any writer that was opened.
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(filePath, true);
                sw.WriteLine(message);
               
            }
            catch { }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

       

    }
}
