/*
 * Wraps one DBHelper and turns each lookup the program needs into a single parameterized SQL text
 * query or stored-procedure call. Most methods return the first table of the resulting DataSet or
 * reduce it to one string, with empty string rather than null when no usable row comes back.
 * GetBusUnits in BusUnitService chains several of them: a board name from the hardware id or the
 * firmware ANC, then the platform and the configured ANC for that board. The bill-of-material
 * queries often keep only the highest Prog for a PNC/ELC pair, and the programming-log count and
 * page queries build the same filter clause.
 */
using Sytavio.RENBETIX.Daas;
using Sytavio.Bridge;
using Sytavio.RENBETIX.Symbol;
using SidekickPC.Localization;
using System;
using System.Collections.Generic;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Instances hold no state except their own DBHelper, so creating a fresh cDatabase per
    /// operation, as GetBusUnits does, is enough.
    /// </summary>
    public class cDatabase
    {
        /// <summary>
        /// Every query method on this instance goes through this one helper.
        /// </summary>
        private DBHelper db = new DBHelper();

        /// <summary>
        /// Shared method to get FK_Platform code in ServiceData table
        /// Querying Serv_Platform table on a specific ServiceDataName value
        /// </summary>
        /// <param name="serviceData">String value of the service data</param>
        public string GetPlatform(string serviceData)
        {
            // Exact match on ServiceDataName; GetBusUnits passes the board name it resolved, so an
            // empty board name normally finds no row.
            string query = @"SELECT Platform FROM ServiceData WHERE ServiceDataName = @servicedata";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@servicedata", serviceData));

            DataTable dt = db.DataAdapter(CommandType.Text, query, param, "ServiceData").Tables[0];

            // Only the first row is used; no row gives empty string rather than null.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Platform"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the board name (based on the firmware and configuration anc)
        /// </summary>
        /// <param name="fwANC">Firmware ANC</param>
        /// <param name="fwREV">Firmware revision</param>
        /// <param name="cfgANC">Configuration ANC</param>
        /// <param name="cfgREV">Configuration revision</param>
        /// <returns>Board name</returns>
        public string GetBoardNameFromFPrep_Configinfo(string fwANC, string fwREV, string cfgANC, string cfgREV)
        {
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();

            param.Add(new DBHelper.Parameters("@fwANC", fwANC));
            param.Add(new DBHelper.Parameters("@fwREV", fwREV));
            param.Add(new DBHelper.Parameters("@cfgANC", cfgANC));
            param.Add(new DBHelper.Parameters("@cfgREV", cfgREV));

            // The stored procedure gets all four parts of the detected firmware and configuration
            // codes; the result table is named "BoardNames" only for the DataSet.
            DataTable dt = db.DataAdapter(CommandType.StoredProcedure, "GetBoardNameFrom_FPrep_Configuration_Info", param, "BoardNames").Tables[0];

            string value = string.Empty;
            // A missing row and a blank BoardName both end as empty string, so callers test with
            // string.IsNullOrEmpty.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["BoardName"].ToString()))
            {
                value = dt.Rows[0]["BoardName"].ToString();
            }
            return value;
        }

        /// <summary>
        /// Returns the board name (based on the hardware id)
        /// </summary>
        /// <param name="hwID">Hardware id prefix</param>
        /// <returns>Board name</returns>
        public string GetBoardNameFromHwID(string hwID)
        {
            string value = string.Empty;

            // An empty prefix skips the query entirely; GetBusUnits passes empty when the hardware
            // id has fewer than two characters, which sends it on to GetBoardNameFromFwAnc.
            if (!string.IsNullOrEmpty(hwID))
            {
                // The trailing "%" makes LIKE a prefix match, so "AB" matches any HWID beginning
                // with "AB".
                List<DBHelper.Parameters> param = new List<DBHelper.Parameters>
                {
                    new DBHelper.Parameters("@hwID", hwID + "%")
                };

                string query = "SELECT TOP 1 * FROM FPrep_Configuration_Info WHERE HWID like @hwID";

                DataTable dt = db.DataAdapter(CommandType.Text, query, param, "FPrep_Configuration_Info").Tables[0];

                if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["BoardName"].ToString()))
                {
                    value = dt.Rows[0]["BoardName"].ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the board name (based on the firmwareID anc)
        /// </summary>
        /// <param name="fwAnc">Firmware Id (ANC).</param>
        /// <param name="name">Firmware Name.</param>
        /// <returns>Board name</returns>
        public string GetBoardNameFromFwAnc(string fwAnc, string name)
        {
            // Prefix match on the firmware ANC; an empty ANC becomes "%" and matches any row,
            // unless a firmware name is given, which is then matched alone.
            string query = "SELECT TOP 1 * FROM FPrep_Configuration_Info WHERE FileANC like @fwAnc ";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            // The ANC is also prefix-matched, so "123456789" matches "123456789" followed by any
            // revision suffix stored in FileANC.
            param.Add(new DBHelper.Parameters("@fwAnc", fwAnc + "%"));

            //Fix for UUT's not reporting ANC (need to match on ANC name).
            if (!string.IsNullOrEmpty(name))
            {
                // With both values, e.g. fwAnc "123456789" and name "ABC", the text becomes "...
                // WHERE FileANC like @fwAnc or OriginalFileName like @name", matching "123456789%"
                // or "ABC%"; the trailing space in the first query string keeps "or" separated.
                query = string.IsNullOrEmpty(fwAnc)
                    ? "SELECT TOP 1 * FROM FPrep_Configuration_Info WHERE OriginalFileName like @name"
                    : query + "or OriginalFileName like @name";
                param.Add(new DBHelper.Parameters("@name", name + "%"));
            }

            DataTable dt = db.DataAdapter(CommandType.Text, query, param, "FPrep_Configuration_Info").Tables[0];

            string value = string.Empty;
            // Same empty-string rule as the other board-name lookups.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["BoardName"].ToString()))
            {
                value = dt.Rows[0]["BoardName"].ToString();
            }
            return value;
        }

        /// <summary>
        /// Looks up the configuration code that should be on a board, given what was read from it;
        /// it backs the ConfiguredANC/ConfiguredREV pair of each BusUnit.
        /// </summary>
        public BusUnitService.ConfigInfo GetConfiguredANCFromDetectedANCs(string fwANC, string fwREV, string cfgANC, string cfgREV)
        {
            // Created without initializers, so Anc and Rev stay null unless a matching row is
            // found.
            BusUnitService.ConfigInfo cInfo = new BusUnitService.ConfigInfo();
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@fwANC", fwANC));
            param.Add(new DBHelper.Parameters("@fwREV", fwREV));
            param.Add(new DBHelper.Parameters("@cfgANC", cfgANC));
            param.Add(new DBHelper.Parameters("@cfgREV", cfgREV));

            string query = "GetConfigurationANCFrom_FPrep_Configuration_Info";

            DataTable dt = db.DataAdapter(CommandType.StoredProcedure, query, param, "Configurations").Tables[0];

            // Both columns must be non-empty; a row with only one of them filled leaves both
            // properties null.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["ConfigurationANC"].ToString()) &&
                !string.IsNullOrEmpty(dt.Rows[0]["ConfigurationREV"].ToString()))
            {
                cInfo.Anc = dt.Rows[0]["ConfigurationANC"] != null ? dt.Rows[0]["ConfigurationANC"].ToString() : string.Empty;
                cInfo.Rev = dt.Rows[0]["ConfigurationREV"] != null ? dt.Rows[0]["ConfigurationREV"].ToString() : string.Empty;
            }
            return cInfo;
        }

        /// <summary>
        /// Retrieves the Sdf file based on the firmware and platform.
        /// </summary>
        /// <param name="firmware">FirmwareId(ANC) read from the board.</param>
        /// <param name="platform">Platform</param>
        /// <returns>The firmware(sdf) data</returns>
        public string GetSdfByFirmwareAndPlatform(string firmware, string platform)
        {
            string sdf = string.Empty;

            // An empty firmware returns empty without touching the database; a non-empty one must
            // find data or the method throws.
            if (!string.IsNullOrEmpty(firmware))
            {
                List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
                param.Add(new DBHelper.Parameters("@Firmware", firmware));
                param.Add(new DBHelper.Parameters("@Platform", platform));

                // Only the first row's Sdf column is used.
                DataTable dt = db.DataAdapter(CommandType.StoredProcedure, "GetSdfByFirmwareAndPlatform", param, "Firmware").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    sdf = dt.Rows[0]["Sdf"].ToString();
                    // When the local database is flagged as encrypted, the stored text is
                    // decrypted with the Scramble provider before it is returned; otherwise it is
                    // returned as read.
                    if (ApplicationSettings.LocalDatabaseEncrypted)
                    {
                        Sytavio.ClientDbUpdater.Encryption.SymmCrypto sampleCrypto = new Sytavio.ClientDbUpdater.Encryption.SymmCrypto(Sytavio.ClientDbUpdater.Encryption.SymmCrypto.SymmProvEnum.Scramble);
                        sdf = sampleCrypto.DecryptString(sdf);
                    }
                    return sdf;
                }
                else
                {
                    // A missing row is an error here, unlike the lookups that fall back to empty
                    // string; the message carries both inputs.
                    throw new cDiagnostic.SideKickException(string.Format("Firmware data not found for firmware {0} and platform {1}", firmware, platform));
                }
            }
            else
            {
                return sdf;
            }
        }

        /// <summary>
        /// Returns bridge dataset knowing the service kit
        /// </summary>
        /// <param name="ServiceKit">ServiceKit</param>
        public BridgeDataSet GetBridgeDataSetFromSkc(string ServiceKit)
        {
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@ServiceKit", ServiceKit));

            // The whole result goes through BridgeDataAdapter, which returns the typed
            // BridgeDataSet rather than a plain DataSet.
            return db.BridgeDataAdapter(CommandType.StoredProcedure, "GetBridgeDataSetFromSkc", param);
        }

        /// <summary>
        /// Returns bridge dataset knowing the drawing code
        /// </summary>
        /// <param name="anc_code">Drawing code</param>
        public BridgeDataSet GetBridgeDataSetFromDrawingCode(string anc_code)
        {
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@DrawingCode", anc_code));

            // Same shape as GetBridgeDataSetFromSkc, keyed by drawing code instead of service kit.
            return db.BridgeDataAdapter(CommandType.StoredProcedure, "GetBridgeDataSetFromDrawingCode", param);
        }

        /// <summary>
        /// Select distinct information for service kit for a specific pnc
        /// </summary>
        /// <param name="PNC">Pnc</param>
        /// <param name="ELC">ELC</param>
        /// <returns>DataTable</returns>
        public DataTable GetDistinctServiceKit(string PNC, string ELC)
        {
            // The subquery keeps only rows of the highest Prog for this PNC/ELC pair: with rows at
            // Prog 1, 2 and 3, only Prog 3 rows are returned, with DISTINCT removing duplicates
            // among them.
            string query = "SELECT DISTINCT ServiceKit,Plant, BoardName, Platform, Firmware, FirmwareRev, SpareCode " +
                "FROM BillofMaterial " +
                "WHERE PNC = @PNC " +
                "AND ELC = @ELC " +
                "AND Prog = (SELECT max(Prog) FROM BillofMaterial WHERE PNC = @PNC AND ELC = @ELC)";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PNC", PNC));
            param.Add(new DBHelper.Parameters("@ELC", ELC));

            return db.DataAdapter(CommandType.Text, query, param, "BillofMaterial").Tables[0];
        }

        /// <summary>
        /// Select distinct information for service kit for a specific pnc
        /// </summary>
        /// <param name="PNC">Pnc</param>
        /// <param name="ELC">ELC</param>
        /// <returns>DataTable</returns>
        public DataTable GetDistinctServiceKit(string PNC, string ELC, string firmware)
        {
            // Firmware is filtered in both the outer query and the subquery, so the maximum Prog
            // is taken among that firmware's rows only: if firmware X appears at Prog 2 but the
            // pair also has Prog 3 rows, this overload returns the Prog 2 rows for X, while the
            // two-argument overload returns Prog 3 rows.
            string query = "SELECT DISTINCT ServiceKit, Plant, BoardName, Platform, Firmware, FirmwareRev, SpareCode " +
                "FROM BillofMaterial " +
                "WHERE PNC = @PNC " +
                "AND ELC = @ELC " +
                "AND Firmware = @Firmware " +
                "AND Prog = (SELECT max(Prog) FROM BillofMaterial WHERE PNC = @PNC AND ELC = @ELC AND Firmware = @Firmware)";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PNC", PNC));
            param.Add(new DBHelper.Parameters("@ELC", ELC));
            param.Add(new DBHelper.Parameters("@Firmware", firmware));

            return db.DataAdapter(CommandType.Text, query, param, "BillofMaterial").Tables[0];
        }

        /// <summary>
        /// shared method to get the Language List
        /// Query on Language TYable on Enable data field
        /// </summary>
        public DataTable GetLanguageList()
        {
            // Only enabled languages are returned, in OrderNumber order; this overload of
            // DataAdapter takes no parameter list.
            string query = "SELECT * FROM Language WHERE Enabled=1 ORDER BY OrderNumber";

            return db.DataAdapter(CommandType.Text, query, "Language").Tables[0];
        }

        public DataTable GetPncElcList()
        {
            // One row per distinct PNC/ELC pair, sorted by PNC then ELC.
            string query = "SELECT distinct PNC,ELC FROM BillOfMaterial order by PNC,ELC asc";

            return db.DataAdapter(CommandType.Text, query, "BillofMaterial").Tables[0];
        }

        public DataTable GetPncElcListExt()
        {
            // PNC and ELC are concatenated into a single string column, the same key form that
            // BrandModel.PNC_ELC is matched against elsewhere in this class.
            string query = "SELECT DISTINCT (PNC + ELC) as PNC_ELC FROM BillOfMaterial order by PNC_ELC asc";

            return db.DataAdapter(CommandType.Text, query, "BillofMaterial").Tables[0];
        }

        public DataTable GetBoardList()
        {
            string query = "SELECT SparePartCode FROM SpareBoard order by SparePartCode";

            return db.DataAdapter(CommandType.Text, query, "SpareBoard").Tables[0];
        }

        public DataTable GetSpareBoardTable()
        {
            string query = "SELECT * FROM SpareBoard ";

            return db.DataAdapter(CommandType.Text, query, "SpareBoard").Tables[0];
        }

        public DataTable GetTDSBoardCodeListByPncELCMaxProg(string Pnc, string Elc)
        {
            // The maximum Prog is computed over all rows for the pair, including those with a null
            // SpareCode, so if every row at the newest Prog lacks a SpareCode the result is empty
            // even when older Progs have one.
            string query = "select SpareCode, Plant, BoardName, Product, [Platform] from BillOfmaterial " +
                "where pnc = @pnc and elc = @elc and " +
                "Prog = ( " +
                    "select max(Prog) from BillOfMaterial where pnc = @pnc and elc = @elc " +
                ") " +
                "and SpareCode is not null";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@pnc", Pnc));
            param.Add(new DBHelper.Parameters("@elc", Elc));
            return db.DataAdapter(CommandType.Text, query, param, "BillofMaterial").Tables[0];
        }

        /// <summary>
        /// Get Board Image File from the SpareBoard Table
        /// </summary>
        /// <param name="sparePartCode">SparePartCode</param>
        /// <returns>DataTable</returns>
        public DataTable GetBoardImage(string sparePartCode)
        {
            // Returns the Image column as stored; a row may exist with a DBNull image, which
            // GetLastAvailableImage checks for.
            string query = "SELECT Image FROM SpareBoard where SparePartCode = @sparePartCode";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@sparePartCode", sparePartCode));

            return db.DataAdapter(CommandType.Text, query, param, "SpareBoard").Tables[0];
        }

        /// <summary>
        /// Get Last Available Image
        /// </summary>
        /// <param name="historyTable">Data table history</param>
        /// <returns>DataTable</returns>
        public DataTable GetLastAvailableImage(DataTable historyTable)
        {
            DataTable dtb = new DataTable();

            // Rows are tried in the order of historyTable, and the loop stops at the first spare
            // part whose image is present.
            foreach (DataRow myrow in historyTable.Rows)
            {
                dtb = GetBoardImage(myrow["SparePartCode"].ToString());
                if (dtb.Rows.Count > 0 && dtb.Rows[0]["Image"] != DBNull.Value)
                    break;
            }
            // If no part has an image, the table from the last lookup is returned, which may have
            // zero rows or a DBNull image; an empty history returns a new DataTable with no
            // columns.
            return dtb;
        }

        /// <summary>
        /// Get From ConnectioKit Item the image file
        /// </summary>
        /// <param name="PartCode">Part Code identifying the service kit item</param>
        /// <returns>DataTable</returns>
        public DataTable GetConnectionKitItemImage(string PartCode)
        {
            string query = "SELECT Image FROM ConnectionKitItem where PartCode = @PartCode";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PartCode", PartCode));

            return db.DataAdapter(CommandType.Text, query, param, "ConnectionKitItem").Tables[0];
        }

        /// <summary>
        /// Get from ConnectionKit Item the ServiceKit information
        /// </summary>
        /// <param name="PartCode">Part Code identifying the service kit item</param>
        /// <returns>DataTable</returns>
        public DataTable GetConnectionKit(string PartCode)
        {
            // Returns every column of the matching ConnectionKitItem rows, where
            // GetConnectionKitItemImage returns only Image.
            string query = "SELECT * FROM ConnectionKitItem where PartCode = @PartCode";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PartCode", PartCode));

            return db.DataAdapter(CommandType.Text, query, param, "ConnectionKitItem").Tables[0];
        }

        /// <summary>
        /// Get platform specific ConnectionKit Item
        /// </summary>
        /// <param name="platform">Platform used for retrieving the list of conncetion kit items</param>
        /// <returns>Datatable</returns>
        public DataTable GetPlatformCKI(string platform)
        {
            // All PlatformCKI rows for one platform.
            string query = "SELECT * FROM PlatformCKI where Platform = @platform";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@platform", platform));

            return db.DataAdapter(CommandType.Text, query, param, "PlatformCKI").Tables[0];
        }

        /// <summary>
        /// Returns an empty programming log
        /// </summary>
        /// <returns></returns>
        public DataSet GetEmptyProgrammingLog()
        {
            // The condition 'A' = 'B' is always false, so the result has the ProgrammingLog
            // columns and zero rows.
            string query = "SELECT * FROM ProgrammingLog WHERE 'A' = 'B'";

            // DataAdapterNoKey is used for this empty shape, unlike the other reads here, which
            // call DataAdapter.
            return db.DataAdapterNoKey(CommandType.Text, query, "ProgrammingLog");
        }

        /// <summary>
        /// Update Programming Log info
        /// </summary>
        /// <param name="ds">Dataset updating the dataadapter</param>
        public void UpdateProgrammingLog(DataSet ds)
        {
            string selectCommand = "SELECT * FROM ProgrammingLog";

            // The full-table select and a null parameter list are handed to DBHelper.Update
            // together with the caller's DataSet.
            db.Update(CommandType.Text, selectCommand, null, ds);
        }

        /// <summary>
        /// Returns the total programming logs list
        /// </summary>
        /// <returns></returns>
        public int GetProgrammingLogCount(DateTime startDate, DateTime endDate, string sEventType, string sSKC)
        {
            string query = "SELECT COUNT(*) FROM ProgrammingLog";

            // Every count is limited to the current user from ApplicationSettings; because the
            // clause already starts with WHERE, each filter below is appended with AND.
            string clause = " WHERE UserName = @userName";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@userName", ApplicationSettings.UserName));

            // DateTime.MinValue and DateTime.MaxValue mean no lower or upper bound; with both
            // bounds set, BETWEEN includes both end dates.
            if (startDate != DateTime.MinValue && endDate != DateTime.MaxValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate BETWEEN @StartDate AND @EndDate";
                param.Add(new DBHelper.Parameters("@StartDate", startDate));
                param.Add(new DBHelper.Parameters("@EndDate", endDate));
            }
            else if (startDate != DateTime.MinValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate >= @StartDate";
                param.Add(new DBHelper.Parameters("@StartDate", startDate));
            }
            else if (endDate != DateTime.MaxValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate <= @EndDate";
                param.Add(new DBHelper.Parameters("@EndDate", endDate));
            }

            // Event type is an exact match; null and empty both mean no filter.
            if (sEventType != null && sEventType != "")
            {
                clause += (clause.Length > 0 ? " AND EventType = @EventType" : " WHERE EventType = @EventType");
                param.Add(new DBHelper.Parameters("@EventType", sEventType));
            }

            if (sSKC != null && sSKC != "")
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " ServiceKit LIKE @ServiceKit";
                // The service kit is wrapped in "%" on both sides, so "12" matches any kit
                // containing "12", such as "A12B".
                param.Add(new DBHelper.Parameters("@ServiceKit", "%" + sSKC + "%"));
            }

            query += clause;

            // The query returns a single COUNT(*) value, cast to int.
            return (int)db.ExecuteScalar(CommandType.Text, query, param);
        }

        /// <summary>
        /// Returns the programming log for a specific page
        /// </summary>
        /// <returns></returns>
        public DataSet GetProgrammingLogList(DateTime startDate, DateTime endDate, string sEventType, string sSKC, int lowerPageBoundary, int rowsPerPage)
        {
            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();

            // Builds the same filter clause as GetProgrammingLogCount, so the pages returned here
            // cover exactly the rows that method counts.
            string clause = " WHERE UserName = @userName";

            param.Add(new DBHelper.Parameters("@userName", ApplicationSettings.UserName));

            if (startDate != DateTime.MinValue && endDate != DateTime.MaxValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate BETWEEN @StartDate AND @EndDate";
                param.Add(new DBHelper.Parameters("@StartDate", startDate));
                param.Add(new DBHelper.Parameters("@EndDate", endDate));
            }
            else if (startDate != DateTime.MinValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate >= @StartDate";
                param.Add(new DBHelper.Parameters("@StartDate", startDate));
            }
            else if (endDate != DateTime.MaxValue)
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventDate <= @EndDate";
                param.Add(new DBHelper.Parameters("@EndDate", endDate));
            }

            if (sEventType != null && sEventType != "")
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " EventType = @EventType";
                param.Add(new DBHelper.Parameters("@EventType", sEventType));
            }

            if (sSKC != null && sSKC != "")
            {
                clause += (clause.Length > 0 ? " AND" : " WHERE") + " ServiceKit LIKE @ServiceKit";
                param.Add(new DBHelper.Parameters("@ServiceKit", "%" + sSKC + "%"));
            }

            // Pages by skipping: with lowerPageBoundary 40 and rowsPerPage 20, the subquery picks
            // the first 40 EventIDs under the same filter and the outer query returns the next 20
            // by EventID, rows 41 to 60; both halves reuse the same parameters.
            string query = "SELECT TOP " + rowsPerPage.ToString() + " * FROM ProgrammingLog " + (clause.Length == 0 ? " WHERE" : clause + " AND") + " EventID NOT IN (SELECT TOP " + lowerPageBoundary.ToString() + " EventID FROM ProgrammingLog " + clause + " ORDER BY EventID) ORDER BY EventID";

            return db.DataAdapter(CommandType.Text, query, param, "ProgrammingLog");
        }

        /// <summary>
        /// Returns the PNC, ELC, and Model info for a specific TDS SpareCode
        /// </summary>
        /// <param name="SpareCode">TDS SpareCode</param>
        /// <returns>DataTable</returns>
        public DataTable GetPNCBySpareCodeTDS(string SpareCode)
        {
            // The inner query takes the distinct PNC, ELC and plant rows that use this spare code;
            // each is joined to BrandModel by concatenating PNC and ELC, so a model built at two
            // plants appears twice.
            string query = @"select t1.*, t2.plant from brandmodel t1 inner join (select distinct pnc,elc,plant from billofmaterial WHERE SpareCode = @SpareCode) t2  on t1.pnc_elc = (t2.pnc + t2.elc) order by t1.pnc_elc";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@SpareCode", SpareCode));

            return db.DataAdapter(CommandType.Text, query, param, "billofmaterial").Tables[0];
        }

        /// <summary>
        /// Returns the Plx and Model info for a specific pncelc
        /// </summary>
        /// <param name="pncelc">pncelc</param>
        /// <returns>DataTable</returns>
        public DataTable GetBrandModelByPNCELC(string pncelc)
        {
            // Same join as GetPNCBySpareCodeTDS, but filtered by the concatenated PNC+ELC instead
            // of a spare code.
            string query = @"select t1.*, t2.plant from brandmodel t1 inner join (select distinct pnc,elc,plant from billofmaterial WHERE PNC+ELC = @pncelc) t2  on t1.pnc_elc = (t2.pnc + t2.elc) order by t1.pnc_elc";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@pncelc", pncelc));

            return db.DataAdapter(CommandType.Text, query, param, "billofmaterial").Tables[0];
        }

        /// <summary>
        /// Get Board Definition
        /// </summary>
        /// <param name="PNC">Product Number</param>
        /// <param name="ELC">ELC</param>
        /// <param name="Prog">Progressive number</param>
        /// <param name="Firmware">Firmware</param>
        /// <param name="FirmwareRev">Firmware Revision</param>
        /// <returns>return the board definition asked as DataTable object</returns>
        public DataTable GetBoardDefinition(string PNC, string ELC, int Prog, string Firmware, string FirmwareRev)
        {
            // All five values must match exactly, so this targets one Prog and firmware revision,
            // unlike the max-Prog queries above.
            string query = "SELECT * FROM BillOfMaterial WHERE PNC = @PNC AND ELC = @ELC AND Prog = @Prog AND Firmware = @Firmware AND FirmwareRev = @FirmwareRev";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PNC", PNC));
            param.Add(new DBHelper.Parameters("@ELC", ELC));
            param.Add(new DBHelper.Parameters("@Prog", Prog));
            param.Add(new DBHelper.Parameters("@Firmware", Firmware));
            param.Add(new DBHelper.Parameters("@FirmwareRev", FirmwareRev));

            return db.DataAdapter(CommandType.Text, query, param, "BillOfMaterial").Tables[0];
        }

        /// <summary>
        /// Get Board Name From skc
        /// </summary>
        /// <param name="serviceKit"></param>
        /// <returns></returns>
        public string GetBoardNameFormSkc(string serviceKit)
        {
            // All rows for the kit are fetched, and only the first row's BoardName is used.
            string query = "SELECT BoardName FROM BillOfMaterial WHERE ServiceKit = @serviceKit";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@serviceKit", serviceKit));

            DataTable dt = db.DataAdapter(CommandType.Text, query, param, "BillOfMaterial").Tables[0];

            string value = string.Empty;
            // Missing or blank BoardName gives empty string.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["BoardName"].ToString()))
            {
                value = dt.Rows[0]["BoardName"].ToString();
            }
            return value;
        }

        /// <summary>
        /// Retrieves data on board names based (PNC ELC) on Enhanced Model Support (EMS)
        /// </summary>
        /// <param name="PNC">Product Number</param>
        /// <param name="ELC">ELC</param>
        /// <returns>Database table containing the database boards names</returns>
        public DataTable GetDistinctBoardsNames(string PNC, string ELC)
        {
            // Unlike the service-kit queries, this takes board names from every Prog of the pair,
            // not only the highest.
            string query = "SELECT DISTINCT BoardName FROM BillOfMaterial WHERE PNC = @PNC AND ELC = @ELC";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PNC", PNC));
            param.Add(new DBHelper.Parameters("@ELC", ELC));

            return db.DataAdapter(CommandType.Text, query, param, "BillOfMaterial").Tables[0];
        }

        /// <summary>
        /// Retrieves data on board model
        /// </summary>
        /// <param name="PNC">Product Number</param>
        /// <param name="ELC">ELC</param>
        /// <returns>Database table containing the brand model</returns>
        public DataTable GetBrandAndModel(string PNC, string ELC)
        {
            // BrandModel is keyed on the joined PNC and ELC string, so the two parts are
            // concatenated before matching.
            string combinedPNC_ELC = PNC + ELC;
            string query = "SELECT Model, BrandName FROM BrandModel WHERE PNC_ELC = @PNC_ELC";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@PNC_ELC", combinedPNC_ELC));

            return db.DataAdapter(CommandType.Text, query, param, "BrandModel").Tables[0];
        }

        #region Sql server utlity method

        /// <summary>
        /// Truncates FPrep data after downloading, successfully, any service data file
        /// </summary>
        public void TruncateTableData()
        {
            // Runs the stored procedure with no parameters and no result handling.
            db.ExecuteNonQuery(CommandType.StoredProcedure, "dbo.TruncateTableData");
        }

        /// <summary>
        /// Get Datat path
        /// </summary>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        public string GetDatabasePath(string DatabaseName)
        {
            // sys.master_files lists one row per database file, and its name column holds the
            // logical file name, so DatabaseName is matched against that logical name.
            string query = @"SELECT name, physical_name  FROM sys.master_files WHERE name = @DatabaseName";

            List<DBHelper.Parameters> param = new List<DBHelper.Parameters>();
            param.Add(new DBHelper.Parameters("@DatabaseName", DatabaseName));

            DataTable dt = db.DataAdapter(true, CommandType.Text, query, param, "sys.master_files").Tables[0];

            // Only the first matching file's physical path is returned; no match gives empty
            // string.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["physical_name"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets sql server property
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetSQLServerProperty()
        {
            // A single row with five SERVERPROPERTY values; Instance Name is NULL on a default
            // instance.
            string sqlcommand = "select\tserverproperty('Edition') as Edition," +
                "serverproperty('BuildClrVersion') as [.NET Version]," +
                "serverproperty('InstanceName') as [Instance Name]," +
                "serverproperty('ProductVersion') as [Product Version]," +
                "serverproperty('ProductLevel') as [Product Level]";

            // The null parameter list goes with a query that uses no parameters.
            DataTable dt = db.DataAdapter(false, CommandType.Text, sqlcommand, null, "serverproperty").Tables[0];

            return dt;
        }
        #endregion
    }
}
