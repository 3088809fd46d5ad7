/*
 * Burst-programming failure that can carry the DAAS send-stream result; ToString appends that
 * result after " - " when it is set.
 */
using System.Text;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Components.Commands {
	internal class BurstProgramException : MITException {
		public BurstProgramException (string message) : base (message) {
		}

		public SendStreamResult Result {
			get;
			set;
		}

		public override string ToString () {
			StringBuilder sb = new StringBuilder();
			sb.Append (base.ToString ());
			if (Result != null) {
				sb.Append (" - ");
				sb.Append (Result.ToString ());
			}
			return sb.ToString ();
		}
	}
}
