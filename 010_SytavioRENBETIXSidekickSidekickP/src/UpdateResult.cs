/*
 * Holds an operation's success flag and its translated error text.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	public class UpdateResult
	{
		public bool Success { get; set; }

		public string Error { get; set; }
	}
}
