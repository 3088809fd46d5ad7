/*
 * Wraps the DAAS library adapter to put appliance boards into boot mode, select a board, connect,
 * restart and select the null board, turning non-OK DAAS results into exceptions. ActivateBoard
 * picks a board-id list, then either selects boards directly or runs boot activation with
 * selection of the first id, falling back to plain selection of the remaining ids. The id that
 * succeeds is kept in BoardToSelectAfterProgramming, which the parameterless ReactivateBoard
 * reuses later. Settings supply every timing, protocol and byte-order parameter.
 */
using System;
using System.Linq;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Components {
	public class ApplianceProxy : IApplianceProxy {

		#region IApplianceProxy implementation

		public ApplianceProxy(IDaasLibAdapter daaslib, ISettings settings, ILogger logger, IPluginUploader pluginUploader) {
			DaasLib = daaslib;
			Settings = settings;
			Logger = logger;
			PluginUploader = pluginUploader;
		}

		/// <summary>
		/// Last board id that was activated, or null until one is; ActivateBoard clears it at the
		/// start of each attempt.
		/// </summary>
		public byte? BoardToSelectAfterProgramming{
			get;
			private set;
		}

		public BoardActivationResult ActivateBoard(byte[] idsToTry = null) {
			BoardToSelectAfterProgramming = null;
			byte[] boardIdsToTry = ChooseBoardIds (idsToTry);

			BoardActivationResult result = null;
			if (Settings.General_DisableBootActivation) {
				Logger.Log ("Skipping boot activation...");
				result = SelectBoard (boardIdsToTry);
			} else {
				// Boot activation is combined with selection of the first id only. With ids {36,
				// 37}, 36 goes through boot activation, and 37 is tried by plain selection only if
				// that returns BOOTACTIVATION_SELECTION_FAILED.
				BootActivationSelectBoard bootActivationResult = ActivateBoot (boardIdsToTry [0]);
				switch (bootActivationResult.Code) {
				case BootActivationBoardSelectionResult.BOOTACTIVATION_SELECTION_OK:
					result = new BoardActivationResult {CommunicationBufferSize=bootActivationResult.BufferSize};
					BoardToSelectAfterProgramming= boardIdsToTry [0];
					break;
				case BootActivationBoardSelectionResult.BOOTACTIVATION_SELECTION_FAILED:
					if (boardIdsToTry.Length > 1) {
						// SelectBoard throws if none of the remaining ids is selected.
						result = SelectBoard (boardIdsToTry.Skip (1).ToArray ());			
					} else {
						throw new BoardSelectionException (String.Format ("Failure ({0}) while activating boot and selecting board", bootActivationResult.Code));
					}
					break;
				default:
					// Any code reaching here is not OK, so this throws and result stays null.
					ThrowIfDaasLibraryFailed (bootActivationResult.Code, "Failure ({0}) while activating boot and selecting board");
					break;
				}
			}
			// Runs after a successful activation on either branch and may replace the id just
			// recorded.
			AdjustBoardToSelectAfterProgramming (idsToTry);
			return result;
		}

		public BoardActivationResult ReactivateBoard() {
			if (BoardToSelectAfterProgramming != null) {
				Logger.Log ("Reactivating last selected board having id {0}...", BoardToSelectAfterProgramming);
				// Passes a one-element list, so ChooseBoardIds uses exactly that id.
				// AdjustBoardToSelectAfterProgramming then leaves it unchanged because the list is
				// not null.
				return ActivateBoard (new byte[] {(byte)BoardToSelectAfterProgramming});
			}
			throw new ApplianceCommunicationException("Failure: it's not allowed to call ReactivateBoard before having activate any board");
		}

		public BoardActivationResult ReactivateBoard(byte[] boardIdsToTry) {
			Logger.Log ("Reactivating board... ");
			return ActivateBoard (boardIdsToTry);
		}

		/// <summary>
		/// Tries ids in order, stops at the first one DAAS selects and records it. Only the last
		/// attempt's code is checked afterwards, so this throws only when every id failed. For
		/// example, with ids {5, 6}, if 5 fails and 6 succeeds, it returns 6's buffer size.
		/// </summary>
		public BoardActivationResult SelectBoard(byte[] boardIdsToTry) {
			SelectBoardResult selectResult = new SelectBoardResult();

			for (int i = 0; i < boardIdsToTry.Length; i++) {
				byte currentBoardId = boardIdsToTry [i];
				Logger.Log ("Selecting board with id {0} through DAAS library", currentBoardId);
				selectResult = DaasLib.SelectBoard (currentBoardId, Settings.Mcu_HighByteFirst);
				if (IsDaasFailure(selectResult.Code)) {
					Logger.Log ("Failure while selecting board with id {0}", currentBoardId);
				} else {
					BoardToSelectAfterProgramming = currentBoardId;
					break;
				}
			}
			ThrowIfDaasLibraryFailed (selectResult.Code, "Failure ({0}) while selecting board");
			return new BoardActivationResult{ CommunicationBufferSize = selectResult.BufferSize };
		}

		/// <summary>
		/// Boot activation without board selection; unlike ActivateBoard, it leaves
		/// BoardToSelectAfterProgramming untouched.
		/// </summary>
		public void ActivateBoot() {
			Logger.Log ("Activating boot on connected boards...");
			ThrowIfDaasLibraryFailed (
				DaasLib.BootActivation (
					Settings.BootActivation_RequestPeriod,
					Settings.BootActivation_NoAnswerAttempts,
					Settings.BootActivation_Timeout,
					Settings.BootActivation_SuppressBusEcho,
					Settings.BootActivation_ForceBootCode,
					Settings.BootActivation_AnswerTimeout,
					Settings.BootActivation_ForceBootAttempts,
					Settings.BootActivation_Protocol),
				"Failure ({0}) while activating boot"
			);
		}

		public void ChooseSector(ushort sector) {
			DaasLib.SelectSectorAddress (sector, Settings.Mcu_HighByteFirst);
		}

		public string TestConnectionAndGetStringId() {
			MachineConnectionResult result = DaasLib.MachineConnection ();
			ThrowIfDaasLibraryFailed (result.Result, "Failure ({0}) while trying to connect.");
			return result.IdString;
		}

		/// <summary>
		/// The uploader is reset before the boards restart, and the host is set back to the startup
		/// baud rate afterwards, so later commands start at that speed.
		/// </summary>
		public void Restart() {
			PluginUploader.Reset ();
			ThrowIfDaasLibraryFailed(DaasLib.Restart(), "Failure ({0}) while trying to restart attached boards.");
			ThrowIfDaasLibraryFailed(DaasLib.ChangeComSpeed(Settings.General_StartupBaudRate), "Failure ({0}) while trying to restore baud rate to "+ Settings.General_StartupBaudRate +".");
		}

		public void SelectNullBoard() {
			PluginUploader.Reset ();
			SelectBoardResult selectResult = DaasLib.SelectBoard(Settings.General_NullBoardId, Settings.Mcu_HighByteFirst);
			String stringNullBoard = Settings.General_NullBoardId.ToString("X2");
			ThrowIfDaasLibraryFailed(selectResult.Code, "Failure ({0}) while trying to select null board with id 0x" + stringNullBoard + ".");
		}

		/// <summary>
		/// Executes connection procedure through DAAS library.
		/// </summary>
		/// <param name="firmwareIdIndex">Used for supporting multiple firmware in ED5/ED6.</param>
		public string Connect(byte firmwareIdIndex = 0){
			MachineConnectionResult result = null;
			// Index 0 uses the plain connection call; any other index asks DAAS for that firmware
			// id.
			if (firmwareIdIndex == 0) {
				result = DaasLib.MachineConnection ();
			} else {
				result = DaasLib.MachineConnectionIdx (firmwareIdIndex);
			}
			if (result.Result == ConnectionTestResult.CONNECTION_OK) {
				// An empty id string is rejected only for index 0; for other indexes it is
				// returned as is.
				if (string.IsNullOrEmpty(result.IdString) && firmwareIdIndex == 0) {
					throw new MITException("An empty IdString was returned when asking for FIRMWARE ID 0; this denotes a problem in communication or the fact that firmware does not implement the DAAS messages CONFIGURE_1 and CONFIGURE_2.");	
				} else {
					return result.IdString;
				}
			} else {
				throw new MITException("Failed DAAS connection with SW_ID {0} (ERROR CODE: {1})", firmwareIdIndex, result.Result);
			}
		}

		#endregion

		#region Private members

		private IDaasLibAdapter DaasLib {
			get; set;
		}

		private ILogger Logger {
			get; set;
		}

		private ISettings Settings {
			get; set;
		}
		private IPluginUploader PluginUploader {
			get; set;
		}

		private void AdjustBoardToSelectAfterProgramming(byte[] idsToTry) {
			// Applies only when the caller gave no ids and a first-activation list is configured.
			// Activation used that list, but the id remembered for reactivation becomes the first
			// default board id.
			if (idsToTry == null && Settings.General_BoardIdForFirstActivation != null) {
				// return to default id
				BoardToSelectAfterProgramming = Settings.General_DefaultBoardId [0];
			}
		}

		/// <summary>
		/// Priority is the caller's ids, then General_DefaultBoardId when no first-activation list
		/// is set, otherwise General_BoardIdForFirstActivation. An empty list throws here, so
		/// callers can index element 0.
		/// </summary>
		private byte[] ChooseBoardIds(byte[] idsToTry) {
			byte[] boardIdsToTry = null;
			if (idsToTry != null) {
				Logger.Log ("Custom board id are provided for boot activation...");
				boardIdsToTry = idsToTry;
			}
			else if (Settings.General_BoardIdForFirstActivation == null) {
				Logger.Log ("Default board id are going to be used for boot activation...");
				boardIdsToTry = Settings.General_DefaultBoardId;
			}
			else {
				Logger.Log ("Board id for first activation are going to be used for boot activation...");
				boardIdsToTry = Settings.General_BoardIdForFirstActivation;
			}
			if (boardIdsToTry.Length == 0) {
				throw new ApplianceCommunicationException ("Failure: the list of board id is empty!");
			}
			return boardIdsToTry;
		}

		private BootActivationSelectBoard ActivateBoot(byte boardToTry) {
			Logger.Log ("Activating boot on connected boards...");
			return DaasLib.BootActivationAndSelectBoard (
				Settings.BootActivation_RequestPeriod,
				Settings.BootActivation_NoAnswerAttempts,
				Settings.BootActivation_Timeout,
				Settings.BootActivation_SuppressBusEcho,
				Settings.BootActivation_ForceBootCode,
				Settings.BootActivation_AnswerTimeout,
				Settings.BootActivation_ForceBootAttempts,
				boardToTry,
				Settings.Mcu_HighByteFirst,
				Settings.BootActivation_Protocol);
		}

		private static bool IsDaasFailure(GeneralResult res) {
			return res != GeneralResult.DAAS_OK;
		}

		/// <summary>
		/// These overloads differ only in the result enum and the member that counts as success.
		/// Each throws ApplianceCommunicationException with the code placed into the message's {0}.
		/// </summary>
		private void ThrowIfDaasLibraryFailed(GeneralResult result, string failureMessageFormat) {
			if(IsDaasFailure(result)) {
				Throw(result, failureMessageFormat);
			}
		}

		private void ThrowIfDaasLibraryFailed(BootActivationResult result, string failureMessageFormat) {
			if(result != BootActivationResult.CONNECTION_OK) {
				Throw(result, failureMessageFormat);
			}
		}

		private void ThrowIfDaasLibraryFailed(ConnectionTestResult result, string failureMessageFormat) {
			if(result != ConnectionTestResult.CONNECTION_OK) {
				Throw(result, failureMessageFormat);
			}
		}

		private void ThrowIfDaasLibraryFailed(BootActivationBoardSelectionResult result, string failureMessageFormat) {
			if(result != BootActivationBoardSelectionResult.BOOTACTIVATION_SELECTION_OK) {
				Throw(result, failureMessageFormat);
			}
		}

		private static void Throw(object result, string failureMessageFormat) {
			throw new ApplianceCommunicationException (
				string.Format (failureMessageFormat, result)
			);
		}
		#endregion
	}
}
