/*
 * Declares the alarm-history and configuration retriever contracts, the action repeater, the
 * detection states and RegistrationToken. A token holds an ordered chain of typed message handlers
 * with a cursor on the current one. Listen appends handlers and NextAction moves the cursor.
 * Activate and Deactivate set the token state and pass the token to its IMessageNotifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using System.Collections;

using Sytavio.Sidekick.Diagnostics.Protocols;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region Alarm History Retriever

	public struct AlarmItem
	{
		public BoardId? Owner { get; set; }
		public FACTORY_ALARM_reply.AlarmCode_Enum Code { get; set; }
		public byte RawCode { get; set; }
		public byte RawOwner { get; set; }
		public string Description { get; set; }
	}

	public interface IAlarmHistoryRetriever : ILongOperation
	{
		void Setup(DetectionReport report);

		void Setup(IEnumerable<BoardId> boardsToExamine);

		IEnumerable<AlarmItem> Result { get; }
	}
	#endregion

	#region ConfigurationRetriever

	/// <summary>
	/// Interface for those doing configuration retrieval
	/// </summary>
	public interface IConfigurationRetriever : ILongOperation
	{
		/// <summary>
		/// Setup what boards to examine
		/// </summary>
		void Setup(DetectionReport report);

		/// <summary>
		/// Obtain the configuration retrieved
		/// </summary>
		ConfigurationReport[] Result { get; }
	}

	#endregion


	#region Sidekick action repeater

	/// <summary>
	/// Keeps track of active repeated action registrations.
	/// </summary>
	public class TimerRegistration
	{
	}

	/// <summary>
	/// Repetition of actions while connected to RENBETIX.
	/// </summary>
	public interface IActionRepeater
	{
		/// <summary>
		/// Unregisters an active action
		/// </summary>
		/// <param name="registration"></param>
		void Unregister(TimerRegistration registration);

		/// <summary>
		/// Adds a new action to be repeated
		/// </summary>
		/// <param name="action"></param>
		/// <param name="period"></param>
		/// <returns></returns>
		TimerRegistration DoEvery(Action action, TimeSpan period);

	}

	#endregion

	#region Code checking

	public enum BoardDetectionState
	{
		ToDetect,
		Detected,
		NotResponding,
		Absent,
		NotSidekickEnabled

	}

	public class MessageAction
	{
		public Type MessageType { get; set; }
		public Delegate Action { get; set; }

		public bool AlsoDescendantTypes { get; set; }
	}

	public class RegistrationToken
	{
		private readonly List<MessageAction> ActionChain = new List<MessageAction>();
		/// <summary>
		/// -1 means the chain is empty and CurrentMessageAction is null; once Listen has run, the
		/// index stays within the chain.
		/// </summary>
		private int currentMessageActionIdx = -1;

		public RegistrationToken(IMessageNotifier notifier)
		{
			this.Notifier = notifier;
			this.State = TokenState.Idle;
		}

		public TokenState State { get; private set; }


		public MessageAction CurrentMessageAction
		{
			get
			{
				if (currentMessageActionIdx == -1)
				{
					return null;
				}
				return ActionChain[currentMessageActionIdx];
			}
		}

		public IMessageNotifier Notifier { get; private set; }

		/// <summary>
		/// Appends a handler for messages of type T and returns the token so calls can be chained.
		/// Only the first call moves the cursor, to 0; later calls add handlers behind it.
		/// AlsoDescendantTypes is left false.
		/// </summary>
		public RegistrationToken Listen<T>(Action<T, RegistrationToken> action)
			where T : MacsMessage
		{
			if (currentMessageActionIdx == -1)
			{
				currentMessageActionIdx = 0;
			}
			ActionChain.Add(new MessageAction
			{
				Action = action,
				MessageType = typeof(T)
			});
			return (this);
		}

		public RegistrationToken Activate()
		{
			this.State = TokenState.Listening;
			this.Notifier.ActivateToken(this);
			return (this);
		}

		public void Deactivate()
		{
			this.State = TokenState.Completed;
			this.Notifier.DeactivateToken(this);
		}

		/// <summary>
		/// Advances the cursor but clamps it at the last handler: with two handlers the index goes
		/// 0, 1, 1. On an empty chain Count - 1 is -1, so the cursor stays at -1.
		/// </summary>
		public void NextAction()
		{
			currentMessageActionIdx++;
			if (currentMessageActionIdx >= ActionChain.Count)
			{
				currentMessageActionIdx = this.ActionChain.Count - 1;
			}
		}
	}

	#endregion
}
