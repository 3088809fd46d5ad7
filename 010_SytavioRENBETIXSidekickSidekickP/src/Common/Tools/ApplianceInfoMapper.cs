using System;
using System.Collections.Generic;
using System.Data;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms;

namespace Sytavio.RENBETIX.Sidekick.Common.Tools
{
    /// <summary>
    /// Reads an appliance and its boards from the local database (BillOfMaterial, BrandModel and,
    /// for food-preparation boards, FPrep_Configuration_Info). Each board gives a detail for its
    /// software file (ReferenceTable "FIR100") and one for its data file ("BMP100").
    /// </summary>
    public class ApplianceInfoMapper
    {
        private readonly DBHelper db = new DBHelper();
        private readonly string pnc;
        private readonly string elc;

        public ApplianceInfoMapper(string PNC, string ELC)
        {
            pnc = PNC;
            elc = ELC;
        }

        private List<DBHelper.Parameters> CodeParameters()
        {
            return new List<DBHelper.Parameters> { new DBHelper.Parameters("@PNC", pnc), new DBHelper.Parameters("@ELC", elc) };
        }

        private static string Text(DataRow row, string column)
        {
            // A missing column gives an empty string instead of throwing, and a DBNull value also
            // becomes an empty string.
            return row.Table.Columns.Contains(column) ? row[column].ToString() : string.Empty;
        }

        /// <summary>
        /// The latest production of the appliance, or null when the database does not know it.
        /// </summary>
        public ApplianceInfo GetApplianceInfo()
        {
            // TOP 1 with Prog descending keeps only the highest Prog. The LEFT JOIN keeps the
            // appliance, with empty brand and model, when BrandModel has no row for the
            // concatenated PNC+ELC key.
            const string query = "SELECT TOP 1 b.PNC, b.ELC, b.Prog, b.Plant, b.Platform, m.BrandName, m.Model " +
                "FROM BillOfMaterial b LEFT JOIN BrandModel m ON m.PNC_ELC = b.PNC + b.ELC " +
                "WHERE b.PNC = @PNC AND b.ELC = @ELC ORDER BY b.Prog DESC";
            DataTable dt = db.DataAdapter(CommandType.Text, query, CodeParameters(), "BillOfMaterial").Tables[0];
            if (dt.Rows.Count == 0)
                return null;

            DataRow row = dt.Rows[0];
            // Only Prog bypasses Text, so that column must be present and non-null. GetBoards
            // filters on it.
            return new ApplianceInfo
            {
                PNC = Text(row, "PNC"),
                ELC = Text(row, "ELC"),
                Prog = Convert.ToInt32(row["Prog"]),
                Plant = Text(row, "Plant"),
                ProdDate = string.Empty,
                Brand = Text(row, "BrandName"),
                Model = Text(row, "Model"),
                Platform = Text(row, "Platform")
            };
        }

        /// <summary>
        /// The boards of the appliance's production: software is the firmware code and revision,
        /// data the base model parameter code and revision.
        /// </summary>
        public IEnumerable<ApplianceDetails> GetDetails(ApplianceInfo info)
        {
            // This is an iterator, so the query runs on enumeration, not on the call. Boards come
            // in BoardName order, each giving its software detail and then its data detail, so 3
            // boards give 6 details.
            foreach (DataRow row in GetBoards(info))
            {
                // The file ANC joins code and revision without a separator, while the Firmware
                // field keeps a space: "A1" and "02" give "A102" and "A1 02".
                yield return NewDetail(row, "FIR100", Text(row, "Firmware") + Text(row, "FirmwareRev"), string.Empty, string.Empty, string.Empty);
                yield return NewDetail(row, "BMP100", Text(row, "BmParCode") + Text(row, "BmParRev"), string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Food-preparation boards: the configuration of the firmware comes from
        /// FPrep_Configuration_Info (configuration ANC, hardware id and file name).
        /// </summary>
        public IEnumerable<ApplianceDetails> GetFoodPrepDetails(ApplianceInfo info)
        {
            const string query = "SELECT TOP 1 * FROM FPrep_Configuration_Info WHERE FileANC = @fwANC AND FileREV = @fwREV";
            foreach (DataRow row in GetBoards(info))
            {
                var param = new List<DBHelper.Parameters> { new DBHelper.Parameters("@fwANC", Text(row, "Firmware")), new DBHelper.Parameters("@fwREV", Text(row, "FirmwareRev")) };
                DataTable cfg = db.DataAdapter(CommandType.Text, query, param, "FPrep_Configuration_Info").Tables[0];
                // Without a configuration row the board yields only its software detail, with no
                // configuration, hardware id or file name, and no data detail.
                if (cfg.Rows.Count == 0)
                {
                    yield return NewDetail(row, "FIR100", Text(row, "Firmware") + Text(row, "FirmwareRev"), string.Empty, string.Empty, string.Empty);
                    continue;
                }
                DataRow c = cfg.Rows[0];
                string configurationAnc = Text(c, "ConfigurationANC") + Text(c, "ConfigurationREV");
                yield return NewDetail(row, "FIR100", Text(c, "FileANC") + Text(c, "FileREV"), configurationAnc, Text(c, "HWID"), Text(c, "OriginalFileName"));
                // The data file of a food-preparation board is its configuration ANC, not its
                // BmParCode.
                yield return NewDetail(row, "BMP100", configurationAnc, configurationAnc, Text(c, "HWID"), Text(c, "OriginalFileName"));
            }
        }

        private DataRowCollection GetBoards(ApplianceInfo info)
        {
            const string query = "SELECT * FROM BillOfMaterial WHERE PNC = @PNC AND ELC = @ELC AND Prog = @Prog ORDER BY BoardName";
            List<DBHelper.Parameters> param = CodeParameters();
            // Only the boards of info.Prog are read, so the details match the production that info
            // describes.
            param.Add(new DBHelper.Parameters("@Prog", info.Prog));
            return db.DataAdapter(CommandType.Text, query, param, "BillOfMaterial").Tables[0].Rows;
        }

        private static ApplianceDetails NewDetail(DataRow row, string referenceTable, string fileAnc, string configurationAnc, string hwId, string fileDescription)
        {
            return new ApplianceDetails
            {
                Platform = Text(row, "Platform"),
                BoardName = Text(row, "BoardName"),
                SpareCode = Text(row, "SpareCode"),
                ServiceKit = Text(row, "ServiceKit"),
                Firmware = Text(row, "Firmware") + " " + Text(row, "FirmwareRev"),
                PncParCode = Text(row, "PncParCode") + " " + Text(row, "PncParRev"),
                BmParCode = Text(row, "BmParCode") + " " + Text(row, "BmParRev"),
                ConfigurationANC = configurationAnc,
                FileANC = fileAnc,
                ReferenceTable = referenceTable,
                HwID = hwId,
                FileDescription = fileDescription,
                Product = Text(row, "Product")
            };
        }
    }
}
