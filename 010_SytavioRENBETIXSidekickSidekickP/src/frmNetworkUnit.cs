/*
 * Runs the form that moves an appliance's identity onto a spare network unit. The user enters the
 * original and spare MAC addresses plus PNC, ELC and serial number, and the form checks them
 * against the ApplicationSettings validators. Associate sends these to the FUMS service and stores
 * the returned root password in a list of recent associations kept in settings. The two serialize
 * buttons then need a matching entry in that list before writing PNC, ELC and SN. The Wifi button
 * does the writing through an external command-line tool, and the Cable button writes symbol
 * addresses over the COM port with DaasAPI. Every operation runs synchronously on the UI thread,
 * so the form repaints its message box and result panel by hand while it works.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

using Newtonsoft.Json;

using Sytavio.Bridge;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Configuration_Forms;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Symbol.Interop;

using RENDANOR.FUMS.Api;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;
#endregion

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	public partial class frmNetworkUnit : Form, IConfiguration
	{
		#region Constants
		/// <summary>
		/// Cap on the recent-associations list that cmbMacSpare_LastAssociateListUpdate saves as
		/// JSON in ApplicationSettings.NetworkUnit_LastAssociateList.
		/// </summary>
		private const int MAX_ASSOCIATIONS_TO_STORE = 10;
		#endregion

		#region OperationArgs Class
		/// <summary>
		/// Holds a snapshot of the field values for one operation. The button handlers fill it from
		/// the controls, and rootPassword is set only by the serialize paths, from SerializeCheck.
		/// </summary>
		private class OperationArgs
		{
			public Operation operation;
			public string macOriginal;
			public string macSpare;
			public string pnc;
			public string elc;
			public string sn;
			public string rootPassword;
		}
		#endregion

		#region Enumerations
		/// <summary>
		/// The Validate* values make ValidateControls check one field. Associate, SerializeWifi and
		/// SerializeCable make it check every field that operation needs.
		/// </summary>
		private enum Operation
		{
			ValidateMacOriginal,
			ValidateMacSpare,
			ValidatePnc,
			ValidateElc,
			ValidateSn,
			Associate,
			SerializeWifi,
			SerializeCable
		}
		#endregion

		#region Variables
		// Database
		private cDatabase db;

		// Others
		private short comPort;

        // FUMS
		private FumsManagementService fums;
		
		// SerializeWifi
		private Process serializeProcess;
		#endregion

		#region Constructor
		/// <summary>
		/// comPort is kept for the cable path, where DaasAPI opens, uses and resets that port. The
		/// FUMS client is created once and used for association and for lookups in both directions.
		/// </summary>
		public frmNetworkUnit(short comPort)
		{
			InitializeComponent();
            InitializeDb();

            this.comPort = comPort;

            fums = new FumsManagementService();
		}
        #endregion

        /// <summary>
        /// Overridable hook that creates the database object. Because the constructor calls it, an
        /// override runs before a derived class's own constructor body, so it cannot rely on fields
        /// that constructor sets.
        /// </summary>
        protected virtual void InitializeDb()
        {
            db = new cDatabase();
        }

        #region Operations related to communication with external client plugin

        /// <summary>
        /// Shows the form without blocking the caller.
        /// </summary>
        public void Visualize()
        {
            this.Show();
        }

		#endregion

		#region Form Event Handling
		/// <summary>
		/// Replaces the designer's text with localized resources and clears the red error labels.
		/// It then restores the last-used field values from settings.
		/// </summary>
		private void frmNetworkUnit_Load(object sender, EventArgs e)
		{
			// Initialize strings
			lblTitle.Text = Resources.frmNetworkUnit_lblTitle;
			lblInfo.Text = Resources.frmNetworkUnit_lblInfo;
			btn_GetApplianceFromMac.Image = Resources.testConnect25x25;
			toolTipConnection.SetToolTip(btn_GetApplianceFromMac, Resources.frmNetworkUnit_btn_GetApplianceFromMac);
			btn_GetMacFromAppliance.Image = Resources.testConnect25x25;
			toolTipConnection.SetToolTip(btn_GetMacFromAppliance, Resources.frmNetworkUnit_btn_GetMacFromAppliance);
			lblMacOriginal.Text = Resources.frmNetworkUnit_lblMacOriginal;
			lblMacOriginalErr.Text = string.Empty;
			lblMacSpare.Text = Resources.frmNetworkUnit_lblMacSpare;
			lblMacSpareErr.Text = string.Empty;
			lblPnc.Text = Resources.frmNetworkUnit_lblPnc;
			lblPNCErr.Text = string.Empty;
			lblElc.Text = Resources.frmNetworkUnit_lblElc;
			lblELCErr.Text = string.Empty;
			lblSn.Text = Resources.frmNetworkUnit_lblSn;
			lblSNErr.Text = string.Empty;
			txtMessages.Text = string.Empty;
			btnAssociate.Text = Resources.frmNetworkUnit_btnAssociate;
			btnAssociate.Enabled = true;
			btnSerializeWifi.Text = Resources.frmNetworkUnit_btnSerializeWifi;
            btnSerializeWifi.Enabled = true;
            btnSerializeCable.Text = Resources.frmNetworkUnit_btnSerializeCable;
            btnSerializeCable.Enabled = true;

			// Initialize controls with saved values
            cmbMacSpare_LastAssociateListLoad();
			// cmbMacSpare_LastAssociateListLoad must run before cmbMacSpare.Text is restored,
			// because it ends by blanking the combo's text.
			txtMacOriginal.Text = ApplicationSettings.NetworkUnit_LastMacOriginal;
			cmbMacSpare.Text = ApplicationSettings.NetworkUnit_LastMacSpare;
			txtPNC.Text = ApplicationSettings.NetworkUnit_LastPnc;
			txtELC.Text = ApplicationSettings.NetworkUnit_LastElc;
			txtSN.Text = ApplicationSettings.NetworkUnit_LastSn;

			// Initialize status display
			resultPanel.BackColor = Color.FromArgb(104, 104, 104);
			resultPanel.ForeColor = Color.White;
			// The result panel stays hidden until ClearResult shows it at the start of an
			// operation.
			resultPanel.Visible = false;
			resultLabel.Image = null;
			resultLabel.Text = string.Empty;
			resultLabel.Visible = false;
		}

		/// <summary>
		/// Disables every input and button while a synchronous operation runs, then turns them back
		/// on. Cursor.Current shows the wait cursor for that time.
		/// </summary>
		private void EnableControls(bool enabled)
		{
			Cursor.Current = enabled ? Cursors.Default : Cursors.WaitCursor;
			txtMacOriginal.Enabled = enabled;
			cmbMacSpare.Enabled = enabled;
			txtPNC.Enabled = enabled;
			txtELC.Enabled = enabled;
			txtSN.Enabled = enabled;
			btnAssociate.Enabled = enabled;
            btnSerializeWifi.Enabled = enabled;
            btnSerializeCable.Enabled = enabled;
            btn_GetApplianceFromMac.Enabled = enabled;
            btn_GetMacFromAppliance.Enabled = enabled;
		}

		/// <summary>
		/// Checks each field that the operation involves, writes a message into that field's error
		/// label and returns false if any check fails. It does not stop at the first failure, so
		/// Associate with a bad PNC and a bad SN fills both labels. Associate checks all five
		/// fields, the serialize operations skip the original MAC, and each Validate* value checks
		/// only its own field. Each label is cleared first, so an earlier error disappears once the
		/// field passes.
		/// </summary>
		private bool ValidateControls(Operation operation)
		{
			bool success = true;

			if (operation == Operation.ValidateMacOriginal || operation == Operation.Associate)
			{
				lblMacOriginalErr.Text = string.Empty;
				if (string.IsNullOrEmpty(txtMacOriginal.Text) || !ApplicationSettings.Utility_ValidateMacAddress(txtMacOriginal.Text))
				{
					lblMacOriginalErr.Text = Resources.frmNetworkUnit_msgInvalidMacAddress;
					success = false;
				}
			}

			if (operation == Operation.ValidateMacSpare || operation == Operation.Associate || operation == Operation.SerializeWifi || operation == Operation.SerializeCable)
			{
				lblMacSpareErr.Text = string.Empty;
				if (string.IsNullOrEmpty(cmbMacSpare.Text) || !ApplicationSettings.Utility_ValidateMacAddress(cmbMacSpare.Text))
				{
					lblMacSpareErr.Text = Resources.frmNetworkUnit_msgInvalidMacAddress;
					success = false;
				}
				else if (operation == Operation.Associate && txtMacOriginal.Text == cmbMacSpare.Text)
				{
					// For Associate only, the spare MAC must also differ from the original MAC.
					// The comparison is an exact string match.
					lblMacSpareErr.Text = Resources.frmNetworkUnit_msgSameMacAddress;
					success = false;
				}
			}

			if (operation == Operation.ValidatePnc || operation == Operation.Associate || operation == Operation.SerializeWifi || operation == Operation.SerializeCable)
			{
				lblPNCErr.Text = string.Empty;
				if (string.IsNullOrEmpty(txtPNC.Text) || !ApplicationSettings.Utility_ValidatePNC(txtPNC.Text))
				{
					lblPNCErr.Text = Resources.frmNetworkUnit_msgInvalidPnc;
					success = false;
				}
			}

            if (operation == Operation.ValidateElc || operation == Operation.Associate || operation == Operation.SerializeWifi || operation == Operation.SerializeCable)
			{
				lblELCErr.Text = string.Empty;
				if (string.IsNullOrEmpty(txtELC.Text) || !ApplicationSettings.Utility_ValidateELC(txtELC.Text))
				{
					lblELCErr.Text = Resources.frmNetworkUnit_msgInvalidElc;
					success = false;
				}
			}

            if (operation == Operation.ValidateSn || operation == Operation.Associate || operation == Operation.SerializeWifi || operation == Operation.SerializeCable)
			{
				lblSNErr.Text = string.Empty;
				if (string.IsNullOrEmpty(txtSN.Text) || !ApplicationSettings.Utility_ValidateSN(txtSN.Text))
				{
					lblSNErr.Text = Resources.frmNetworkUnit_msgInvalidSn;
					success = false;
				}
			}

			return success;
		}

        /// <summary>
        /// Empties the spare MAC, PNC, ELC and SN fields after a successful association. The
        /// original MAC is left alone, and the combo's item list is not touched.
        /// </summary>
        private void ClearControls(Operation operation)
        {
            // MAC spare combo (do not clear last associate list)
			cmbMacSpare.Text = string.Empty;

            // PNC textbox
            txtPNC.Text = string.Empty;

            // ELC textbox
            txtELC.Text = string.Empty;

            // SN textbox
            txtSN.Text = string.Empty;
        }

		/// <summary>
		/// Returns the root password stored for the spare MAC, or an empty string. An entry counts
		/// only if PNC, ELC and SN all match the current fields exactly, so editing any of them
		/// after Associate makes both serialize buttons refuse with the "associate first" message.
		/// </summary>
		private string SerializeCheck()
		{
			string rootPassword = string.Empty;

			// Check whether associate has been done, so that it can be serialized.
			// Gotten information about association to be retrieved by looking into
			// associate list.
			List<NetworkUnitInfo> lastAssociateList = JsonConvert.DeserializeObject<List<NetworkUnitInfo>>(ApplicationSettings.NetworkUnit_LastAssociateList);
			if (lastAssociateList == null)
			{
				lastAssociateList = new List<NetworkUnitInfo>();
			}

			// Find takes the first entry with this MAC. cmbMacSpare_LastAssociateListUpdate keeps
			// one entry per MAC, so there is at most one.
			NetworkUnitInfo item = lastAssociateList.Find(x => x.mac == cmbMacSpare.Text);
			if (item != null && txtPNC.Text == item.pnc && txtELC.Text == item.elc && txtSN.Text == item.sn)
			{
				rootPassword = item.root;
			}

			return rootPassword;
		}

        /// <summary>
        /// Picks the service kit code for a PNC and ELC, narrowed by firmware ID when one is given.
        /// No rows gives null, one row is used directly, and several rows open a selection dialog.
        /// Cancelling that dialog also gives null.
        /// </summary>
        private string RetrieveServiceKitCodeToUse(string pnc, string elc, string firmwareID)
        {
            var distinctSrvKits = string.IsNullOrEmpty(firmwareID)
                                      ? db.GetDistinctServiceKit(pnc, elc)
                                      : db.GetDistinctServiceKit(pnc, elc, firmwareID);

            DataRowView drView = null;
            // Service kit codes come back from the "Servicekit" column of the chosen row.
            if (distinctSrvKits.Rows.Count > 0)
            {
                if (distinctSrvKits.Rows.Count > 1)
                {
                    frmSelectionData dataSelectionForm = new frmSelectionData(Resources.frmBoardSelection_Title);
                    dataSelectionForm.dTable = distinctSrvKits;
                    dataSelectionForm.Owner = this;
                    if (dataSelectionForm.ShowDialog() == DialogResult.OK)
                    {
                        drView = dataSelectionForm.SelectedView;
                        dataSelectionForm.Dispose();
                    }
                }
                else if (distinctSrvKits.Rows.Count == 1)
                {
                    drView = distinctSrvKits.DefaultView[0];
                }
            }

            if (drView != null)
            {
                return drView["Servicekit"].ToString();
            }
            return null;
        }

        /// <summary>
        /// Builds the symbol table for firmwareID from the local database and returns it as ASCII
        /// bytes. It returns null if no service kit is chosen, no bridge row matches the firmware,
        /// or any exception occurs. Exceptions are written to the message box rather than thrown,
        /// so SerializeGetAddresses falls back to symbol files on disk whenever this returns null.
        /// </summary>
        private byte[] GetSymbolsBufferFromDataBase(string firmwareID, string pnc, string elc)
        {
            BridgeDataSet bridgeDataSet = null;
            byte[] symbolsBuffer = null;

            try
            {
                string serviceKitCode;
                // A null service kit code skips everything and leaves the buffer null.
                if ((serviceKitCode = RetrieveServiceKitCodeToUse(pnc, elc, firmwareID)) != null)
                {
                    var skcDrawingCode = string.Empty;
                    var boardName = string.Empty;

                    // Gather the "drawing code" part of the SKC, if it applies
                    SKCHelper.ServiceKitParser skcParser = new SKCHelper.ServiceKitParser();
                    var skc = skcParser.ParseFromString(serviceKitCode);

                    // A 973-type code only supplies the drawing code. It then takes the else
                    // branch below, because only the 982 type has its own branch. Any other or
                    // unparsed code leaves skcDrawingCode empty for that branch.
                    if (skc != null && skc.GetType() == typeof(SKCHelper.ServiceKit973Code))
                    {
                        var skc973 = (skc as SKCHelper.ServiceKit973Code);
                        skcDrawingCode = skc973.ToString();
                    }

                    // For a 982-type code the board name must exist and must not be in the
                    // unsupported list. The bridge data is then looked up by the code's Anc rather
                    // than by the drawing code.
                    if (skc != null && skc.GetType() == typeof(SKCHelper.ServiceKit982Code))
                    {
                        var skc982 = (skc as SKCHelper.ServiceKit982Code);
                        skcDrawingCode = skc982.ToString();

                        boardName = this.db.GetBoardNameFormSkc(skcDrawingCode);

                        if (string.IsNullOrEmpty(boardName))
                        {
                            throw new ApplicationException(Resources.frmMain_MainEmptyDataSet);
                        }

                        if (ApplicationSettings.Programming_NotSupportedBoard.Contains(boardName))
                        {
                            throw new ApplicationException(string.Format(Resources.frmConfiguration_msgBoardNotSupported, boardName));
                        }

                        bridgeDataSet = this.db.GetBridgeDataSetFromDrawingCode(skc982.Anc);
                    }
                    else
                    {
                        // Unlike the 982 branch, this one does not reject an empty board name
                        // before the unsupported-board check.
                        boardName = this.db.GetBoardNameFormSkc(skcDrawingCode);

                        if (ApplicationSettings.Programming_NotSupportedBoard.Contains(boardName))
                        {
                            throw new ApplicationException(string.Format(Resources.frmConfiguration_msgBoardNotSupported, boardName));
                        }

                        bridgeDataSet = this.db.GetBridgeDataSetFromSkc(skcDrawingCode);
                    }

                    // An empty bridge table is reported through the catch block below, which
                    // writes the message and returns null.
                    if (bridgeDataSet == null || bridgeDataSet.BridgeDataTable.Rows.Count <= 0)
                    {
                        throw new ApplicationException(Resources.frmConfiguration_MainEmptyDataSet);
                    }

                    // Only the first row whose FirmwareCode equals firmwareID is used. If no row
                    // matches, the buffer stays null even though the service kit was found.
                    foreach (BridgeDataSet.BridgeDataTableRow row in bridgeDataSet.BridgeDataTable)
                    {
                        if (row.FirmwareCode == firmwareID)
                        {
                            // ExtraInfo holds the symbol text. It is decrypted first when the
                            // local database is marked as encrypted.
                            if (ApplicationSettings.LocalDatabaseEncrypted)
                            {
                                var crypto = new Sytavio.ClientDbUpdater.Encryption.SymmCrypto(Sytavio.ClientDbUpdater.Encryption.SymmCrypto.SymmProvEnum.Scramble);
                                symbolsBuffer = Encoding.ASCII.GetBytes(crypto.DecryptString(row.ExtraInfo));
                            }
                            else
                            {
                                symbolsBuffer = Encoding.ASCII.GetBytes(row.ExtraInfo);
                            }

                            break;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // A SqlException whose message is the resource key "frmMain_ServiceKitNotFound" is
                // shown as the localized empty-dataset text. Any other message is shown as it is.
                txtMessages_Update(ex.Message == "frmMain_ServiceKitNotFound" ? Resources.frmMain_MainEmptyDataSet : ex.Message);
            }
            catch (Exception ex)
            {
                txtMessages_Update(ex.Message);
            }
            finally
            {
                if (bridgeDataSet != null)
                    bridgeDataSet.Dispose();

                bridgeDataSet = null;
            }

            return symbolsBuffer;
        }

		/// <summary>
		/// Builds a path under the SymbolFiles folder of the current directory. For example,
		/// firmware ID "ABC" with ".xym" gives &lt;current dir&gt;\SymbolFiles\ABC.xym, so the
		/// result depends on the process's current directory at call time.
		/// </summary>
		private string GetSymbolsFile(string firmwareID, string extension)
        {
			string symbolsFile = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "SymbolFiles\\" + firmwareID + extension));
			return symbolsFile;
        }

		/// <summary>
		/// Finds the memory addresses where PNC, ELC and SN are stored for this firmware. The three
		/// ref outputs start as SYM_INVALID_ADDRESS and are set only when the lookups run. It
		/// returns true only if the symbols loaded and every lookup succeeded.
		/// </summary>
		private bool SerializeGetAddresses(string firmwareID, string PNC, string ELC, ref int pncAddress, ref int elcAddress, ref int snAddress)
		{
			pncAddress = SymbolAPI.SYM_INVALID_ADDRESS;
			elcAddress = SymbolAPI.SYM_INVALID_ADDRESS;
			snAddress = SymbolAPI.SYM_INVALID_ADDRESS;

			// The same "TR" prefix selects SerializeDryer in btnSerializeCable_Click, so the dryer
			// writer always receives addresses from the connectivity_machine_id branch.
			bool isLoaderV2 = firmwareID.StartsWith("TR");     // MC2 based is used by the dryers

			bool success = false;

			SymbolResult symbolResult = SymbolResult.Failure;
			byte[] symbolsBuffer;
			string symbolsFile;

			int baseAddress = SymbolAPI.SYM_INVALID_ADDRESS;
			string type = string.Empty;
			int propertiesFlags = SymbolAPI.SYM_INVALID_FLAGS;
			int[] stuff = new int[20];

			// Symbols are discarded before loading and again before returning, so no table from an
			// earlier call stays loaded.
			SymbolAPI.DiscardAllSymbolFiles();
				
			// The database buffer comes first. Only when it is null does the code try the .xym
			// file, then the .sym file after discarding the failed load.
			if ((symbolsBuffer = GetSymbolsBufferFromDataBase(firmwareID, PNC, ELC)) != null)
			{
				symbolResult = SymbolAPI.LoadSymbolBuffer(ref symbolsBuffer, Convert.ToInt32(false));
			}
            else
            {
                symbolsFile = GetSymbolsFile(firmwareID, ".xym");
                symbolResult = SymbolAPI.LoadSymbolFile(symbolsFile, 0);
                if (symbolResult == SymbolResult.Failure)
                {
                    symbolsFile = GetSymbolsFile(firmwareID, ".sym");
                    SymbolAPI.DiscardAllSymbolFiles();
                    symbolResult = SymbolAPI.LoadSymbolFile(symbolsFile, 0);
                }
            }

			// Only a failed load stops at once. Every other result goes on to the symbol
			// lookups, which then decide success.
			switch (symbolResult)
			{
				case SymbolResult.Failure:
					break;

				default:
					success = true;

					if (!isLoaderV2)
					{
						// In case we don't have a loader v2
						if (SymbolAPI.GetSymbolInfoEx("pnc", ref pncAddress, ref baseAddress, ref type, ref propertiesFlags, stuff) == SymbolResult.Failure)
						{
							success = false;
						}

						if (SymbolAPI.GetSymbolInfoEx("elc", ref elcAddress, ref baseAddress, ref type, ref propertiesFlags, stuff) == SymbolResult.Failure)
						{
							success = false;
						}

						if (SymbolAPI.GetSymbolInfoEx("serialnumber", ref snAddress, ref baseAddress, ref type, ref propertiesFlags, stuff) == SymbolResult.Failure)
						{
							success = false;
						}
					}
					else
					{
						// In case we have a loader v2
						if (SymbolAPI.GetSymbolInfoEx("connectivity_machine_id", ref pncAddress, ref baseAddress, ref type, ref propertiesFlags, stuff) == SymbolResult.Failure)
						{
							success = false;
						}
						// Only one symbol is looked up here. ELC and SN sit at fixed offsets after
						// it, matching the 4-byte PNC and 1-byte ELC that SerializeDryer writes.
						// For example, base 0x1000 puts ELC at 0x1004 and SN at 0x1005.
						elcAddress = pncAddress + 4;
						snAddress = pncAddress + 5;
					}
					break;
			}

			SymbolAPI.DiscardAllSymbolFiles();

			return success;
		}

		/// <summary>
		/// Writes PNC, ELC and SN to the connected dryer in that order and stops at the first
		/// failed write. It logs each write as OK or ERROR. The caller must already have opened the
		/// COM port and set the sector selection mode.
		/// </summary>
		private bool SerializeDryer(string firmwareID, string PNC, string ELC, string SN)
		{
			// Symbol addresses for this board.
			int pncAddress = -32768;
			int elcAddress = -32768;
			int snAddress = -32768;

			// Get address of symbols from symbol file
			if (!SerializeGetAddresses(firmwareID, PNC, ELC, ref pncAddress, ref elcAddress, ref snAddress))
			{
				txtMessages_Update("Error loading symbol file.");
				return false;
			}

			// PNC
			uint address = (uint)pncAddress;
			// uint.Parse throws on text that is not a decimal number within uint range, and
			// nothing in this method catches that exception.
			uint data = uint.Parse(PNC);
			// The bytes are sent most significant first. On a little-endian machine, 123456789
			// (0x075BCD15) becomes 07 5B CD 15.
			byte[] dataBuffer = Enumerable.Reverse(BitConverter.GetBytes(data)).ToArray();

			if (DaasAPI.SendWrite(comPort, address, (ushort)4, dataBuffer, 0) != GeneralResult.DAAS_OK)
			{
				txtMessages_Update("Writing PNC: " + data + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing PNC: " + data + " (OK)");

			// ELC
			address = (uint)elcAddress;
			// The dryer stores ELC as a single byte, so for example "12" is sent as 0x0C.
			// byte.Parse throws for values above 255.
			byte data1 = byte.Parse(ELC);
			dataBuffer = new byte[1] { data1 };

			if (DaasAPI.SendWrite(comPort, address, (ushort)1, dataBuffer) != GeneralResult.DAAS_OK)
			{
				txtMessages_Update("Writing ELC: " + data1 + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing ELC: " + data1 + " (OK)");
			
			// SN
			address = (uint)snAddress;
			uint data2 = uint.Parse(SN);
			dataBuffer = Enumerable.Reverse(BitConverter.GetBytes(data2)).ToArray();

			if (DaasAPI.SendWrite(comPort, address, (ushort)4, dataBuffer) != GeneralResult.DAAS_OK)
			{
				txtMessages_Update("Writing SN: " + data2 + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing SN: " + data2 + " (OK)");

			return true;
		}

		/// <summary>
		/// Does the same as SerializeDryer, except that ELC is written as a 4-byte big-endian
		/// value. The addresses come from the "pnc", "elc" and "serialnumber" symbols.
		/// </summary>
		private bool SerializeWashingMachine(string firmwareID, string PNC, string ELC, string SN)
		{
			// Symbol addresses for this board.
			int pncAddress = -32768;
			int elcAddress = -32768;
			int snAddress = -32768;

			// Get address of symbols from symbol file
			if (!SerializeGetAddresses(firmwareID, PNC, ELC, ref pncAddress, ref elcAddress, ref snAddress))
			{
				txtMessages_Update("Error loading symbol file.");
				return false;
			}

			// PNC
			uint address = (uint)pncAddress;
			uint data = uint.Parse(PNC);
			byte[] dataBuffer = Enumerable.Reverse(BitConverter.GetBytes(data)).ToArray();

			if (DaasAPI.SendWrite(comPort, address, (ushort)4, dataBuffer) != GeneralResult.DAAS_OK)
			{
                txtMessages_Update("Writing PNC: " + data + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing PNC: " + data + " (OK)");

			// ELC
			address = (uint)elcAddress;
			// ELC "12" becomes the four bytes 00 00 00 0C here, unlike the single byte the dryer
			// path writes.
			uint data1 = uint.Parse(ELC);
			dataBuffer = Enumerable.Reverse(BitConverter.GetBytes(data1)).ToArray();

			if (DaasAPI.SendWrite(comPort, address, (ushort)4, dataBuffer) != GeneralResult.DAAS_OK)
			{
                txtMessages_Update("Writing ELC: " + data1 + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing ELC: " + data1 + " (OK)");
			
			// SN
			address = (uint)snAddress;
			uint data2 = uint.Parse(SN);
			dataBuffer = Enumerable.Reverse(BitConverter.GetBytes(data2)).ToArray();

			if (DaasAPI.SendWrite(comPort, address, (ushort)4, dataBuffer) != GeneralResult.DAAS_OK)
			{
                txtMessages_Update("Writing SN: " + data2 + " (ERROR)");
				return false;
			}
			txtMessages_Update("Writing SN: " + data2 + " (OK)");

			return true;
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Validates all five fields, then calls FUMS to associate the spare MAC with the original
		/// MAC and the appliance identity. The call is synchronous, so the form is disabled until
		/// it returns.
		/// </summary>
		private void btnAssociate_Click(object sender, EventArgs e)
		{
			if (ValidateControls(Operation.Associate))
			{
				EnableControls(false);
				txtMessages_Clear(Resources.frmNetworkUnit_AssociatingAppliance);
				ClearResult();

				OperationArgs args = new OperationArgs();
				args.operation = Operation.Associate;
				args.macOriginal = txtMacOriginal.Text;
				args.macSpare = cmbMacSpare.Text;
				args.pnc = txtPNC.Text;
				args.elc = txtELC.Text;
                args.sn = txtSN.Text;
                
                // AssociateNetworkUnit takes the spare MAC first and the original MAC second.
                AssociateNetworkUnitResult afumsResult = fums.AssociateNetworkUnit(args.macSpare, args.macOriginal, args.pnc, args.elc, args.sn);
                if (afumsResult.Success)
                {
                    // The list update must come before ClearControls, because it looks up the
                    // existing entry by the current cmbMacSpare.Text. Saving the returned root
                    // password here is what later lets SerializeCheck allow serialization.
                    cmbMacSpare_LastAssociateListUpdate(new NetworkUnitInfo()
                    {
                        mac = args.macSpare,
                        pnc = args.pnc,
                        elc = args.elc,
                        sn = args.sn,
                        root = afumsResult.RootPassword
                    });  
                    cmbMacSpare_LastAssociateListLoad(); 
                    // The list is reloaded before the fields are cleared, so the new association
                    // appears in the combo at once.
                    ClearControls(Operation.Associate);
                }
                else
                {
                    txtMessages_Update(string.Join(Environment.NewLine, afumsResult.DetectedProblems));
                }

				txtMessages_Update(afumsResult.Success ? Resources.Global_Success : Resources.Global_Failed);
				PrintResult(afumsResult.Success);
				EnableControls(true);
			}
		}

		/// <summary>
		/// Quotes one value for a Windows command line, so the tool receives it as a single
		/// argument. An empty value becomes "", and text without space, tab or quote is returned
		/// unchanged.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return "\"\"";
			}

			// Values with no space, tab or double quote pass through as they are, including any
			// backslashes.
			if (value.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
			{
				return value;
			}

			// Backslashes are counted and held back, because their meaning depends on whether a
			// quote follows.
			StringBuilder quoted = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char ch in value)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}

				// Before a quote, each held backslash is doubled and one more escapes the quote,
				// so a"b becomes "a\"b". Before any other character the backslashes are copied
				// unchanged.
				quoted.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
				backslashes = 0;
				quoted.Append(ch);
			}
			// Trailing backslashes are doubled so the closing quote is not escaped. For example,
			// C:\x y\ becomes "C:\x y\\".
			quoted.Append('\\', backslashes * 2);
			quoted.Append('"');
			return quoted.ToString();
		}

		/// <summary>
		/// Serializes over Wifi by running the PellaTix command-line tool with the spare MAC, PNC,
		/// ELC, SN and stored root password as quoted arguments. It runs only when SerializeCheck
		/// finds a matching association.
		/// </summary>
		private void btnSerializeWifi_Click(object sender, EventArgs e)
		{
			if (ValidateControls(Operation.SerializeWifi))
			{
				EnableControls(false);
				txtMessages_Clear(Resources.frmNetworkUnit_SerializingAppliance);
				ClearResult();

                bool success = false;

				OperationArgs args = new OperationArgs();
				args.operation = Operation.SerializeWifi;
				args.macOriginal = txtMacOriginal.Text;
				args.macSpare = cmbMacSpare.Text;
				args.pnc = txtPNC.Text;
				args.elc = txtELC.Text;
				args.sn = txtSN.Text;
				// An empty password means no matching association, and the else branch below asks
				// the user to associate first.
				args.rootPassword = SerializeCheck();

				if (!string.IsNullOrEmpty(args.rootPassword))
				{
                    // The field points at the running process so frmNetworkUnit_FormClosing can
                    // refuse to close until it exits. It is reset to null right after the using
                    // block.
                    using (serializeProcess = new Process())
                    {
                        string processFileName = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"PellaTix.CLI\PellaTix.CLI.exe"));
                        string processArguments = @"-ecfgfile=tstCfg.SidekickPC.ecfg -hwanc=A03418401B -com=0 -macaddress=" + QuoteArgument(args.macSpare) + " -pnc=" + QuoteArgument(args.pnc) + " -elc=" + QuoteArgument(args.elc) + " -sn=" + QuoteArgument(args.sn) + " -niurootpsw=" + QuoteArgument(args.rootPassword);
                        
                        serializeProcess.StartInfo.FileName = processFileName;
                        serializeProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(processFileName);
                        serializeProcess.StartInfo.Arguments = processArguments;
                        serializeProcess.StartInfo.UseShellExecute = false;
                        serializeProcess.StartInfo.CreateNoWindow = true;
                        serializeProcess.StartInfo.RedirectStandardOutput = true;
                        serializeProcess.StartInfo.RedirectStandardError = true;
                        serializeProcess.OutputDataReceived += txtMessages_UpdateHandler;
                        serializeProcess.ErrorDataReceived += txtMessages_UpdateHandler;
                        try
                        {
                            serializeProcess.Start();
                            serializeProcess.BeginOutputReadLine();
                            serializeProcess.BeginErrorReadLine();
                            // This loop keeps the UI responsive while the tool runs. Output lines
                            // arrive on other threads through txtMessages_UpdateHandler, which
                            // marshals them back to this thread.
                            while (!serializeProcess.HasExited)
                            {
                                Application.DoEvents();
                            }
                            // Only exit code 1 counts as success here. Any other exit code, or an
                            // exception while starting the tool, leaves success false.
                            success = serializeProcess.ExitCode == 1;
                        }
                        catch
                        {
                            txtMessages_Update(Resources.PellaTixError);
                        }
                    }
                    serializeProcess = null;

                    txtMessages_Update(success ? Resources.Global_Success : Resources.Global_Failed);
				}
				else
				{
					txtMessages_Update(Resources.frmNetworkUnit_AssociatingApplianceMsg);
				}

				PrintResult(success);
				EnableControls(true);
			}
		}

		/// <summary>
		/// Serializes over the cable by opening the COM port with DaasAPI and reading the firmware
		/// ID from the connected machine. It then writes PNC, ELC and SN with the dryer or
		/// washing-machine writer. Like the Wifi path, it first requires a matching association
		/// from SerializeCheck.
		/// </summary>
		private void btnSerializeCable_Click(object sender, EventArgs e)
		{
			if (ValidateControls(Operation.SerializeCable))
			{
				EnableControls(false);
				txtMessages_Clear(Resources.frmNetworkUnit_SerializingAppliance);
				ClearResult();

                bool success = false;
                
				OperationArgs args = new OperationArgs();
				args.operation = Operation.SerializeCable;
				args.macOriginal = txtMacOriginal.Text;
				args.macSpare = cmbMacSpare.Text;
				args.pnc = txtPNC.Text;
				args.elc = txtELC.Text;
				args.sn = txtSN.Text;
				args.rootPassword = SerializeCheck();

				if (!string.IsNullOrEmpty(args.rootPassword))
				{
					// The port is reset below only if this setup succeeded. When setup fails,
					// nothing else is tried and success stays false.
					if (DaasAPI.SetupCom(comPort, 9600, 3000) == GeneralResult.DAAS_OK)
					{
						string firmwareID;

						// The returned status is not checked. The firmware ID filled in here picks
						// the writer and names the symbol data to load.
						DaasAPI.MachineConnection(comPort, out firmwareID);

						// A "TR" prefix marks a dryer, the same test SerializeGetAddresses uses to
						// choose the single-symbol address layout.
						bool isDryer = firmwareID.StartsWith("TR");

                        // The writes run only after the sector selection mode is set, and they go
                        // to memory in that mode.
                        if (DaasAPI.SetSectorSelectionMode(comPort, SectorSelectionMode.TYPE_NIUX, (ushort)0x14 / 1) == GeneralResult.DAAS_OK)
                        {
                            if (isDryer)
                            {
                                success = SerializeDryer(firmwareID, args.pnc, args.elc, args.sn);
                            }
                            else
                            {
                                success = SerializeWashingMachine(firmwareID, args.pnc, args.elc, args.sn);
                            }
                        }
                        else
                        {
                            txtMessages_Update("Error while setting the sector selection mode.");
                        }

						// The port is reset whether serialization succeeded or not.
						if (DaasAPI.ResetCom(comPort) != GeneralResult.DAAS_OK)
						{
							txtMessages_Update("Error while closing the COM port.");
						}
					}
					else
					{
						txtMessages_Update("Error while opening the COM port.");
					}

					txtMessages_Update(success ? Resources.Global_Success : Resources.Global_Failed);
				}
				else
				{
					txtMessages_Update(Resources.frmNetworkUnit_AssociatingApplianceMsg);
				}

				PrintResult(success);
				EnableControls(true);
			}
		}
		#endregion

		#region MAC Original TextBox
		/// <summary>
		/// Runs when focus leaves the original MAC box. It only shows or clears the error label,
		/// because e.Cancel is never set and focus can still move on.
		/// </summary>
		private void txtMacOriginal_Validating(object sender, CancelEventArgs e)
		{
            lblMacOriginalErr.Text = string.Empty;
            ValidateControls(Operation.ValidateMacOriginal);
        }
		#endregion

        #region MAC Spare ComboBox
        private void cmbMacSpare_Validating(object sender, CancelEventArgs e)
		{
            lblMacSpareErr.Text = string.Empty;
            ValidateControls(Operation.ValidateMacSpare);
        }

		/// <summary>
		/// Picking a recent association fills the spare MAC, PNC, ELC and SN from that entry and
		/// revalidates the three identity fields. A SelectedIndex of -1, as when the text is typed
		/// or cleared, changes nothing.
		/// </summary>
		private void cmbMacSpare_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmb = (ComboBox)sender;
			if (cmb.SelectedIndex != -1)
			{
				NetworkUnitInfo item = (NetworkUnitInfo)cmb.SelectedItem;
                cmb.Text = item.mac;
				txtPNC.Text = item.pnc;
				txtELC.Text = item.elc;
				txtSN.Text = item.sn;

				ValidateControls(Operation.ValidatePnc);
				ValidateControls(Operation.ValidateElc);
				ValidateControls(Operation.ValidateSn);
			}
		}

		/// <summary>
		/// Rebuilds the combo items from the JSON list in settings, treating missing or null JSON
		/// as an empty list. It then blanks the combo text, so callers that want a value shown must
		/// set it afterwards.
		/// </summary>
		private void cmbMacSpare_LastAssociateListLoad()
		{
			// Retrieve last associate list
			List<NetworkUnitInfo> lastAssociateList = JsonConvert.DeserializeObject<List<NetworkUnitInfo>>(ApplicationSettings.NetworkUnit_LastAssociateList);
			if (lastAssociateList == null)
			{
				lastAssociateList = new List<NetworkUnitInfo>();
			}

			// Load combo box items so that last 10 associations are available for further processing
			cmbMacSpare.Items.Clear();
			foreach (NetworkUnitInfo item in lastAssociateList)
			{
				cmbMacSpare.Items.Add(item);
			}
			// Clearing the text here is why frmNetworkUnit_Load restores the saved spare MAC only
			// after calling this method.
			cmbMacSpare.Text = "";
		}

		/// <summary>
		/// Saves one association into the JSON list in settings. A MAC already in the list is
		/// replaced in place, and a new MAC goes to the front. The existing entry is found by the
		/// current cmbMacSpare.Text, not by item.mac, so callers must call this before the combo
		/// text changes.
		/// </summary>
		private void cmbMacSpare_LastAssociateListUpdate(NetworkUnitInfo item)
		{
			// Retrieve last associate list
			List<NetworkUnitInfo> lastAssociateList = JsonConvert.DeserializeObject<List<NetworkUnitInfo>>(ApplicationSettings.NetworkUnit_LastAssociateList);
			if (lastAssociateList == null)
			{
				lastAssociateList = new List<NetworkUnitInfo>();
			}

			// Make sure there are no more that MAX_ASSOCIATIONS_TO_STORE items in the list
			int index;
			if ((index = lastAssociateList.FindIndex(x => x.mac == cmbMacSpare.Text)) < 0)
			{
				// For a new MAC, a full list is first trimmed to MAX_ASSOCIATIONS_TO_STORE - 1
				// entries, so the insert brings it back to the cap. With 10 entries,
				// RemoveRange(9, 1) drops the last one, leaving 9, and the new item makes 10.
				if (lastAssociateList.Count >= MAX_ASSOCIATIONS_TO_STORE)
				{
					lastAssociateList.RemoveRange(MAX_ASSOCIATIONS_TO_STORE-1, lastAssociateList.Count - MAX_ASSOCIATIONS_TO_STORE + 1);
				}

				index = 0;
			}
			else
			{
				// An existing entry keeps its position. For example, a MAC at index 3 is removed
				// and the new item is inserted back at index 3, not moved to the front.
				lastAssociateList.RemoveAt(index);
			}

			// Update last associate list with item
			lastAssociateList.Insert(index, item);
			// The whole list is written back as JSON each time.
			ApplicationSettings.NetworkUnit_LastAssociateList = JsonConvert.SerializeObject(lastAssociateList);
		}
        #endregion

        #region PNC TextBox
        private void txtPNC_Validating(object sender, CancelEventArgs e)
		{
            lblPNCErr.Text = string.Empty;
            ValidateControls(Operation.ValidatePnc);
        }
        #endregion

        #region ELC TextBox
        /// <summary>
        /// This is hooked to Validated rather than Validating, so it runs after focus has already
        /// left the ELC box.
        /// </summary>
        private void txtELC_Validated(object sender, EventArgs e)
		{
            lblELCErr.Text = string.Empty;
            ValidateControls(Operation.ValidateElc);
        }
        #endregion

        #region SN TextBox
        private void txtSN_Validating(object sender, CancelEventArgs e)
		{
            lblSNErr.Text = string.Empty;
            ValidateControls(Operation.ValidateSn);
        }
        #endregion
        
        #region Messages TextBox
        /// <summary>
        /// Starts a new log for an operation, with the given text as its first line.
        /// </summary>
        private void txtMessages_Clear(string text)
        {
            txtMessages.Text = string.Empty;
            txtMessages_Update(text);
        }

        /// <summary>
        /// Appends one line, moves the caret to the end and scrolls to it. The operations run on
        /// the UI thread, so Update forces a repaint that would otherwise wait until the handler
        /// returns.
        /// </summary>
        private void txtMessages_Update(string text)
        {
            txtMessages.Text += text + Environment.NewLine;
            txtMessages.Select(txtMessages.Text.Length, 0);
            txtMessages.ScrollToCaret();
            
            // Redraw textbox, just in case
            txtMessages.Update();
        }

        /// <summary>
        /// Receives stdout and stderr lines from the serialize process. A null Data marks the end
        /// of a stream and is ignored. Lines from other threads are posted to the UI thread with
        /// BeginInvoke.
        /// </summary>
        private void txtMessages_UpdateHandler(object sendingProcess, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                if (txtMessages.InvokeRequired)
                {
                    txtMessages.BeginInvoke(new Action(() => { txtMessages_Update(e.Data); })); 
                }
                else
                {
                    txtMessages_Update(e.Data); 
                }
            }
        }
		#endregion

		#region Connect Buttons
		/// <summary>
		/// Asks FUMS for the PNC, ELC and SN registered to the original MAC and fills the fields
		/// with them. The only check beforehand is that the MAC box is not empty, so format errors
		/// are left to the service.
		/// </summary>
		private void btn_GetApplianceFromMac_Click(object sender, EventArgs e)
		{
			// Check if MAC address values are valid
			if (string.IsNullOrEmpty(txtMacOriginal.Text))
			{
				MessageBox.Show(Resources.frmNetworkUnit_msgInvalidMacAddress, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMacOriginal.Focus();
				return;
			}

			// Get product ID from MAC address
            GetApplianceFromMacResult afumsResult = fums.GetApplianceFromMac(txtMacOriginal.Text);

			// Filled values are revalidated so their error labels show problems straight away.
			if (afumsResult.Success)
			{
				txtPNC.Text = afumsResult.PNC;
				txtELC.Text = afumsResult.ELC;
				txtSN.Text = afumsResult.SN;

                ValidateControls(Operation.ValidatePnc);
                ValidateControls(Operation.ValidateElc);
                ValidateControls(Operation.ValidateSn);

                txtPNC.Focus();
			}
            else
            {
                MessageBox.Show(string.Join(Environment.NewLine, afumsResult.DetectedProblems), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

		/// <summary>
		/// Does the reverse lookup: it needs all three identity fields to be non-empty, asks FUMS
		/// for the MAC of that appliance and puts it in the original MAC box.
		/// </summary>
		private void btn_GetMacFromAppliance_Click(object sender, EventArgs e)
		{
			// Check if appliance values are valid
			if (string.IsNullOrEmpty(txtPNC.Text) || string.IsNullOrEmpty(txtELC.Text) || string.IsNullOrEmpty(txtSN.Text))
			{
				MessageBox.Show(Resources.frmNetworkUnit_msgInvalidPncElcSn, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPNC.Focus();
				return;
			}

			// Get MAC address from product ID
            GetMacFromApplianceResult afumsResult = fums.GetMacFromAppliance(txtPNC.Text, txtELC.Text, txtSN.Text);

			if (afumsResult.Success)
			{
				txtMacOriginal.Text = afumsResult.MacAddress;
                ValidateControls(Operation.ValidateMacOriginal);
                txtMacOriginal.Focus();
			}
            else
            {
                MessageBox.Show(string.Join(Environment.NewLine, afumsResult.DetectedProblems), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}
		#endregion

		#region Form Close Event Handling
		/// <summary>
		/// Keeps the form open while the Wifi serialize process is running. Otherwise it saves each
		/// field to settings only if it is empty or valid, so invalid text keeps the value saved
		/// earlier. During MDI shutdown it also tells the parent MainForm.
		/// </summary>
		private void frmNetworkUnit_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = false;

			// The field is non-null only inside btnSerializeWifi_Click's using block.
			if (serializeProcess != null && !serializeProcess.HasExited)
			{
				e.Cancel = true;
				return;
			}

			// An empty field is saved too, so clearing a box also clears its saved value.
			if (string.IsNullOrEmpty(txtMacOriginal.Text) || ApplicationSettings.Utility_ValidateMacAddress(txtMacOriginal.Text))
			{
				ApplicationSettings.NetworkUnit_LastMacOriginal = txtMacOriginal.Text;
			}

			if (string.IsNullOrEmpty(cmbMacSpare.Text) || ApplicationSettings.Utility_ValidateMacAddress(cmbMacSpare.Text))
			{
				ApplicationSettings.NetworkUnit_LastMacSpare = cmbMacSpare.Text;
			}

			if (string.IsNullOrEmpty(txtPNC.Text) || ApplicationSettings.Utility_ValidatePNC(txtPNC.Text))
			{
				ApplicationSettings.NetworkUnit_LastPnc = txtPNC.Text;
			}

			if (string.IsNullOrEmpty(txtELC.Text) || ApplicationSettings.Utility_ValidateELC(txtELC.Text))
			{
				ApplicationSettings.NetworkUnit_LastElc = txtELC.Text;
			}

			if (string.IsNullOrEmpty(this.txtSN.Text) || ApplicationSettings.Utility_ValidateSN(txtSN.Text))
			{
				ApplicationSettings.NetworkUnit_LastSn = txtSN.Text;
			}

			// Assumes the MDI parent is a MainForm when the close comes from the MDI parent
			// closing.
			if (e.CloseReason == CloseReason.MdiFormClosing)
			{
				((MainForm)this.MdiParent).HandleChildClosing(this, e);
			}
		}
		#endregion

        #region Process Result Management

        /// <summary>
        /// Shows the grey "Please Wait" state before an operation starts. The explicit Update
        /// paints it before the UI thread becomes busy.
        /// </summary>
        private void ClearResult()
        {
            resultPanel.BackColor = Color.FromArgb(104, 104, 104);
            resultPanel.ForeColor = Color.White;
            resultPanel.Visible = true;
            resultLabel.Image = global::SidekickPC.Localization.Resources.wait;
            resultLabel.Text = "Please Wait ...";
            resultLabel.Visible = true;
            resultPanel.Update();
        }

        /// <summary>
        /// Shows green with the success text or red with the failure text. Update repaints at once,
        /// as in ClearResult.
        /// </summary>
        private void PrintResult(bool success)
        {
            if (success)
            {
                resultPanel.BackColor = Color.FromArgb(103, 141, 108);
                resultPanel.ForeColor = Color.White;
                resultPanel.Visible = true;
                resultLabel.Text = Resources.Global_Success;
                resultLabel.Image = global::SidekickPC.Localization.Resources.smiley;
                resultLabel.Visible = true;
            }
            else
            {
                resultPanel.BackColor = Color.FromArgb(152, 32, 61);
                resultPanel.ForeColor = Color.White;
                resultPanel.Visible = true;
                resultLabel.Text = Resources.Global_Failed;
                resultLabel.Image = global::SidekickPC.Localization.Resources.sad;
                resultLabel.Visible = true;
            }
            resultPanel.Update();
        }

        #endregion

		#region Background Worker
		private void backgroundOperations_DoWork(object sender, DoWorkEventArgs e)
		{
		}

		private void backgroundOperations_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		private void backgroundOperations_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
        }
        #endregion
    }
}
