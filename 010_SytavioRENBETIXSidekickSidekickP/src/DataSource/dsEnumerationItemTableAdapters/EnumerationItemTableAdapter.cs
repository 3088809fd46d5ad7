/*
 * Reads enumeration items for a service data name and language from SQL Server into the typed
 * EnumerationItem table by calling the stored procedure dbo.GetEnumerationItemByServiceDataName.
 * The data adapter, the connection and the command array are each built lazily by their property
 * getters on first use, and the connection string comes from the application settings. Fill and
 * GetData both point the adapter's select command at the single stored command, set its two input
 * parameters and run it; Fill loads a table the caller supplies, while GetData loads a new one.
 * The Connection setter and SetConnection rebind the commands to a connection the caller supplies,
 * and SetConnection also applies a transaction and a timeout.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsEnumerationItemTableAdapters {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.Properties;

    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class EnumerationItemTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Created by InitAdapter on first access through Adapter; it holds the table mapping and,
        /// during a query, the select command.
        /// </summary>
        private SqlDataAdapter _adapter;
        
        /// <summary>
        /// Stays null until Connection is read or assigned; the getter then builds a connection
        /// from the SidekickPCConnectionString setting.
        /// </summary>
        private SqlConnection _connection;
        
        /// <summary>
        /// Holds one stored-procedure command at index 0, created on first access through
        /// CommandCollection.
        /// </summary>
        private SqlCommand[] _commandCollection;
        
        /// <summary>
        /// The constructor sets this to true, so Fill empties the target table before loading
        /// unless a caller turns it off.
        /// </summary>
        private bool _clearBeforeFill;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public EnumerationItemTableAdapter() {
            this.ClearBeforeFill = true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private SqlDataAdapter Adapter { get {
            if ((this._adapter == null)) {
                this.InitAdapter();
            }
            return this._adapter;
        } }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public SqlConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                // The setter reads Adapter and CommandCollection, so it builds both if they do not
                // exist yet, and a command created this way picks up the connection just stored.
                this._connection = value;
                // InitAdapter sets no insert, update or delete command, so these branches rebind
                // such a command only if one has been assigned to the adapter later.
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((SqlCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected SqlCommand[] CommandCollection { get {
            if ((this._commandCollection == null)) {
                this.InitCommandCollection();
            }
            return this._commandCollection;
        } }
        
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
            this._adapter = new SqlDataAdapter();
            System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            // A data adapter names the first result set "Table", so this mapping sends the
            // procedure's rows into the dataset's EnumerationItem table.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "EnumerationItem";
            // Each source column maps to the typed table column of the same name.
            tableMapping.ColumnMappings.Add("ServiceDataName", "ServiceDataName");
            tableMapping.ColumnMappings.Add("EnumerationName", "EnumerationName");
            tableMapping.ColumnMappings.Add("ItemName", "ItemName");
            tableMapping.ColumnMappings.Add("ItemCode", "ItemCode");
            tableMapping.ColumnMappings.Add("ItemValue", "ItemValue");
            tableMapping.ColumnMappings.Add("ItemDisplayName", "ItemDisplayName");
            tableMapping.ColumnMappings.Add("Description", "Description");
            tableMapping.ColumnMappings.Add("IsDefault", "IsDefault");
            tableMapping.ColumnMappings.Add("InsertBy", "InsertBy");
            tableMapping.ColumnMappings.Add("InsertDate", "InsertDate");
            tableMapping.ColumnMappings.Add("ModifiedBy", "ModifiedBy");
            tableMapping.ColumnMappings.Add("ModifiedDate", "ModifiedDate");
            this._adapter.TableMappings.Add(tableMapping);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitConnection() {
            this._connection = new SqlConnection();
            // The connection is created here but not opened; Adapter.Fill opens a closed
            // connection for the query and closes it again afterwards.
            this._connection.ConnectionString = Settings.Default.SidekickPCConnectionString;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitCommandCollection() {
            // The parameter order is fixed: index 0 receives the procedure's return value, index 1
            // is @serviceDataName and index 2 is @languageID, and Fill and GetData set values by
            // these positions.
            this._commandCollection = new SqlCommand[1];
            this._commandCollection[0] = new SqlCommand();
            ((SqlCommand)(this._commandCollection[0])).Connection = this.Connection;
            ((SqlCommand)(this._commandCollection[0])).CommandText = "dbo.GetEnumerationItemByServiceDataName";
            ((SqlCommand)(this._commandCollection[0])).CommandType = System.Data.CommandType.StoredProcedure;
            ((SqlCommand)(this._commandCollection[0])).Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, 10, 0, null, System.Data.DataRowVersion.Current, false, null, "", "", ""));
            ((SqlCommand)(this._commandCollection[0])).Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@serviceDataName", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, null, System.Data.DataRowVersion.Current, false, null, "", "", ""));
            ((SqlCommand)(this._commandCollection[0])).Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@languageID", System.Data.SqlDbType.VarChar, 10, System.Data.ParameterDirection.Input, 0, 0, null, System.Data.DataRowVersion.Current, false, null, "", "", ""));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(dsEnumerationItem.EnumerationItemDataTable dataTable, string serviceDataName, string languageID) {
            // Fill and GetData share this one command object, so its parameter values stay as the
            // last call left them until they are overwritten.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            // A null argument is sent as SQL NULL through DBNull.Value, because a parameter whose
            // Value is null is not sent to the server at all.
            if ((serviceDataName == null)) {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[1])).Value = System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[1])).Value = ((string)(serviceDataName));
            }
            if ((languageID == null)) {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[2])).Value = System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[2])).Value = ((string)(languageID));
            }
            // With ClearBeforeFill off, the loaded rows are added to what the table already holds.
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            // Returns the number of rows the adapter added to or refreshed in the table.
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual dsEnumerationItem.EnumerationItemDataTable GetData(string serviceDataName, string languageID) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((serviceDataName == null)) {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[1])).Value = System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[1])).Value = ((string)(serviceDataName));
            }
            if ((languageID == null)) {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[2])).Value = System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlParameter)(this.Adapter.SelectCommand.Parameters[2])).Value = ((string)(languageID));
            }
            // Each call returns a new table, so ClearBeforeFill has no effect here, and the row
            // count from Fill is discarded.
            dsEnumerationItem.EnumerationItemDataTable dataTable = new dsEnumerationItem.EnumerationItemDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        /// <summary>
        /// Unlike the Connection setter, this leaves _connection unchanged, so the Connection
        /// property still returns the adapter's own connection; only the stored command receives
        /// the transaction and the timeout.
        /// </summary>
        public void SetConnection(System.Data.SqlClient.SqlConnection conn, System.Data.SqlClient.SqlTransaction transaction, int commandTimeOut) {
            if ((this.Adapter.InsertCommand != null)) {
                this.Adapter.InsertCommand.Connection = conn;
            }
            if ((this.Adapter.UpdateCommand != null)) {
                this.Adapter.UpdateCommand.Connection = conn;
            }
            if ((this.Adapter.DeleteCommand != null)) {
                this.Adapter.DeleteCommand.Connection = conn;
            }
            // Reading CommandCollection builds the command first if needed, bound at first to the
            // default connection, and this loop then replaces that connection; the transaction
            // must belong to conn, because SqlClient requires a command's transaction to match its
            // connection.
            foreach (SqlCommand cmd in this.CommandCollection) {
                cmd.Connection = conn;
                cmd.Transaction = transaction;
                cmd.CommandTimeout = commandTimeOut;
            }
        }
    }
}
