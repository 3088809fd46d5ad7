/*
 * Writes sector contents into the MCU as burst streams sent through DAAS. Execute uploads the
 * burst plugin, switches the host baud rate and passes the sectors to the first-erase-last-write
 * preparer. For each sector it then selects it, splits its s-record into contiguous areas, builds
 * streams, starts burst mode and sends them. ComputePacketAndPaddingSize runs the same setup on
 * the first sector, sends one tuning burst and sizes packets from its measured byte time. Both end
 * by restoring the baud rate saved in initial_baud_rate.
 */
using System;
using System.Collections;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Components.Commands {
	[Command]
	internal class BurstProgram : IBurstProgram {


		#region IBurstProgram implementation
		readonly IDaasLibAdapter daas_lib;
		readonly ILogger logger;
		readonly IProcedureProgressNotifier notifier;
		readonly IBurstPreparer preparer;
		readonly ISelectSector select_sector;
		readonly ISRecordSplitter splitter;
		readonly IPluginUploader uploader;
		readonly IFirstEraseLastWriteMemoryPreparer _felw;
		/// <summary>
		/// Host baud rate saved before ChangeSpeed switched it. UInt32.MaxValue means nothing is
		/// saved, so RestoreSpeed does nothing.
		/// </summary>
		uint initial_baud_rate;
		private IDependOnSelectSector DependOnSelectSector { get; set; }
		public BurstProgram (IDaasLibAdapter daasLib, IBurstPreparer preparer, IPluginUploader uploader, IFirstEraseLastWriteMemoryPreparer felw, ILogger logger, ISRecordSplitter splitter, ISelectSector selectSector, IDependOnSelectSector dependOnSelectSector, IProcedureProgressNotifier notifier) {
			DependOnSelectSector = dependOnSelectSector;
			daas_lib = daasLib;
			this.uploader = uploader;
			_felw = felw;
			this.preparer = preparer;
			this.logger = logger;
			this.splitter = splitter;
			this.initial_baud_rate = UInt32.MaxValue;
			this.select_sector = selectSector;
			this.notifier = notifier;
		}

		public void Execute (SectorContents[] contentsBySector, ISettings settings){
			uint baud_divisor = PrepareMcu (settings);

			// The whole sector list goes to the preparer here. FetchContents later passes each
			// sector's areas to it again, together with the sector index.
			contentsBySector = _felw.PrepareForProgramming (contentsBySector);

			foreach (SectorContents elem in contentsBySector) {
			
				var currentSector = elem;
				select_sector.Execute(Convert.ToUInt16(currentSector.info.index), GetSelectSectorPluginProvider(settings));

				FetchContents (currentSector.contents, currentSector.info.index);

				IList streams_to_send = new ArrayList ();

				// All of a sector's streams are collected before StartBurstProgramming, so they
				// are built before the MCU enters burst mode.
				for (int i = 0; i < preparer.StreamCount; i++) {
					streams_to_send.Add (preparer.Stream (i));
				}

				StartBurstProgramming (settings.BurstProgramming_EnableVerify, baud_divisor);

				for (int i = 0; i < streams_to_send.Count; i++) {
					SendStream ((byte[])streams_to_send [i]);
				}


				// Clears the burst preparer so the next sector starts with no fetched data.
				preparer.Reset ();
			}
			logger.Log ("WARNING: Restoring baud rate to default...");
			RestoreSpeed ();
		}

		public uint ComputePacketAndPaddingSize (SectorContents[] contentsBySector, ISettings settings) {
			logger.Log ("Computing the size of the packet together with its padding...");
			// Only the first sector is measured; an empty array raises IndexOutOfRangeException
			// here.
			var sectorToTest = contentsBySector [0];
			var baud_divisor = PrepareMcu (settings);
			FetchContents (sectorToTest.contents, sectorToTest.info.index);
			select_sector.Execute(Convert.ToUInt16(sectorToTest.info.index), GetSelectSectorPluginProvider(settings));
			StartBurstProgramming (settings.BurstProgramming_EnableVerify, baud_divisor);
			// The tuning burst replaces the real streams, and its maximum byte time is what scales
			// the packet size.
			var tuning_burst_send_result = SendStream (preparer.TuningBurst);
			var byte_time_count = tuning_burst_send_result.StreamProgrammingMaxByteTime;
			var candidate_value = ComputeCandidatePacketAndPaddingSize (byte_time_count, settings);
			logger.Log ("Retrieved byte_time_count and candidate_value are, respectively, {0} and {1}.", byte_time_count, candidate_value);

			logger.Log ("Clearing contents of the burst preparer...");
			preparer.Reset ();

			RestoreSpeed ();

			// The result is never larger than the MCU communication buffer size.
			return Convert.ToUInt32 (Math.Min (settings.Mcu_CommunicationBufferSize, candidate_value));
		}
		public IDependOnSelectSector GetSelectSectorPluginProvider(ISettings settings) {
			return DependOnSelectSector;
		}

		#endregion

		#region Private members.

		private IPluginDescriptor GetBurstProgramPluginExecutable(ISettings settings) {
			return settings.Plugin_BurstProgramming;
		}
			
		/// <summary>
		/// Starts from bytes per row and scales up only when the measured byte time exceeds the
		/// tuning packet length, then adds margin and envelope. With 64 bytes per row and 96 byte
		/// times over a 64-byte tuning packet, floor(64 × 1.5) = 96; a margin of 4 and an envelope
		/// of 6 give 106. A multiplier of 1 or less keeps 64.
		/// </summary>
		private uint ComputeCandidatePacketAndPaddingSize (uint byteTimesCount, ISettings settings) {
			var candidate_value = settings.Mcu_MemoryBytesPerRow;
			double candidate_value_multiplier = (double)byteTimesCount / (double)preparer.TuningPacketContentsLength;
			if (candidate_value_multiplier > 1) {
				candidate_value = Convert.ToUInt32 (Math.Floor (candidate_value * candidate_value_multiplier));
			}
			candidate_value += settings.BurstProgramming_ByteTimeMargin;
			candidate_value += preparer.EnvelopeSize;
			return candidate_value;
		}
			
		private SendStreamResult SendStream (byte[] burst) {
			logger.Log ("Sending stream through DAAS...");
			SendStreamResult result = daas_lib.SendStream (burst, Convert.ToUInt32 (burst.Length));
			// Besides the transport code, an ErrorCode other than PROCESS_NOTHING also throws,
			// carrying the whole result. Progress counts the stream length minus the envelope
			// size.
			ThrowIfDaasLibraryFails (result.Result, "Failure: the procedure for sending a burst programming stream has returned the code {0}.");
			// If result is different from success, throw, something has gone wrong.
			if (result.ErrorCode != ProcessResult.PROCESS_NOTHING) {
				throw new BurstProgramException (String.Format ("Failure: SendStream failed with error code {0}", result.ErrorCode)) {
					Result = result
				};
			}
			// Something has gone well. Communication went well and the appliance has confirmed it received the correct data!
			notifier.NotifyAmount ((uint)(burst.Length - preparer.EnvelopeSize));
			return result;
		}

		private void ChangeSpeed(uint programming_baud_rate) {
			// The previous rate is saved only when it actually changes. If the host is already at
			// the target rate, the sentinel is stored so RestoreSpeed does nothing.
			if(daas_lib.CurrentBaudRate != programming_baud_rate){
				logger.Log ("Changing host serial port baud rate through the DAAS library to {0}", programming_baud_rate);
				initial_baud_rate = daas_lib.CurrentBaudRate;
				ThrowIfDaasLibraryFails (daas_lib.ChangeComSpeed (programming_baud_rate), "Failure: the procedure for changing baud rate on the serial port has returned the code {0}.");
			}		
			else {
				initial_baud_rate = UInt32.MaxValue;
			}
		}

		private void RestoreSpeed(){
			// Restores only when a rate was saved and differs from the current one, then clears it
			// so a second call does nothing.
			if (daas_lib.CurrentBaudRate != initial_baud_rate && initial_baud_rate != UInt32.MaxValue){
				logger.Log ("Restoring host serial port baud rate through the DAAS library to {0}", initial_baud_rate);
				ThrowIfDaasLibraryFails (daas_lib.ChangeComSpeed (initial_baud_rate), "Failure: the procedure for restoring default baud rate on the serial port has returned the code {0}.");
				initial_baud_rate = UInt32.MaxValue;
			}
		}
			
		/// <summary>
		/// Returns 0 when the burst rate equals the current host rate, which means the MCU rate is
		/// not changed. Otherwise it uses integer division: a baud parameter of 4608000 at 230400
		/// gives 20. A zero parameter throws.
		/// </summary>
		private uint ComputeBaudDivisor(ISettings settings) {
			logger.Log ("Computing baud divisor...");
			uint baud_divisor = 0;
			if (settings.BurstProgramming_BaudRate != daas_lib.CurrentBaudRate) {
				if (settings.Mcu_BaudParameter == 0) {
					throw new BurstProgramException ("Failure: baud_param is missing or equal to 0. Burst programming baud rate is different from current baud rate; in order to change the baud rate, the baud_param has to be provided.");
				}
				baud_divisor = settings.Mcu_BaudParameter / settings.BurstProgramming_BaudRate;
			}
			return baud_divisor;
		}
			
		/// <summary>
		/// The divisor is computed before ChangeSpeed because ComputeBaudDivisor compares against
		/// the host rate still in use.
		/// </summary>
		private uint PrepareMcu (ISettings settings) {
			uint baud_divisor = ComputeBaudDivisor (settings);
			UploadPlugin (settings);
			ChangeSpeed (settings.BurstProgramming_BaudRate);
			return baud_divisor;
		}


		private void ThrowIfDaasLibraryFails (GeneralResult result, string failure_message_format) {
			if (result != GeneralResult.DAAS_OK) {
				throw new BurstProgramException (
					string.Format (failure_message_format, result.ToString ())
				);
			}
		}

		private void UploadPlugin(ISettings settings) {
			logger.Log ("Uploading burst program plugin...");
			uploader.Upload (GetBurstProgramPluginExecutable (settings));
		}

		/// <summary>
		/// The change-baud flag is set only for a nonzero divisor. The divisor travels as 16 bits,
		/// and Convert.ToUInt16 throws OverflowException above 65535.
		/// </summary>
		private void StartBurstProgramming(bool enable_verify, uint baud_divisor){
			logger.Log ("Activating burst programmming...");
			ThrowIfDaasLibraryFails (
				daas_lib.StartBurstProg (
					Convert.ToByte (true),
					Convert.ToByte (enable_verify),
					Convert.ToByte (baud_divisor != 0),
					Convert.ToUInt16 (baud_divisor),
					Convert.ToByte (true)
				),
				"Failure: the procedure for activating the burst programming procedure has returned the code {0}."
			);
		}

		/// <summary>
		/// Feeds areas to the preparer in order: every area but the last goes through Fetch, and
		/// the last through FetchEndOfBurst. An empty split fetches nothing.
		/// </summary>
		private void FetchContents (Sytavio.RENBETIX.SRec.ISRecord contents_to_program, uint sectorIndex) {
			logger.Log ("Splitting s-record contents into memory regions composed of contiguous location...");
			var splitted = splitter.Split (contents_to_program);
			logger.Log ("S-record contents have been split into {0} areas...", splitted.Length);
			if (splitted.Length > 0) {
				// remove erased areas
				splitted = _felw.PrepareForProgramming (splitted, sectorIndex);

				for (int i = 0; i < splitted.Length - 1; i++) {
					logger.Log ("Fetching burst data starting at address 0x{0:X4} with length {1}...", splitted [i].StartAddress, splitted [i].Contents.Length);
					preparer.Fetch (splitted [i].StartAddress, splitted [i].Contents);
				}
				var last = splitted [splitted.Length - 1];
				logger.Log ("Fetching last burst data starting at address 0x{0:X4}  with length {1}...", last.StartAddress, last.Contents.Length);
				preparer.FetchEndOfBurst (last.StartAddress, last.Contents);
			}

		}

		#endregion

	}
}
