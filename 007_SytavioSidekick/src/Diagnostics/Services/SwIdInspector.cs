/*
 * Reads firmware and EEPROM software IDs from boards by sending request messages through message
 * inspectors, with TS1's address as the source. Setup picks the boards, either a given list or
 * those a DetectionReport marks as Detected; Execute then visits them in order, calling
 * RetrieveSwId for each and gathering a SoftwareId per answering board into a fresh Result
 * dictionary. Cancel sets a flag that Execute checks before each board, so the board in progress
 * finishes first.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.Sidekick.Diagnostics.Services
{
	internal class SwIdInspector : ISwIdInspector
	{
		[Unity.Dependency]
		public IObjectFactory DiagnosticsFactory { get; set; }

		private bool CancelRequested { get; set; }

		private IEnumerable<BoardId> BoardsToExamine { get; set; }

		private bool ExitAfterFirstBoardFound { get; set; }

		public TimeSpan Duration
		{
			get { throw new NotSupportedException(); }
		}

		public void Execute(Action<byte> progressNotifier = null)
		{
			CancelRequested = false;

			Result = new Dictionary<BoardId, SoftwareId>();

			// With BoardsToExamine null, because Setup was not called or got null, every board key
			// in Boards.Info is tried. The exit check runs after each board, so with
			// ExitAfterFirstBoardFound set the loop stops at the first board that produced a
			// Result entry.
			foreach (var i in BoardsToExamine ?? Boards.Info.Select(kv => kv.Key))
			{
				if (CancelRequested) break;
				RetrieveSwId(i);
				if (ExitAfterFirstBoardFound && Result.Keys.Any()) break;
			}
		}

		public void Cancel()
		{
			CancelRequested = true;
		}

		public void Setup(IEnumerable<BoardId> boardsToExamine, bool exitAfterBoardFound = false)
		{
			BoardsToExamine = boardsToExamine;
			ExitAfterFirstBoardFound = exitAfterBoardFound;
		}

		public void Setup(DetectionReport report)
		{
			// The query is deferred, so report.Detection is read when Execute enumerates it, not
			// here.
			BoardsToExamine = report.Detection.Where(i => i.Value == BoardDetectionState.Detected).Select(i => i.Key);
			ExitAfterFirstBoardFound = false;
		}

		public IDictionary<BoardId, SoftwareId> Result { get; private set; }

		private void RetrieveSwId(BoardId boardId)
		{
			var swId = new SoftwareId();

			var translator = DiagnosticsFactory.GetInstance<IByteTranslator>();
			var addressInterpreter = DiagnosticsFactory.GetInstance<IMacsAddressInterpreter>();
			var inspectorEeprom = DiagnosticsFactory.GetInstance<IMessageInspector<SW_ID_1_reply>>();
			var inspectorFw = DiagnosticsFactory.GetInstance<IMessageInspector<SW_ID_2_reply>>();

			// Both request objects are reused below with only SW_ID_INDEX switched to EEPROM_OD,
			// so firmware and EEPROM reads go to the same board.
			var readEepromCommand = new SW_ID_1_request_with_id
			{
				Source = addressInterpreter.Encode(Boards.Info[BoardId.TS1].Address),
				Destination = addressInterpreter.Encode(Boards.Info[boardId].Address),
				SW_ID_INDEX = SW_ID_1_request_with_id.SW_ID_INDEX_Enum.FW_ID
			};
			var readFwCommand = new SW_ID_2_request_with_id
			{
				Source = addressInterpreter.Encode(Boards.Info[BoardId.TS1].Address),
				Destination = addressInterpreter.Encode(Boards.Info[boardId].Address),
				SW_ID_INDEX = SW_ID_2_request_with_id.SW_ID_INDEX_Enum.FW_ID
			};
			inspectorEeprom.Inspect(readEepromCommand, m =>
			{
				var id = translator.GetAsciiInterpretation(new byte[] { m.CHAR_1, m.CHAR_2, m.CHAR_3, m.CHAR_4 });
				swId.Fw = id;
			});
			// If Fw is still null after the first inspection, the board gets no Result entry and
			// no further requests are sent to it.
			if (swId.Fw != null)
			{
				inspectorFw.Inspect(readFwCommand, m =>
				{
					var id = translator.GetAsciiInterpretation(new byte[] { m.CHAR_5, m.CHAR_6, m.CHAR_7, m.CHAR_8 });
					// The second reply's four bytes are appended, so reply strings "AB12" and
					// "CD34" give a Fw of "AB12CD34"; the EEPROM ID below is built the same way.
					swId.Fw += id;
				});

				readEepromCommand.SW_ID_INDEX = SW_ID_1_request_with_id.SW_ID_INDEX_Enum.EEPROM_OD;
				readFwCommand.SW_ID_INDEX = SW_ID_2_request_with_id.SW_ID_INDEX_Enum.EEPROM_OD;
				inspectorEeprom.Inspect(readEepromCommand, m =>
				{
					var id = translator.GetAsciiInterpretation(new byte[] { m.CHAR_1, m.CHAR_2, m.CHAR_3, m.CHAR_4 });
					swId.Eeprom = id;
				});
				if (swId.Eeprom != null)
				{
					inspectorFw.Inspect(readFwCommand, m =>
					{
						var id = translator.GetAsciiInterpretation(new byte[] { m.CHAR_5, m.CHAR_6, m.CHAR_7, m.CHAR_8 });
						swId.Eeprom += id;
					});
				}
				// The entry is stored once Fw is set, even when Eeprom stayed null.
				Result[boardId] = swId;
			}
		}
	}
}
