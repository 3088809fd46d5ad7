/*
 * Carries a SQL statement from the code that raises the event to its handlers, and lets a handler
 * return a DataSet answer through the settable Result.
 */
using System;
using System.Data;

namespace Sytavio.Bridge
{
    public class ExtraInformationRequiredEventArgs : System.EventArgs
    {
        private string _sqlStatement;
        private DataSet _result;

        public ExtraInformationRequiredEventArgs(string SQLStatement)
        {
            _sqlStatement = SQLStatement;
            // Result starts as null and stays null unless a handler assigns it.
            _result = null;
        } // ExtraInformationRequiredEventArgs

        public string SQLStatement
        {
            get { return this._sqlStatement; }
        }

        public DataSet Result
        {
            get { return _result; }
            set { _result = value; }
        }

    } // ExtraInformationRequiredEventArgs
}
