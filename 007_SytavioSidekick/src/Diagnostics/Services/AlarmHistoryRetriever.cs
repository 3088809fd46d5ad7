/*
 * Reads the alarm history of a set of boards by sending FACTORY_ALARM_request messages and
 * collecting the matching FACTORY_ALARM_reply messages, one alarm index at a time. Setup must fill
 * the board stack before Execute runs. Execute times RetrieveAlarms, which pops each board and
 * collects replies while a listener token is active. Every wait checks cancellation and the
 * timeout through OperationCanContinue, and the gathered items end up in Result.
 */
using System;
using Unity;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using System.Collections.Generic;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using System.Linq;
using System.ComponentModel;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Services
{
	public class AlarmHistoryRetriever : IAlarmHistoryRetriever, ILongOperation
	{
		#region Dependency

		[Dependency]
		public ITimeService TimeService { get; set; }

		[Dependency]
		public IStopWatch StopWatch { get; set; }

		[Dependency]
		public IMessageNotifier Notifier { get; set; }

		[Dependency]
		public ILogger Logger { get; set; }

		[Dependency]
		public IDiagnosticsSettings Settings { get; set; }

		[Dependency]
		public IOutgoingQueue OutgoingQueue { get; set; }

		[Dependency]
		public IMacsAddressInterpreter Interpreter { get; set; }

		[Dependency]
		public IAlarmDescriptionRetriever DescriptionRetriever { get; set; }

		#endregion Dependency

		/// <summary>
		/// Set by Cancel and cleared at the start of each run; the waiting loops poll it.
		/// </summary>
		bool operationCanceled;

		private Stack<BoardId> BoardsToExamine { get; set; }

		/// <summary>
		/// A float, so the division in NotifyProgress is not integer division.
		/// </summary>
		private float MessagesTotalCount { get; set; }

		public void Execute(Action<Byte> progressNotifier = null)
		{
			// Clears the handlers from any earlier run so that only this call's notifier receives
			// progress.
			dg = null;
			if (progressNotifier != null)
			{
				ProgressReport += new ProgressReportHandler(progressNotifier);
			}
			Duration = StopWatch.Watch((t) => RetrieveAlarms(t));
		}

		public void Cancel()
		{
			operationCanceled = true;
		}

		public TimeSpan Duration{ get; private set; }

		public void Setup(DetectionReport report)
		{
			// Keeps only boards whose state is Detected; Pop later returns them in reverse
			// enumeration order.
			BoardsToExamine = new Stack<BoardId>(report.Detection.Where(i => i.Value == BoardDetectionState.Detected).Select(i => i.Key));
		}

		public void Setup(IEnumerable<BoardId> boardsToExamine)
		{
			BoardsToExamine = new Stack<BoardId>(boardsToExamine);
		}

		public IEnumerable<AlarmItem> Result
		{
			get;
			private set;
		}

		ProgressReportHandler dg;
		/// <summary>
		/// Handlers are combined and removed with a compare-and-swap loop. If dg changed between
		/// the read and the swap, the loop retries with the newer value, so a concurrent change is
		/// not lost.
		/// </summary>
		private event ProgressReportHandler ProgressReport
		{
			add
			{
				ProgressReportHandler handler = dg;
				ProgressReportHandler previous;
				ProgressReportHandler desired;
				do
				{
					previous = handler;
					desired = (ProgressReportHandler)Delegate.Combine(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref dg, desired, previous);
				} while (!object.ReferenceEquals(handler, previous));
			}
			remove
			{
				ProgressReportHandler handler = dg;
				ProgressReportHandler previous;
				ProgressReportHandler desired;
				do
				{
					previous = handler;
					desired = (ProgressReportHandler)Delegate.Remove(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref dg, desired, previous);
				} while (!object.ReferenceEquals(handler, previous));
			}
		}

		private void RetrieveAlarms(DateTime startTime)
		{
			operationCanceled = false;
			List<AlarmItem> alarms = new List<AlarmItem>();
			SetupProgressNotification();
			// The stack is drained, so a second Execute without a new Setup finds no boards.
			while (BoardsToExamine.Count > 0)
			{
				BoardId board = BoardsToExamine.Pop();

				// The timeout is measured from the run's start time, so it bounds the whole run
				// rather than each board.
				if (!OperationCanContinue(startTime, Settings.AlarmRetrieveTimeOut))
				{
					break;
				}

				if (Boards.Info[board].ContainsAlarmHistory)
					alarms.AddRange(RetrieveAlarms(board, startTime));

			}
			Result = alarms;
		}

		private void SetupProgressNotification()
		{
			if (BoardsToExamine != null)
			{
				// Assumes up to AlarmHistoryMaximumIndex replies per board; for example, 3 boards
				// with a maximum index of 20 give 60.
				MessagesTotalCount = BoardsToExamine.Count() * Settings.AlarmHistoryMaximumIndex;
			}
		}

		private bool OperationCanContinue(DateTime startTime, TimeSpan timeOut)
		{
			bool ret = true;
			if (operationCanceled)
			{
				ret = false;
			}
			else if (TimeService.TimePassedSince(startTime) > timeOut)
			{
				Logger.Log("Reached timeout on alarm history retrieval");
				ret = false;
			}
			return ret;
		}

		private IEnumerable<AlarmItem> RetrieveAlarms(BoardId boardId, DateTime startTime)
		{
			List<AlarmItem> ret = new List<AlarmItem>();

			//respect max "first item response" time
			CollectAnswers(0, ret, boardId, false, TimeService.Now(), Settings.AlarmRetrieveTimeOutFirstItem);

			//restart request if targeted board is not answering
			if (ret.Count <= 1 && !operationCanceled)
			{
				// The first pass sends one request for index 0 and waits out the first-item
				// timeout. If at most one item arrived, this pass requests from index 1 onward. It
				// sends one request per accepted reply and is bounded by the overall timeout.
				CollectAnswers(1, ret, boardId, true, startTime, Settings.AlarmRetrieveTimeOut);
			}

			return ret;
		}

		private void CollectAnswers(byte alarmIndexToGet, List<AlarmItem> result, BoardId boardId, bool continueSending, DateTime startTime, TimeSpan timeOut)
		{
			bool retrievalCompleted = false;
			// The lambda captures alarmIndexToGet and retrievalCompleted, so the ref updates in
			// ExtractAlarmAndProceed change the same variables that the wait loop and later
			// replies read.
			var tkn = Notifier.GetToken().Listen<FACTORY_ALARM_reply>((m,t) => ExtractAlarmAndProceed(m, ref alarmIndexToGet, result, ref retrievalCompleted, boardId, continueSending)).Activate();

			SendNextRequest(boardId, alarmIndexToGet); // will respond with alarm order 0 (first) and 1 (last)

			while (OperationCanContinue(startTime, timeOut) && !retrievalCompleted)
			{
				TimeService.Sleep(Settings.GenericPollingPeriod);
			}
			tkn.Deactivate();
		}

		private void ExtractAlarmAndProceed(FACTORY_ALARM_reply m, ref byte alarmIndexToGet, List<AlarmItem> result, ref bool retrievalCompleted, BoardId boardId, bool continueSending)
		{
			// Replies for any other index or from another address are ignored, so a repeated or
			// late answer for an index already taken is not added again.
			if (m.Index == alarmIndexToGet && m.Source == GetAddress(boardId))
			{
				AlarmItem alarm = GetAlarmItem(m, boardId);
				result.Add(alarm);
				alarmIndexToGet += 1;
				NotifyProgress(m.Index);
				// Reaching the maximum index ends the wait loop in CollectAnswers. Otherwise, in
				// the second pass, the next index is requested at once.
				if (m.Index == Settings.AlarmHistoryMaximumIndex)
				{
					retrievalCompleted = true;
				}
				else if (continueSending)
				{
					SendNextRequest(boardId, alarmIndexToGet);
				}
			}
		}

		private void NotifyProgress(byte alarmIndexToGet)
		{
			if (dg != null)
			{
				// With 60 total messages and 2 boards still stacked, index 10 gives (1+2)*10/60 =
				// 0.5, which is reported as 50.
				float localProgress = (1 + BoardsToExamine.Count) * alarmIndexToGet / MessagesTotalCount;
				byte progress = Convert.ToByte(100 * localProgress);
				if (progress > 100)
					progress = 100;

				dg(progress);
			}
		}

		private void SendNextRequest(BoardId boardId, byte alarmIndexToGet)
		{
			// Requests are sent from the TS1 board's address to the target board.
			OutgoingQueue.Enqueue(new FACTORY_ALARM_request()
			{
				Source = GetAddress(BoardId.TS1),
				Destination = GetAddress(boardId),
				AlarmIndex = alarmIndexToGet
			});
		}

		private byte GetAddress(BoardId boardId)
		{
			return Interpreter.Encode(Boards.Info[boardId].Address);
		}

		private AlarmItem GetAlarmItem(FACTORY_ALARM_reply m, BoardId boardId)
		{
			MacsAddress sourceAddress = Interpreter.Decode(m.AlarmOwner);
			string description = DescriptionRetriever.GetDescription(m.AlarmCode, boardId);
			Byte rawCode = (byte)m.AlarmCode;
			Byte rawOwner = (byte)m.AlarmOwner;

			// Owner lookup first assumes the FoodPreparation product line.
			BoardId? id = Boards.RetrieveId(sourceAddress, ProductLine.FoodPreparation);

			//masterboard has different product line
			if (id == null)
			{
				// An owner that is not a FoodPreparation board is matched against the BoardId.ALL
				// entry by unit and distinctive address; with no match, Owner stays null.
				var mb = Boards.Info[BoardId.ALL];
				if (mb.Address.Unit == sourceAddress.Unit)
				{
					if (Boards.Info[BoardId.ALL].Address.Distinctive == sourceAddress.Distinctive)
					{
						id = BoardId.ALL;
					}
				}
			}

			return new AlarmItem() { Code = m.AlarmCode, Owner = id, Description = description, RawCode = rawCode, RawOwner = rawOwner };
		}
	}
}
