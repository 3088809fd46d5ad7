/*
 * Shared argument prefix and a regex for Connect[n,n,...] arguments.
 */
namespace Sytavio.MIT.Components.Arguments {
	class Conventions {
		public static string arg_prefix = "/";

		public static string ConnectPattern = "Connect\\[\\d+(,\\d+)*\\]";
	}
}
