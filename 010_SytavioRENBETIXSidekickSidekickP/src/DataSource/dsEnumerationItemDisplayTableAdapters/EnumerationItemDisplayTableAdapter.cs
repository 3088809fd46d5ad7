/*
 * Fetches the display rows for one service data name's enumeration items in one language, through
 * a single parameterized SELECT that joins EnumerationItem with language-specific
 * EnumerationItemDisplay rows. The SqlDataAdapter, the connection and the one-element command
 * array are each built on first access, and building the command reads Connection first. Fill
 * loads rows into a caller's table and GetData returns a new one. Both set the two parameters by
 * position and throw ArgumentNullException for a null argument before any query runs.
 * SetConnection lets DataSetManager move the command to another connection, transaction and
 * timeout.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsEnumerationItemDisplayTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class EnumerationItemDisplayTableAdapter : global::System.ComponentModel.Component {
        /// <summary>
        /// All three start null and are filled on first use by the Adapter, Connection and
        /// CommandCollection getters; code inside the class should go through those getters rather
        /// than the fields.
        /// </summary>
        private global::System.Data.SqlClient.SqlDataAdapter _adapter;
        private global::System.Data.SqlClient.SqlConnection _connection;
        private global::System.Data.SqlClient.SqlCommand[] _commandCollection;

        /// <summary>
        /// Set to true by the constructor, so Fill empties the target table before loading unless a
        /// caller turns this off.
        /// </summary>
        private bool _clearBeforeFill;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public EnumerationItemDisplayTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private global::System.Data.SqlClient.SqlDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public global::System.Data.SqlClient.SqlConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            // Reading Adapter here can trigger InitAdapter, which attaches no insert, update or
            // delete command, so these three checks find nothing after it and the new connection
            // reaches the select command through the loop below.
            set {
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
				
                // If the command array does not exist yet, reading it builds it from the
                // Connection getter, which now returns the value just stored, so the command gets
                // the new connection either way.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        this.CommandCollection[i].Connection = value;
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected global::System.Data.SqlClient.SqlCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitAdapter() {
            this._adapter = new global::System.Data.SqlClient.SqlDataAdapter();
            // SqlDataAdapter names the first result set "Table"; this mapping loads it into the
            // typed EnumerationItemDisplay table, each of the six columns mapped to a column of
            // the same name.
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "EnumerationItemDisplay";
            tableMapping.ColumnMappings.Add("EnumerationName", "EnumerationName");
            tableMapping.ColumnMappings.Add("ItemDisplayName", "ItemDisplayName");
            tableMapping.ColumnMappings.Add("ItemCode", "ItemCode");
            tableMapping.ColumnMappings.Add("ItemValue", "ItemValue");
            tableMapping.ColumnMappings.Add("Description", "Description");
            tableMapping.ColumnMappings.Add("ServiceDataName", "ServiceDataName");
            this._adapter.TableMappings.Add(tableMapping);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitConnection() {
            // Uses the SidekickPCConnectionString setting; DataSetManager.setConnection later
            // moves the select command onto a connection built from ApplicationSettings.
            this._connection = new global::System.Data.SqlClient.SqlConnection();
            this._connection.ConnectionString = global::Sytavio.RENBETIX.Sidekick.SidekickPC.Properties.Settings.Default.SidekickPCConnectionString;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.SqlClient.SqlCommand[1];
            this._commandCollection[0] = new global::System.Data.SqlClient.SqlCommand();
            // Reading Connection here may call InitConnection, so a connection exists before the
            // command is used.
            this._commandCollection[0].Connection = this.Connection;
            // Each EnumerationItem row of the requested service data name is returned once per
            // matching display row, or once with nulls from the left join when the language has
            // none. ISNULL then falls back to the item's own ItemName and Description. For
            // example, an item with no display row in the requested language gets an
            // ItemDisplayName equal to its ItemName.
            this._commandCollection[0].CommandText = @"SELECT        E.EnumerationName, ISNULL(ED.ItemDisplayName, E.ItemName) AS ItemDisplayName, E.ItemCode, E.ItemValue, ISNULL(ED.Description, E.Description) 
                         AS Description, E.ServiceDataName
FROM            EnumerationItem AS E LEFT OUTER JOIN
                             (SELECT        ServiceDataName, EnumerationName, ItemName, ItemCode, LanguageID, ItemDisplayName, Description, InsertBy, InsertDate, ModifiedBy, 
                                                         ModifiedDate
                               FROM            EnumerationItemDisplay
                               WHERE        (LanguageID = @LanguageID)) AS ED ON E.ServiceDataName = ED.ServiceDataName AND E.EnumerationName = ED.EnumerationName AND 
                         E.ItemName = ED.ItemName AND E.ItemCode = ED.ItemCode
WHERE        (E.ServiceDataName = @ServiceDataName)";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            // Fill and GetData set parameters by index, so @ServiceDataName must stay at index 0
            // and @LanguageID at index 1; the sizes allow 50 NVarChar and 10 VarChar characters.
            this._commandCollection[0].Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ServiceDataName", global::System.Data.SqlDbType.NVarChar, 50, global::System.Data.ParameterDirection.Input, 0, 0, "ServiceDataName", global::System.Data.DataRowVersion.Current, false, null, "", "", ""));
            this._commandCollection[0].Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@LanguageID", global::System.Data.SqlDbType.VarChar, 10, global::System.Data.ParameterDirection.Input, 0, 0, "", global::System.Data.DataRowVersion.Current, false, null, "", "", ""));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(dsEnumerationItemDisplay.EnumerationItemDisplayDataTable dataTable, string ServiceDataName, string LanguageID) {
            // Assigning the select command on each call is what makes Adapter.Fill run this query,
            // since InitAdapter sets none.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((ServiceDataName == null)) {
                throw new global::System.ArgumentNullException("ServiceDataName");
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(ServiceDataName));
            }
            if ((LanguageID == null)) {
                throw new global::System.ArgumentNullException("LanguageID");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((string)(LanguageID));
            }
            // With ClearBeforeFill true the table holds only this query's rows; with it false, the
            // new rows are loaded alongside what the table already contains.
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            // SqlDataAdapter.Fill opens the connection if it is closed, closes it again
            // afterwards, and returns the number of rows it added or refreshed.
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual dsEnumerationItemDisplay.EnumerationItemDisplayDataTable GetData(string ServiceDataName, string LanguageID) {
            // Same parameter handling as Fill, but the result always goes into a new table.
            // ClearBeforeFill has no effect here, and the count returned by Adapter.Fill is
            // dropped.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((ServiceDataName == null)) {
                throw new global::System.ArgumentNullException("ServiceDataName");
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(ServiceDataName));
            }
            if ((LanguageID == null)) {
                throw new global::System.ArgumentNullException("LanguageID");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((string)(LanguageID));
            }
            dsEnumerationItemDisplay.EnumerationItemDisplayDataTable dataTable = new dsEnumerationItemDisplay.EnumerationItemDisplayDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        /// <summary>
        /// Unlike the Connection setter, this leaves the _connection field untouched, so the
        /// Connection getter keeps returning the earlier connection while the commands use conn.
        /// The transaction and timeout are set only on the command array, for example to
        /// ApplicationSettings.LocalDB_ConnectionTimeout when called from DataSetManager.
        /// </summary>
        public void SetConnection(global::System.Data.SqlClient.SqlConnection conn, global::System.Data.SqlClient.SqlTransaction transaction, int commandTimeOut) {
            if ((this.Adapter.InsertCommand != null)) {
                this.Adapter.InsertCommand.Connection = conn;
            }
            if ((this.Adapter.UpdateCommand != null))
            {
                this.Adapter.UpdateCommand.Connection = conn;
            }
            if ((this.Adapter.DeleteCommand != null))
            {
                this.Adapter.DeleteCommand.Connection = conn;
            }
			
            for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1))
            {
                if ((this.CommandCollection[i] != null))
                {
                    this.CommandCollection[i].Connection = conn;
                    this.CommandCollection[i].Transaction = transaction;
                    this.CommandCollection[i].CommandTimeout = commandTimeOut;
                }
            }
        }
    }
}
#pragma warning restore 1591
