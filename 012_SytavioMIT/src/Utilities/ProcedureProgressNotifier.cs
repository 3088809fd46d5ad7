/*
 * Tracks cumulative progress against a total and raises a percentage event after each reported
 * amount. Setup must come first, because it sets the total and clears the count.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities {
	public class ProcedureProgressNotifier : IProcedureProgressNotifier {
		public event ProgressPercentageEvent ProgressPercentageEventHandler;

		public void Setup(uint total_size) {
			this.total_size = total_size;
			this.current_size = 0;
    }

		public void NotifyAmount(uint chunck_size) {
			current_size += chunck_size;

			// Clamped so overshooting chunks never report more than 100.
			if (current_size >= total_size) {
				current_size = total_size;
			}

			if (this.ProgressPercentageEventHandler != null) {
				// For example, 50 of 200 gives 25. A total of zero makes this division throw.
				this.ProgressPercentageEventHandler((ushort)(current_size * 100 / total_size));
			}
		}

		uint current_size;
		uint total_size;
	}
}
