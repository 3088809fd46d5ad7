/*
 * Restarts the attached board through the appliance proxy, while reconnecting only writes a log
 * line and leaves the connection untouched.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Algorithms.Executors.Restarting
{
    class NoReconnectExecutor : IRestartingExecutor
    {
        public NoReconnectExecutor(IApplianceProxy appliance, ILogger logger)
        {
            Appliance = appliance;
            Logger = logger;
        }

        private IApplianceProxy Appliance { get; set; }
        private ILogger Logger { get; set; }


        #region IRestartingExecutor Members

        public void Restart()
        {
            Logger.Log(LogLevel.Concise, "Restarting attached board...");
            Appliance.Restart();
        }
        /// <summary>
        /// Makes no appliance call at all; the reconnect is left to other code, as the log message
        /// points out.
        /// </summary>
        public void Reconnect()
        {
            Logger.Log(LogLevel.Concise,
                       "Reconnect is not executed now because it is delegated to a custom implementation; examine the following lines of the log if present.");
        }

        #endregion
    }
}
