/*
 * Adapts protocol status events into programming status callbacks for one MCU among several. Each
 * event's description gets a 1-based position suffix, and the algorithm's InitialFirmwareID and
 * Prog values travel with the progress figures. For example, index 0 of 2 with description "Erase"
 * becomes "Erase (1/2)".
 */
using Sytavio.Bridge.Algorithms;
using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge
{
	public class EventsMessageTranslator
	{
		private int mcu_index, mcu_count;
		private ProgrammingStatusHandler programmingStatusHandler;
		private IAbstractAlgorithm algorithm;

		public delegate void ProgrammingStatusHandler(ProgEventArgs e);

		public EventsMessageTranslator(int mcu_index, int mcu_count,
			ProgrammingStatusHandler programmingStatusHandler,
			IAbstractAlgorithm algorithm)
		{
			this.mcu_index = mcu_index;
			this.mcu_count = mcu_count;
			this.programmingStatusHandler = programmingStatusHandler;
			this.algorithm = algorithm;
		}

		public void OnProtocolStatusEventHandler(object sender, ProtocolEventArgs e)
		{
			// With no handler, events are dropped silently.
			if (programmingStatusHandler != null)
			{
				var displayProgress = string.Format("{0} ({1}/{2})", e.Description, mcu_index + 1, mcu_count);
				ProgEventArgs args = new ProgEventArgs(
					displayProgress,
					e.PercentDone,
					e.StartAddress,
					e.EndAddress,
					e.CurrentAddress,
					e.BaudRate,
					this.algorithm.InitialFirmwareID,
					this.algorithm.Prog
				);
				programmingStatusHandler(args);
			}
		}
	}
}
