using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The /test mode: runs each check of the program without its window and writes the outcome
    /// to the log. A failing check is logged with the message it reports, and the next one runs.
    /// </summary>
    internal class ApplicationTester
    {
        private readonly Logger logger;
        private readonly CmdLine args;

        public ApplicationTester(Logger logger, CmdLine args)
        {
            this.logger = logger;
            this.args = args;
        }

        public void Test()
        {
            logger.Log("Application test started");
            int failures = 0;
            failures += Run("WebService", () => new WebServiceProxyTester(logger, args.ConnectionString).Test());
            failures += Run("Local DB update", () => new LocalDBUpdaterTester(logger, args).Test());
            logger.Log(failures == 0 ? "Application test passed" : "Application test failed: " + failures + " check(s) failed");
        }

        private int Run(string name, Action check)
        {
            try
            {
                check();
                logger.Log(name + ": OK");
                return 0;
            }
            catch (ApplicationTestException ex)
            {
                logger.Log(name + ": FAILED - " + ex.Message);
                return 1;
            }
        }
    }

    /// <summary>
    /// A check of the /test mode failed; its details are already in the log.
    /// </summary>
    internal class ApplicationTestException : Exception
    {
        public ApplicationTestException(string message)
            : base(message)
        {
        }
    }
}
