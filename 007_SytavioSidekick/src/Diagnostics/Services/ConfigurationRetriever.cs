/*
 * Collects configuration replies from the detected food-preparation boards. Setup stores a
 * detection report, and Execute turns each detected board that needs configuration into one
 * request, hands the requests to the reply processor and times the run. For each request,
 * listeners are registered for the oven and hob reply types. A reply addressed to the request's
 * source is filed into a single report per board, which is created on the first reply with its
 * type chosen by reply family. When that board's report says it is complete, the reply processor
 * is told to finish, and the gathered reports become Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
	/// <summary>
	/// Implementation class responsible for retrieving configuration. 
	/// </summary>
	public class ConfigurationRetriever : IConfigurationRetriever, ILongOperation
	{
		#region Dependencies

		/// <summary>
		/// Dependency. Interpreter used to translate addresses from external representation to communication.
		/// </summary>
		[Dependency]
		public IMacsAddressInterpreter AddressInterpreter { get; set; }

		/// <summary>
		/// Dependency. Stopwatch used to measure the execution time for the execution.
		/// </summary>
		[Dependency]
		public IStopWatch StopWatch { get; set; }
		
		/// <summary>
		/// Dependency. Processor sending the requests and awaiting their replies.
		/// </summary>
		[Dependency]
		public IReplyProcessor<MacsMessage> ReplyProcessor { get; set; }

		/// <summary>
		/// Dependency. Notifier used to listen for incoming messages.
		/// </summary>
		[Dependency]
		public IMessageNotifier Notifier { get; set; }
		#endregion Dependencies
		
		/// <summary>
		/// The report containing the current detection status.
		/// </summary>
		DetectionReport Report { get; set; }

		/// <summary>
		/// Property holding the progress notification delegate.
		/// </summary>
		private Action<byte> ProgressNotifier { get; set; }

		/// <summary>
		/// List of all requests that are sent to the network.
		/// </summary>
		private List<MacsMessage> Requests { get; set; }


		/// <summary>
		/// Property holding the results from each execution. 
		/// </summary>
		/// <value>The last result.</value>
		public ConfigurationReport[] Result { get; private set; }

		/// <summary>
		/// Property holding the duration of the last execution. 
		/// </summary>
		/// <value>The duration.</value>
		public TimeSpan Duration { get; private set; }

		/// <summary>
		/// Working list filled by the reply listeners during a run. GetReport keeps it to one
		/// report per board, and Execute copies it into Result once processing returns.
		/// </summary>
		private List<ConfigurationReport> TempResult { get; set; }

		/// <summary>
		/// Must be called before Execute, because PrepareRequests reads Report.Detection to decide
		/// which boards get a request.
		/// </summary>
		public void Setup(DetectionReport report)
		{
			Report = report;
		}

		public void Execute(Action<byte> progressNotifier = null)
		{
			ProgressNotifier = progressNotifier;
			// Result is cleared to null here, so if the run throws, callers see no stale reports
			// from an earlier execution.
			InitializeResult();
			// Reset first, because if Watch throws the assignment below never happens and Duration
			// would otherwise keep the previous run's value.
			Duration = TimeSpan.Zero;
			Duration = StopWatch.Watch((t) =>
			{
				RetrieveConfiguration();
			});

			// The array is a snapshot of the reports gathered while the listeners were active.
			Result = TempResult.ToArray();
			CorrectMessageInterpretation();
		}

		public void Cancel()
		{
			// Cancellation is delegated entirely to the reply processor, which owns the
			// outstanding requests.
			ReplyProcessor.Cancel();
		}

		private void CorrectMessageInterpretation()
		{
			var hob = Result.Where(r => r is ConfigurationReportHobInduction);

		}

		private void InitializeResult()
		{
			Result = null;
			TempResult = new List<ConfigurationReport>();
		}

		#region Request construction helpers

		private void RetrieveConfiguration()
		{
			PrepareRequests();
			// The processor receives the request list, this class's callback for registering reply
			// listeners per request, and a progress handler only when Execute was given a
			// notifier.
			ReplyProcessor.Setup(Requests, RegisterForReplies, ProgressNotifier != null ? new ProgressReportHandler(ProgressNotifier) : (ProgressReportHandler)null);
			ReplyProcessor.Process();
		}

		private IEnumerable<RegistrationToken> RegisterForReplies(MacsMessage request)
		{
			// Called by the reply processor for a request. Every token listens for one reply type,
			// so a board answers through whichever of these types matches its appliance.
			var tokens = new List<RegistrationToken>();
			//The Bake/Frying Oven can return three different messages. We listen to them all.
			tokens.Add(this.CreateToken<Oven_Configuration_reply_P1>(request));
			tokens.Add(this.CreateToken<Oven_Configuration_reply_P1>(request));
			tokens.Add(this.CreateToken<Oven_Configuration_reply_P2>(request));
			tokens.Add(this.CreateToken<Oven_Configuration_reply_P3>(request));

			//The Induction Hob gives four separate configuration replies
			tokens.Add(this.CreateToken<HC_CONFIG_reply_INDUCTION_1>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_INDUCTION_2>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_INDUCTION_3>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_INDUCTION_4>(request));

			//The Radiant Hob gives seven separate configuration replies
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_1>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_2>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_3>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_4>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_5>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_6>(request));
			tokens.Add(this.CreateToken<HC_CONFIG_reply_RADIANT_7>(request));
			return tokens;
		}

		private RegistrationToken CreateToken<T>(MacsMessage request) where T : MacsMessage
		{
			// The request's Source is the board's own encoded address. Replies for that board come
			// back with it as their Destination, which ties each reply to its request.
			var id = request.Source;
			return Notifier.GetToken().Listen<T>((m, t) =>
			{
				// Replies of the same type meant for other boards are ignored by this listener.
				if (m.Destination == id)
				{
					StoreConfigurationMessage(m, RetrieveDestinationId(m));
					// Checked after every stored part, so the processor finishes as soon as the
					// board's last part arrives.
					NotifyPossibleCompletion(id);
				}
			}).Activate();
		}
		#endregion Request construction helpers

		#region Configuration retrieval

		private void NotifyPossibleCompletion(byte id)
		{
			if(ReportComplete(id)) {
				ReplyProcessor.Complete();
			}
		}
		
		private bool ReportComplete(byte id) {
			var complete = true;
			// The id is the encoded address and is decoded back to a BoardId before the report
			// lookup.
			var reports = GetReportsFor(RetrieveId(id));
			// No report yet means no reply has arrived for this board, so it cannot be complete.
			if(reports.Count() == 0)
			{
				complete = false;
			}
			else if(reports.Count() == 1)
			{
				complete = reports.First().Completed();
			}
			else
			{
				// GetReport adds a report only when none exists for the board, so more than one
				// report is treated as an error.
				throw new DiagnosticsException("Multiple reports discovered for board {0}", id);
			}
			return complete;
		}
		
		private BoardId? RetrieveDestinationId(MacsMessage m)
		{
			return RetrieveId(m.Destination);
		}

		private BoardId? RetrieveId(byte encodedAddress)
		{
			// The decoded address is resolved within the FoodPreparation product line and gives a
			// nullable BoardId.
			return Boards.RetrieveId(AddressInterpreter.Decode(encodedAddress), ProductLine.FoodPreparation);
		}

		#endregion Configuration retrieval

		#region Configuration message helpers

		private void StoreConfigurationMessage(MacsMessage msg, BoardId? boardId)
		{
			var report = GetReport(msg);
			// Each call stores the part only when both the reply type and the report type match.
			// For a given message, at most one line here assigns a part, and the rest are no-ops.
			this.StoreReport<HC_CONFIG_reply_RADIANT_1, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part1 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_2, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part2 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_3, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part3 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_4, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part4 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_5, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part5 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_6, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part6 = m);
			this.StoreReport<HC_CONFIG_reply_RADIANT_7, ConfigurationReportHobRadiant>(msg, report, (r, m) => r.Part7 = m);

			this.StoreReport<HC_CONFIG_reply_INDUCTION_1, ConfigurationReportHobInduction>(msg, report, (r, m) => r.Part1 = m);
			this.StoreReport<HC_CONFIG_reply_INDUCTION_2, ConfigurationReportHobInduction>(msg, report, (r, m) => r.Part2 = m);
			this.StoreReport<HC_CONFIG_reply_INDUCTION_3, ConfigurationReportHobInduction>(msg, report, (r, m) => r.Part3 = m);
			this.StoreReport<HC_CONFIG_reply_INDUCTION_4, ConfigurationReportHobInduction>(msg, report, (r, m) => r.Part4 = m);

			this.StoreReport<Oven_Configuration_reply_P1, ConfigurationReportOven>(msg, report, (r, m) => r.Part1 = m);
			this.StoreReport<Oven_Configuration_reply_P2, ConfigurationReportOven>(msg, report, (r, m) => r.Part2 = m);
			this.StoreReport<Oven_Configuration_reply_P3, ConfigurationReportOven>(msg, report, (r, m) => r.Part3 = m);
			this.StoreReport<Oven_Configuration_reply_P3V401, ConfigurationReportOven>(msg, report, (r, m) => r.Part3V401 = m);
		}

		private void StoreReport<TReply, TReport>(MacsMessage msg, ConfigurationReport report, Action<TReport, TReply> store)
			where TReply : MacsMessage
			where TReport : ConfigurationReport
		{
			// A type mismatch on either side skips the store. For example, an oven reply never
			// writes into a hob report.
			if (msg is TReply && report is TReport)
			{
				store((TReport)report, (TReply)msg);
			}
		}

		private ConfigurationReport GetReport(MacsMessage msg)
		{
			var boardId = RetrieveDestinationId(msg);
			var currentReports = GetReportsFor(boardId);
			// Reuses the report created by the first reply for this board, so later parts are
			// added to the same object.
			if (currentReports.Count() > 0)
			{
				return currentReports.First();
			}

			// Value assumes the destination decoded to a known board. A null BoardId makes Value
			// throw InvalidOperationException.
			var report = CreateReport(boardId.Value, msg);
			TempResult.Add(report);
			return report;
		}

		private IEnumerable<ConfigurationReport> GetReportsFor(BoardId? boardId)
		{
			// The Value call likewise throws when boardId is null.
			return TempResult.Where(r => r.BoardId == boardId.Value);
		}

		private ConfigurationReport CreateReport(BoardId boardId, MacsMessage msg)
		{
			ConfigurationReport report = null;

			// The report type follows the reply's family. A message outside the oven, radiant and
			// induction families yields null.
			if(msg is Oven_Configuration_reply) 
			{
				report = new ConfigurationReportOven{BoardId=boardId};
			} 
			else if (msg is HC_CONFIG_reply_RADIANT) 
			{
				report = new ConfigurationReportHobRadiant{BoardId=boardId};
			} 
			else if (msg is HC_CONFIG_reply_INDUCTION)
			{
				report = new ConfigurationReportHobInduction{BoardId=boardId};
			}
			return report;
		}

		#endregion Configuration message helpers
		
		#region Request message helpers

		/// <summary>
		/// Prepares the configuration requests for the detected boards.
		/// </summary>
		private void PrepareRequests()
		{
			Requests = new List<MacsMessage>();
			// Each entry pairs a BoardId with its detection state.
			foreach (var item in Report.Detection)
			{
				var boardId = item.Key;
				var board = Boards.Info[boardId];
				// Only boards that are flagged for configuration retrieval and were actually
				// detected get a request. Any other state is skipped silently.
				if (board.LoadConfigurationToRetrieve && item.Value == BoardDetectionState.Detected)
				{
					switch (Boards.Info[boardId].Appl)
					{
						case Appliance.Oven:
							// The request goes from the board's address to OUI1, so the reply
							// listener waits for a destination equal to this board's address.
							Requests.Add(new Oven_Configuration_request { Source = EncodeAddress(boardId), Destination = EncodeAddress(BoardId.OUI1) });
							break;
						case Appliance.Hob:
							// Hob requests go to HUI1 and always start at index zero.
							Requests.Add(new HC_CONFIG_request { Source = EncodeAddress(boardId), Destination = EncodeAddress(BoardId.HUI1), Index = 0x00 });
							break;
						default:
							// Any appliance other than oven or hob stops request preparation with
							// an exception, so no requests are processed for that run.
							throw new DiagnosticsException("Board {0} belonging to {1} is not a supported appliance for configuration retrieval",item.Key, Boards.Info[boardId].Appl);
					}
				}
			}
		}

		/// <summary>
		/// Encodes the address.
		/// </summary>
		/// <returns>The address.</returns>
		/// <param name="id">Identifier.</param>
		private byte EncodeAddress(BoardId id)
		{
			// The board's logical address from Boards.Info is encoded into the byte form used in
			// message Source and Destination fields.
			return AddressInterpreter.Encode(Boards.Info[id].Address);
		}
		#endregion Request message helpers
	}
}
