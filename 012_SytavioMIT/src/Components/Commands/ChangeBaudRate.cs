/*
 * Command that switches both the connected device and the host serial port to a new baud rate.
 * Execute does nothing when the DAAS library already reports the requested rate. Otherwise it
 * uploads the settings' change-baud-rate plugin, sends the device the command code matching the
 * rate, and only then changes the host port speed through the library. A non-OK result from the
 * device command or from the host change ends in a ChangeBaudRateException, as does a rate that
 * has no command code.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Components.Commands
{    
    [Command]    
    class ChangeBaudRate : IChangeBaudRate
    {
        private IDaasLibAdapter daas_lib;
        private IPluginUploader uploader;
        private ISettings settings;
        private ILogger logger;

        public ChangeBaudRate(IDaasLibAdapter daas_lib, IPluginUploader uploader, ISettings settings, ILogger logger)
        {
            this.daas_lib = daas_lib;
            this.uploader = uploader;
            this.settings = settings;
            this.logger = logger;
        }

        #region IChangeBaudRate Members

        public void Execute(uint baudRate)
        {
            if (daas_lib.CurrentBaudRate == baudRate)
            {
                logger.Log("No need to change baud rate because it is already set to {0}.", baudRate);
                return;
            }
            
            logger.Log("Uploading plugin for changing baud rate");
            uploader.Upload(settings.Plugin_ChangeBaudRate);


            logger.Log("Sending command for changing guest baud rate...");
            // The device is switched before the host port. If the command fails, or the rate has
            // no code, the exception leaves Execute before the host speed is touched.
            SendCommand(baudRate);

            logger.Log("Changing host serial port baud rate to {0} through the DAAS library", baudRate);
            Sytavio.RENBETIX.Daas.GeneralResult result = daas_lib.ChangeComSpeed(baudRate);

            // Reaching this check means the device command already returned DAAS_OK, so a failure
            // here leaves the device asked for the new rate while the exception reports the host
            // failure.
            if (result != Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK)
            {
                throw new ChangeBaudRateException(string.Format("Failure: the procedure for changing baud rate returned the code {0}.",
                                                                 result));
            }
        }

        #endregion

        private void SendCommand(uint baud_rate)
        {
            Sytavio.RENBETIX.Daas.GeneralResult res = daas_lib.SendCommand(GetChangeBaudRateCommandCode(baud_rate));

            if (res != Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK)
            {
                throw new ChangeBaudRateException(string.Format("Failure: the procedure for sending baud rate change command returned the code {0}.", res));
            }
        }

        /// <summary>
        /// Only the thirteen listed rates, from 1200 to 1843200, map to a command code. For
        /// example, 57600 gives DAAS_CMD_BAUD_57600, while 100000 throws. The table is rebuilt on
        /// every call.
        /// </summary>
        private Sytavio.RENBETIX.Daas.CommandCode GetChangeBaudRateCommandCode(uint baud_rate)
        {
            System.Collections.Hashtable translation = new System.Collections.Hashtable();
            // Keys are uint literals because Hashtable compares boxed keys by type as well as
            // value, so an int key 1200 would not match the uint argument.
            translation[1200u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_1200;
            translation[2400u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_2400;
            translation[4800u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_4800;
            translation[9600u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_9600;
            translation[19200u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_19200;
            translation[38400u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_38400;
            translation[57600u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_57600;
            translation[76800u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_76800;
            translation[115200u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_115200;
            translation[230400u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_230400;
            translation[460800u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_460800;
            translation[921600u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_921600;
            translation[1843200u] = Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_1843200;

            if (!translation.ContainsKey(baud_rate))
            {
                throw new ChangeBaudRateException(string.Format("Failure: the provided baud rate ({0} baud) is not standard and currently not supported.", baud_rate));
            }

            return (Sytavio.RENBETIX.Daas.CommandCode)translation[baud_rate];
        }
    }

    /// <summary>
    /// Thrown for every failure in this command, with the DAAS result code or the unsupported rate
    /// in its message.
    /// </summary>
    class ChangeBaudRateException : MITException
    {
        public ChangeBaudRateException(string msg)
            : base(msg)
        { }
    }
}
