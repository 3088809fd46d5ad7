namespace Sytavio.MIT.Algorithms.Executors.Restarting
{
    using System.Threading;
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Advanced;

    /// <summary>
    /// Restarts and reconnects a board directly through the appliance proxy, with a fixed pause
    /// between the two steps.
    /// </summary>
    public class DirectExecutor : IRestartingExecutor
    {
        /// <summary>
        /// The sleep time is in milliseconds, since it is passed straight to Thread.Sleep; a
        /// negative value other than -1 makes Thread.Sleep throw.
        /// </summary>
        public DirectExecutor(IApplianceProxy appliance, ILogger logger, int sleepTimeBeforeReconnecting)
        {
            Appliance = appliance;
            Logger = logger;
            SleepTimeBeforeReconnecting = sleepTimeBeforeReconnecting;
        }

        private IApplianceProxy Appliance { get; set; }
        private ILogger Logger { get; set; }
        private int SleepTimeBeforeReconnecting { get; set; }

        /// <summary>
        /// Forcibly restarts the attached board
        /// </summary>
        public void Restart()
        {
            Logger.Log(LogLevel.Concise, "Restarting attached board...");

            Appliance.Restart();
        }

        /// <summary>
        /// Reconnects with attached board after it was restarted
        /// </summary>
        public void Reconnect()
        {
            Logger.Log(LogLevel.Concise, "Sleeping...");

            //Wait some to let appliance update its memory maps
            Thread.Sleep(SleepTimeBeforeReconnecting);

            Logger.Log(LogLevel.Concise, "Re-connecting ...");

            // Actual reconnection done
            var stringId = Appliance.TestConnectionAndGetStringId();

            //Log retrieved string-id
            Logger.Log("Retrieved string-id: {0}", stringId);
        }
    }
}
