using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sytavio.Sidekick.Diagnostics.Utilities;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Informations about the bus unit
    /// </summary>
    public class BusUnitService
    {
        /// <summary>
        /// This method manages operations necessary to retrieve informations about UUT and store those informations in a bus unit list
        /// All the stored informations will be retrieve during Board ANC Report report step.
        /// </summary>
        /// <returns>The bus unit list</returns>
        public List<BusUnit> GetBusUnits(IDictionary<IHostInterface.BoardId, BoardAncItem> ancRetrievalReport)
        {
            IHostInterface.MacsAddressInterpreter mai = new IHostInterface.MacsAddressInterpreter();
            cDatabase db = new cDatabase();
            List<BusUnit> busUnits = new List<BusUnit>();

            if (ancRetrievalReport != null)
            {
                // Each board is handled on its own. A SideKickException is shown to the user and
                // the board is skipped; any other exception stops the whole loop.
                foreach (KeyValuePair<IHostInterface.BoardId, BoardAncItem> box in ancRetrievalReport)
                {
                    BusUnit Result = null;
                    try
                    {
                        IHostInterface.BoardId key = box.Key;
                        byte unitAddress = mai.Encode(IHostInterface.Boards.Info[key].Address);
                        string unitType = IHostInterface.Boards.Info[key].Descr;

                        // firmware ANC
                        ConfigInfo FwcI = Parse(box.Value.Firmware);

                        // Cfg ANC
                        ConfigInfo CfgcI = Parse(box.Value.Configuration);

                        /* HwID is not available for the ADD-ON boards. */
                        string hwID = box.Value.HWID != null ? box.Value.HWID : string.Empty;

                        //get board name using hwID
                        /* The query returns the board information matching the 2 first chars searched in hwID. */
                        string boardName = db.GetBoardNameFromHwID(hwID.Length > 1 ? hwID.Substring(0, 2) : string.Empty);

                        // Falls back to the firmware ANC, or the firmware name when one is given,
                        // if the HWID gives no board name.
                        if (string.IsNullOrEmpty(boardName))
                        {
                            //Get Board using firmware anc
                            boardName = db.GetBoardNameFromFwAnc(FwcI.Anc, box.Value.FirmwareName);
                        }

                        //get platform for this board
                        string platform = db.GetPlatform(boardName);

                        //get configured anc code for this board
                        ConfigInfo ccfgI = db.GetConfiguredANCFromDetectedANCs(FwcI.Anc, FwcI.Rev, CfgcI.Anc, CfgcI.Rev);

                        Result = new BusUnit()
                        {
                            UnitAddressByte = unitAddress,
                            UnitAddress = string.Format("0x{0:X2}", unitAddress),
                            ID = key,
                            UnitType = unitType,
                            FwANC = FwcI.Anc,
                            FwREV = FwcI.Rev,
                            cfgANC = CfgcI.Anc,
                            cfgREV = CfgcI.Rev,
                            BoardName = boardName,
                            ConfiguredANC = ccfgI.Anc,
                            ConfiguredREV = ccfgI.Rev,
                            Platform = platform,
                            HwId = hwID
                        };
                    }
                    catch (cDiagnostic.SideKickException sEx)
                    {
                        MessageBox.Show(sEx.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        string msg = Program.Diagnostic.GetErrorMessage(Resources.frmUpdate_msgLocalDBError, ex);
                        throw new cDiagnostic.SideKickException(msg);
                    }
                    finally
                    {
                        // A board is added only when the unit was built fully; the finally block
                        // also runs when the second catch rethrows.
                        if (Result != null)
                        {
                            busUnits.Add(Result);
                        }
                    }
                }

                // The test station entry is always added last, after the board units, whenever a
                // report is supplied; a null report returns an empty list.
                busUnits.Add(GetCurrentTestStation(mai.Encode(IHostInterface.Boards.Info[IHostInterface.BoardId.TS1].Address)));
            }

            return busUnits;
        }

        /// <summary>
        /// Inizializes bus unit ID and descriptor. To be used during UI update.
        /// </summary>
        /// <param name="ts1address">bus address</param>
        /// <returns>Bus unit object</returns>
        private BusUnit GetCurrentTestStation(byte ts1address)
        {
            return new BusUnit()
            {
                ID = IHostInterface.BoardId.TS1,
                UnitType = IHostInterface.Boards.Info[IHostInterface.BoardId.TS1].Descr,
                UnitAddressByte = ts1address,
                UnitAddress = string.Format("0x{0:X2}", ts1address)
            };
        }

        /// <summary>
        /// Parses an string value to extract ANC and revision codes
        /// </summary>
        /// <param name="code">Configuration code as string</param>
        /// <returns>Object holding Configuration ANC and Revision information</returns>
        private ConfigInfo Parse(string code)
        {
            // The first 9 word characters are the ANC and the next 2 or 3 are the revision. For
            // example, "123456789AB" gives ANC "123456789" and revision "_AB". Longer input is
            // matched only in part.
            Regex regex = new Regex(@"(\w{9})(\w{2,3})", RegexOptions.CultureInvariant);
            ConfigInfo cInfo = new ConfigInfo() { Anc = string.Empty, Rev = string.Empty };

            if (!string.IsNullOrEmpty(code))
            {
                Match match = regex.Match(code);
                if (match.Success)
                {
                    cInfo.Anc = match.Groups[1].Value.Trim();
                    cInfo.Rev = match.Groups[2].Value.Trim();
                    // Two-character revisions get a leading underscore so they reach the same
                    // three-character length as longer ones.
                    if (cInfo.Rev.Length == 2) cInfo.Rev = "_" + cInfo.Rev;
                }
                else
                {
                    // Non-empty text that does not match is an error; null or empty input gives
                    // empty ANC and revision.
                    throw new cDiagnostic.SideKickException(string.Format(Resources.InvalidANC, code));
                }

            }

            return cInfo;
        }

        /// <summary>
        /// Utilitis class. Exposing Configuration ANC and Revision information
        /// </summary>
        public class ConfigInfo
        {
            public string Anc { get; set; }
            public string Rev { get; set; }
        }
    }
}
