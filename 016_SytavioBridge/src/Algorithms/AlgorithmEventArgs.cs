/*
 * Event arguments that carry an SQL statement, fixed when constructed, and a DataSet Result that
 * starts null and may be filled in and read back by whoever handles the event.
 */
using System;
using System.Data.Common;
using System.Data;

namespace Sytavio.Bridge.Algorithms
{
    public class AlgorithmEventArgs : EventArgs
    {
        #region Fields

        private string _sqlStatement;
        private DataSet _result;
        #endregion


        #region Constructors
	    public AlgorithmEventArgs(string SQLStatement)
        {
            _sqlStatement = SQLStatement;
            _result = null;
        }
        #endregion

        #region Public Properties

        public string SQLStatement
        {
            get { return _sqlStatement; }
        }

        public DataSet Result
        {
            get { return _result; }
            set { _result = value; }
        }
        #endregion
    }
}
