using System.Collections.Generic;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The spare part history of a board code: the spare part codes that have stood for it, the
    /// most recent first, each with the code it replaced, a comment and the date of the change
    /// (table BoardHistory).
    /// </summary>
    public class cBoardHistory
    {
        public cBoardHistory(string boardCode)
        {
            BoardCode = boardCode;
            string query = "SELECT SparePartCode, ReplacedSparePartCode, Comment, ModifiedDate FROM BoardHistory " +
                           "WHERE BoardCode = @boardCode ORDER BY ModifiedDate DESC";
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@boardCode", boardCode));
            DataTable = new DBHelper().DataAdapter(CommandType.Text, query, param, "BoardHistory").Tables[0];
        }

        public string BoardCode { get; private set; }

        /// <summary>SparePartCode, ReplacedSparePartCode, Comment, ModifiedDate; the most recent first.</summary>
        public DataTable DataTable { get; private set; }

        /// <summary>The spare part code now in use: the latest in the history, else the board code itself.</summary>
        public string MostRecentSpareCode
        {
            get { return DataTable.Rows.Count > 0 ? DataTable.Rows[0]["SparePartCode"].ToString() : BoardCode; }
        }
    }
}
