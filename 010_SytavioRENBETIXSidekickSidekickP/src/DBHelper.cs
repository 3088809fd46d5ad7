/*
 * Wraps ADO.NET access to a SQL Server database through the SqlClient provider factory, with
 * overloads that run non-query, reader, scalar, DataSet-fill and DataSet-update commands. Most
 * overloads open a new connection through EstablishFactoryConnection, build the shared _Command
 * with PrepareCommand, execute it, then dispose the command and close the connection in finally.
 * Overloads that take a blTransaction flag neither open nor close the connection: the caller first
 * opens it and calls TransactionHandler(Open), runs these overloads with true so each command
 * joins _Transaction, then commits or rolls back and closes. Connection, command and transaction
 * live in instance fields, so one instance carries one operation at a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using Sytavio.Bridge;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class DBHelper
    {
        /// <summary>
        /// Invariant provider name handed to DbProviderFactories; every connection, command,
        /// adapter and command builder in this class comes from the resulting factory.
        /// </summary>
        private static readonly String S_PROVIDER = "System.Data.SqlClient";

        private DbProviderFactory _Factory;
        private DbConnection _Connection;
        /// <summary>
        /// Public and reused across calls, so a caller can reach the last prepared command, for
        /// example its parameter collection after an overload run with blDisposeCommand false.
        /// </summary>
        public DbCommand _Command;
        private DbParameter _Parameter;
        private DbTransaction _Transaction;
        /// <summary>
        /// True between a successful TransactionHandler(Open) and the following Commit or Rollback;
        /// Rollback checks it so that it only rolls back an active transaction.
        /// </summary>
        private bool mblTransaction;

        /// <summary>
        /// Read from settings when the instance is created; EstablishFactoryConnection(true)
        /// overwrites it, and the new string stays in effect for every later call on this instance.
        /// </summary>
        private String S_CONNECTION = ApplicationSettings.LocalDB_ConnectionString;
        /// <summary>
        /// Applied only by the PrepareCommand overload without parameters; commands built by the
        /// parameter-list overload keep the provider's default timeout.
        /// </summary>
        private int TIMEOUT = ApplicationSettings.LocalDB_CommandTimeout;

        /// <summary>
        /// Name, value and direction for one command parameter; CreateDBParameters turns each entry
        /// into a provider DbParameter.
        /// </summary>
        public struct Parameters
        {
            public String ParamName;
            public Object ParamValue;
            public ParameterDirection ParamDirection;

            public Parameters(String Name, Object Value, ParameterDirection Direction)
            {
                ParamName = Name;
                ParamValue = Value;
                ParamDirection = Direction;
            }

            /// <summary>
            /// Shorthand for the common case: the direction defaults to Input.
            /// </summary>
            public Parameters(String Name, Object Value)
            {
                ParamName = Name;
                ParamValue = Value;
                ParamDirection = ParameterDirection.Input;
            }          
        }

        /// <summary>
        /// Actions understood by TransactionHandler; any other value falls through to its default
        /// branch and does nothing.
        /// </summary>
        public enum TransactionType : uint
        {
            Open = 1,
            Commit = 2,
            Rollback = 3
        }

        public DBHelper()
        {
            // GetFactory throws when the provider name is not registered, so construction fails
            // before any connection is attempted.
            _Factory = DbProviderFactories.GetFactory(S_PROVIDER);
        }

        /// <summary>
        /// The finalizer only drops the factory reference; connections are released through
        /// CloseFactoryConnection.
        /// </summary>
        ~DBHelper()
        {
            _Factory = null;
        }

        /// <summary>
        /// Creates a new connection object on every call, replacing whatever _Connection held. A
        /// connection fresh from the factory starts Closed, so the branch below runs each time,
        /// applying the current S_CONNECTION and opening.
        /// </summary>
        public void EstablishFactoryConnection()
        {   
            _Connection = _Factory.CreateConnection();
            if (_Connection.State == ConnectionState.Closed)
            {
                _Connection.ConnectionString = S_CONNECTION;
                _Connection.Open();
            }
        }

        /// <summary>
        /// When true, S_CONNECTION is rebuilt from the catalog, data source and connection-timeout
        /// settings with Windows (SSPI) authentication; when false the existing string is used
        /// unchanged.
        /// </summary>
        public void EstablishFactoryConnection(Boolean IntegratedSecurity)
        {
            if (IntegratedSecurity == true)
            {
                S_CONNECTION = "Initial Catalog=" + ApplicationSettings.LocalDB_InitialCatalog +
                    ";Data Source=" + ApplicationSettings.LocalDB_DataSource +
                    ";Connection Timeout=" + ApplicationSettings.LocalDB_ConnectionTimeout + 
                    ";Integrated Security=SSPI;Persist Security Info=False";
            }
            EstablishFactoryConnection();
        }

        /// <summary>
        /// Closes the connection if open and disposes it in finally, so disposal also happens when
        /// Close throws. A provider error or a null _Connection (no connection ever established) is
        /// rethrown as a plain Exception carrying only the message.
        /// </summary>
        public void CloseFactoryConnection()
        {
            try
            {
                if (_Connection.State == ConnectionState.Open)
                {
                    _Connection.Close();
                }     
            }
            catch (DbException Err)
            {
                throw new Exception(Err.Message);
            }
            catch (NullReferenceException Err)
            {
                throw new Exception(Err.Message);
            }
            finally
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                }
            } 
        }

        public void TransactionHandler(TransactionType veTransactionType)
        {
            switch (veTransactionType)
            {
                case TransactionType.Open:
                    try
                    {
                        _Transaction = _Connection.BeginTransaction();
                        mblTransaction = true;
                    }
           
                    catch (System.InvalidOperationException Err)
                    {
                        throw (new Exception("@TransactionHandler - " + Err.Message));
                    }
                    break;

                case TransactionType.Commit:
                    // A SqlTransaction's Connection becomes null once it has been committed or
                    // rolled back, so a repeated Commit is skipped.
                    if (_Transaction.Connection != null)
                    {
                        try
                        {
                            _Transaction.Commit();
                            mblTransaction = false;
                        }

                        catch (System.InvalidOperationException Err)
                        {
                            throw (new Exception("@TransactionHandler - " + Err.Message));
                        }
                    }
                    break;

                case TransactionType.Rollback:
                    try
                    {
                        // The flag is cleared even when no rollback ran, so repeated Rollback
                        // calls are harmless.
                        if (mblTransaction == true)
                        {
                            _Transaction.Rollback();
                        }
                        mblTransaction = false;
                    }
                    catch (System.InvalidOperationException Err)
                    {
                        throw (new Exception("@TransactionHandler - " + Err.Message));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reopens _Connection if it is not open, and reuses the existing _Command when there is
        /// one; parameters left from a previous call are cleared so they do not leak into this
        /// command.
        /// </summary>
        private void PrepareCommand(Boolean blTransaction, CommandType cmdType, String cmdText)
        {
            if (_Connection.State != ConnectionState.Open) // INTEGRATED SECURITY If-Statement
            {
                _Connection.ConnectionString = S_CONNECTION;
                _Connection.Open();
            }

            if (_Command == null)
            {
                _Command = _Factory.CreateCommand();
            }
            _Command.Parameters.Clear();

            _Command.Connection = _Connection;
            _Command.CommandText = cmdText;
            _Command.CommandType = cmdType;
            _Command.CommandTimeout = TIMEOUT;

            if (blTransaction == true)
            {
                // Only when the caller asks, so non-transactional calls never reference
                // _Transaction.
                _Command.Transaction = _Transaction;
            }
        }

        /// <summary>
        /// Unlike the overload above, this always creates a new command, so parameters from earlier
        /// calls never carry over; a null cmdParms list means no parameters, and an empty list adds
        /// none.
        /// </summary>
        private void PrepareCommand(Boolean blTransaction, CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            if (_Connection.State != ConnectionState.Open)
            {
                _Connection.ConnectionString = S_CONNECTION; 
                _Connection.Open();
            }

            _Command = _Factory.CreateCommand();

            _Command.Connection = _Connection;
            _Command.CommandText = cmdText;
            _Command.CommandType = cmdType;

            if (blTransaction == true)
            {
                _Command.Transaction = _Transaction;
            }

            if (cmdParms != null)
            {
                CreateDBParameters(cmdParms);
            }
        }

        /// <summary>
        /// Copies each entry in list order into a new DbParameter on _Command; after the loop
        /// _Parameter holds the last one added.
        /// </summary>
        private void CreateDBParameters(List<Parameters> colParameters)
        {
            for (int i = 0; i < (colParameters.Count); i++)
            {
                Parameters struParam = colParameters[i];
                _Parameter = _Command.CreateParameter();
                _Parameter.ParameterName = struParam.ParamName;
                _Parameter.Value = struParam.ParamValue;
                _Parameter.Direction = struParam.ParamDirection;
                _Command.Parameters.Add(_Parameter);
            }
        }

        /// <summary>
        /// Self-contained: opens its own connection, runs, disposes the command and closes the
        /// connection. Returns the rows affected, which SqlClient reports as -1 for statements that
        /// are not INSERT, UPDATE or DELETE.
        /// </summary>
        public int ExecuteNonQuery(CommandType cmdType, String cmdText)
        {
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText);
                return (_Command.ExecuteNonQuery());
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        /// <summary>
        /// Transactional overload: works on the connection the caller already opened and leaves it
        /// open afterwards for further statements and the commit; only the command is disposed.
        /// </summary>
        public int ExecuteNonQuery(Boolean blTransaction, CommandType cmdType, String cmdText)
        {
            try
            {
                PrepareCommand(blTransaction, cmdType, cmdText);
                Int32 intNoOfRecInserted = _Command.ExecuteNonQuery();
                return intNoOfRecInserted;
            }

            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
            }
        }

        /// <summary>
        /// Executes non-query commands (insert, update)
        /// Executes a SQL statement against a connection object
        /// and binds input and output parameters
        /// </summary>
        /// <param name="cmdType">the CommandType (i.e.: stored procedure, text, etc.)</param>
        /// <param name="cmdText">the stored procedure name or T-SQL command</param>
        /// <param name="cmdParms">the input and output parameters for the command</param>
        /// <param name="blDisposeCommand">whether the command is disposed after execution</param>
        /// <returns>an int representing the number of rows affected by the command</returns>
        public int ExecuteNonQuery(CommandType cmdType, String cmdText, List<Parameters> cmdParms, Boolean blDisposeCommand)
        {
            // Passing blDisposeCommand false keeps _Command undisposed so output parameter values
            // can be read from it afterwards; the connection is closed either way.
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText, cmdParms);
                return (_Command.ExecuteNonQuery());
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (blDisposeCommand == true && _Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        public int ExecuteNonQuery(CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            // Disposes the command after execution.
            return ExecuteNonQuery(cmdType, cmdText, cmdParms, true);
        }

        /// <summary>
        /// Transactional counterpart of the overload above: no open or close of the connection, and
        /// disposal of the command depends on blDisposeCommand.
        /// </summary>
        public int ExecuteNonQuery(Boolean blTransaction, CommandType cmdType, String cmdText, List<Parameters> cmdParms, Boolean blDisposeCommand)
        {
            try
            {
                PrepareCommand(blTransaction, cmdType, cmdText, cmdParms);
                return (_Command.ExecuteNonQuery());
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (blDisposeCommand == true && _Command != null)
                {
                    _Command.Dispose();
                }
            }
        }

        public int ExecuteNonQuery(Boolean blTransaction, CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            return ExecuteNonQuery(blTransaction, cmdType, cmdText, cmdParms, true);
        }

        /// <summary>
        /// Create and prepare a System.Data.Common.DbDataReader based
        /// on the arguments passed to the method.
        /// </summary>
        /// <param name="cmdType">the CommandType (i.e.: stored procedure, text, etc.)</param>
        /// <param name="cmdText">the stored procedure name or T-SQL command</param>
        /// <returns>a prepared System.Data.Common.DbDataReader</returns>

        public DbDataReader ExecuteReader(CommandType cmdType, String cmdText)
        {
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText);
                // CloseConnection ties the connection's lifetime to the reader: closing the
                // returned reader closes the connection, which is why the connection is left open
                // here and the caller must close the reader.
                DbDataReader myDataReader = _Command.ExecuteReader(CommandBehavior.CloseConnection);
                _Command.Parameters.Clear();
                return (myDataReader);
            }
            catch (Exception Err)  //* Does Not Close connection for Finally-Statement
            {
                // On failure no reader exists to close the connection, so it is closed here before
                // rethrowing.
                CloseFactoryConnection();
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
            }
        }

        /// <summary>
        /// Create and prepare a System.Data.Common.DbDataReader based
        /// on the arguments passed to the method, including Parameters
        /// </summary>
        /// <param name="cmdType">the CommandType (i.e.: stored procedure, text, etc.)</param>
        /// <param name="cmdText">the stored procedure name or T-SQL command</param>
        /// <param name="cmdParms">the input and output parameters for the command</param>
        /// <returns>a prepared System.Data.Common.DbDataReader</returns>
        public DbDataReader ExecuteReader(CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText, cmdParms);

                // Same reader ownership as the overload without parameters: the caller closes the
                // reader, which closes the connection.
                return (_Command.ExecuteReader(CommandBehavior.CloseConnection));
            }
            catch (Exception Err)
            {
                CloseFactoryConnection();
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
            }
        }

        /// <summary>
        /// Fill a System.Data.DataSet, including key information,
        /// based on the arguments passed to the method.
        /// </summary>
        /// <param name="cmdType">the CommandType (i.e.: stored procedure, text, etc.)</param>
        /// <param name="cmdText">the stored procedure name or T-SQL command</param>
        /// <param name="srcTable">the name of the table to fill</param>
        /// <returns>a filled System.Data.DataSet</returns>
        public DataSet DataAdapter(CommandType cmdType, String cmdText, String srcTable)
        {
            // The connection is already open when Fill runs, and Fill leaves an open connection
            // open, so finally closes it.
            DbDataAdapter adpAdapter = null;
            try
            {
                EstablishFactoryConnection();
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText);
                adpAdapter.SelectCommand = _Command;

                DataSet ds = new DataSet();
                // AddWithKey loads primary-key information into the filled table, so its
                // PrimaryKey is set; that lets callers use Rows.Find and lets a command builder
                // generate update statements for it later.
                adpAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adpAdapter.Fill(ds, srcTable);

                return ds;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        /// <summary>
        /// Same as DataAdapter without parameters, but with the default MissingSchemaAction:
        /// columns are added without key information, so the table's PrimaryKey stays empty.
        /// </summary>
        public DataSet DataAdapterNoKey(CommandType cmdType, String cmdText, String srcTable)              
        {
            DbDataAdapter adpAdapter = null;
            try
            {
                EstablishFactoryConnection();
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText);
                adpAdapter.SelectCommand = _Command;

                DataSet ds = new DataSet();
                adpAdapter.Fill(ds, srcTable);

                return ds;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        /// <summary>
        /// Fill a System.Data.DataSet, including key information,
        /// based on the arguments passed to the method, including Parameters
        /// </summary>
        /// <param name="cmdType">the CommandType (i.e.: stored procedure, text, etc.)</param>
        /// <param name="cmdText">the stored procedure name or T-SQL command</param>
        /// <param name="cmdParms">the input and output parameters for the command</param>
        /// <param name="srcTable">the name of the table to fill</param>
        /// <returns>a filled System.Data.DataSet</returns>
        public DataSet DataAdapter(CommandType cmdType, String cmdText, List<Parameters> cmdParms, String srcTable)
        {
            DbDataAdapter adpAdapter = null;
            try
            {
                EstablishFactoryConnection();
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText, cmdParms);
                adpAdapter.SelectCommand = _Command;

                DataSet ds = new DataSet();
                adpAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adpAdapter.Fill(ds, srcTable);

                return ds;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        public DataSet DataAdapter(Boolean IntegratedSecutity, CommandType cmdType, String cmdText, List<Parameters> cmdParms, String srcTable)
        {
            DbDataAdapter adpAdapter = null;
            try
            {
                // With IntegratedSecutity true the SSPI connection string replaces S_CONNECTION
                // for this and all later calls on this instance.
                EstablishFactoryConnection(IntegratedSecutity);
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText, cmdParms);
                adpAdapter.SelectCommand = _Command;

                DataSet ds = new DataSet();
                adpAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adpAdapter.Fill(ds, srcTable);

                return ds;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        /// <summary>
        /// Fills the result set into the table named "BridgeDataTable" of the dataset from
        /// Programmer.GetEmptyDataSet; result columns are matched to that table's columns by name.
        /// </summary>
        public BridgeDataSet BridgeDataAdapter(CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            DbDataAdapter adpAdapter = null;
            try
            {
                EstablishFactoryConnection();
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText, cmdParms);
                adpAdapter.SelectCommand = _Command;
               
                Programmer myProg = new Programmer();
                BridgeDataSet mySettings = Programmer.GetEmptyDataSet();
                adpAdapter.Fill(mySettings, "BridgeDataTable");            

                return mySettings;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        public object ExecuteScalar(CommandType cmdType, String cmdText)
        {
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText);
                // ExecuteScalar returns the first column of the first row, null when there are no
                // rows, and DBNull.Value when that cell is NULL.
                object obj = _Command.ExecuteScalar();
                return obj;
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (_Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        /// <summary>
        /// Connection is opened and closed here; blDisposeCommand false keeps _Command for reading
        /// output parameters.
        /// </summary>
        public object ExecuteScalar(CommandType cmdType, String cmdText, List<Parameters> cmdParms, Boolean blDisposeCommand)
        {
            try
            {
                EstablishFactoryConnection();
                PrepareCommand(false, cmdType, cmdText, cmdParms);
                return (_Command.ExecuteScalar());
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (blDisposeCommand == true && _Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }

        public object ExecuteScalar(CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            return ExecuteScalar(cmdType, cmdText, cmdParms, true);
        }

        /// <summary>
        /// Transactional overload: relies on the caller's open connection and transaction and
        /// leaves the connection open.
        /// </summary>
        public object ExecuteScalar(Boolean blTransaction, CommandType cmdType, String cmdText, List<Parameters> cmdParms, Boolean blDisposeCommand)
        {
            try
            {
                PrepareCommand(blTransaction, cmdType, cmdText, cmdParms);
                return (_Command.ExecuteScalar());
            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (blDisposeCommand == true && _Command != null)
                {
                    _Command.Dispose();
                }
            }
        }

        public object ExecuteScalar(Boolean blTransaction, CommandType cmdType, String cmdText, List<Parameters> cmdParms)
        {
            return ExecuteScalar(blTransaction, cmdType, cmdText, cmdParms, true);
        }

        public object Update(CommandType cmdType, String cmdText, List<Parameters> cmdParms, DataSet ds)
        {
            // Delegates with disposal enabled and returns the same DataSet boxed as object.
            return Update(cmdType, cmdText, cmdParms, true, ds);
        }

        /// <summary>
        /// cmdText is used as the select statement the command builder derives INSERT, UPDATE and
        /// DELETE from, so it must return the table's primary key. Only ds.Tables[0] is written
        /// back, and a DataSet with no tables makes the first Tables[0] access throw.
        /// </summary>
        public DataSet Update(CommandType cmdType, String cmdText, List<Parameters> cmdParms, Boolean blDisposeCommand, DataSet ds)
        {
            DbDataAdapter adpAdapter = null;
            try
            {
                EstablishFactoryConnection();
                adpAdapter = this._Factory.CreateDataAdapter();

                PrepareCommand(false, cmdType, cmdText);
                adpAdapter.SelectCommand = _Command;

                //get the correct table mapping to handle table names that include spaces
                adpAdapter.TableMappings.Add("Table", ds.Tables[0].TableName);

                //create the command builder
                DbCommandBuilder cmdBuilder = _Factory.CreateCommandBuilder();

                //set the DataAdapter as the command builder's DataAdapter
                cmdBuilder.DataAdapter = adpAdapter;

                // Runs one generated statement per added, modified or deleted row in that table;
                // by default rows that succeed have their changes accepted, so the returned
                // DataSet reflects the saved state.
                adpAdapter.Update(ds, ds.Tables[0].TableName);
                return ds;


            }
            catch (Exception Err)
            {
                throw Err;
            }
            finally
            {
                if (blDisposeCommand == true && _Command != null)
                {
                    _Command.Dispose();
                }
                CloseFactoryConnection();
            }
        }
    }
}
