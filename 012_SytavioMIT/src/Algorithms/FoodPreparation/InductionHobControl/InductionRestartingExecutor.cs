/*
 * Restarts and reconnects an induction-hob board through the appliance proxy and the DAAS library.
 * Restart selects the null board, then sets the link back to the startup baud rate, and throws its
 * own exception if that fails. Reconnect waits the configured delay, sends a fixed reactivation
 * command, then selects the null board again. In both methods a communication error while
 * selecting the null board is only logged.
 */
using System.Threading;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl
{
    internal class InductionRestartingExecutor : IRestartingExecutor
	{
		public InductionRestartingExecutor(ISettings settings, IApplianceProxy appliance, IDaasLibAdapter daaslib, ILogger logger)
        {
			this.settings = settings;
			this.appliance = appliance;
			this.daaslib = daaslib;
            this.logger = logger;
        }

		#region IRestartingExecutor Members
		public void Restart()
        {
            logger.Log(LogLevel.Concise, "Restarting attached board (by selecting null board - this is specific for Induction Hobs)...");
            // A communication failure here is logged and swallowed so the baud rate is still
            // restored afterwards; exceptions of any other type propagate.
            try
            {
				appliance.SelectNullBoard();
            }
			catch (ApplianceCommunicationException exc)
            {
				logger.Log("Caught exception {0}", exc.Message);
            }

			Sytavio.RENBETIX.Daas.GeneralResult result;
			result = daaslib.ChangeComSpeed(settings.General_StartupBaudRate);
			// Any result other than DAAS_OK becomes an InductionRestartingExecutorException whose
			// message carries the result's name.
			if (result != Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK)
			{
				throw new InductionRestartingExecutorException(string.Format("Failure while restoring baud rate to the default: {0}", result.ToString()));
			}

		}

		public void Reconnect()
		{
            logger.Log(LogLevel.Concise, "Sleeping...");
			System.Threading.Thread.Sleep(settings.General_SleepTimeBeforeReconnecting);
			logger.Log(LogLevel.Concise, "Re-activating boot...");
			byte[] cmd = new byte[3] { 0x24, 0x44, 0x64 };
			appliance.ReactivateBoard(cmd);
            logger.Log("Re-connection disabled (this is specific for Induction Hobs)...");

            logger.Log(LogLevel.Concise, "Re-starting all boards by selecting null board...");
            // As in Restart, only ApplianceCommunicationException is caught, so Reconnect
            // completes even when selecting the null board fails.
            try
            {
                appliance.SelectNullBoard();
            }
            catch (ApplianceCommunicationException exc)
            {
                logger.Log("Caught exception {0}", exc.Message);
            }
        }
		#endregion

		#region Data members

		private readonly ISettings settings;
		private readonly IApplianceProxy appliance;
		private readonly IDaasLibAdapter daaslib;
        private readonly ILogger logger;

        #endregion
    }

    /// <summary>
    /// Thrown only by Restart, when the baud rate cannot be restored to the startup value.
    /// </summary>
    internal class InductionRestartingExecutorException : MITException
    {
        public InductionRestartingExecutorException(string msg)
            : base(msg)
        {
        }
    }
}
