/*
 * Runs one appliance test by building appliance data from the parsed arguments, applying
 * command-line overrides to the engine configuration and running the engine. Output starts with a
 * date and time header and collects each progress message, so a caller can read it after Run
 * returns or throws.
 */
using System;
using PellaTix;


namespace PellaTix.CLI
{
    class PellaTixManager
    {
        private readonly ProgramArguments _arguments;
        public string Output { get; set; } = String.Format("{0} {1}\r\n", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());

        public PellaTixManager(ProgramArguments arguments)
        {
            _arguments = arguments;
        }

        internal bool Run()
        {
            bool emea = _arguments.Ecfg.Emea;

            // Missing pnc, elc and sn fall back to fixed default values.
            ApplianceInfo applianceInformation = new ApplianceInfo(
                _arguments.MacAddress,
                _arguments.Pnc ?? "123456789",
                _arguments.Elc ?? "59",
                _arguments.Sn ?? "87654321",
                "",
                emea,
                _arguments.HardwareAnc
            );

            PellaTixEngine engine = new PellaTixEngine();
            engine.TestProgress += Engine_TestProgress;

            // Zero, which is also what an absent -com option leaves, keeps the port read from the
            // configuration file.
            if (_arguments.ComPort != 0)
            {
                _arguments.Ecfg.UartCOMPort = _arguments.ComPort;
            }

            if (!String.IsNullOrEmpty(_arguments.MinotiaPassword))
            {
                _arguments.Ecfg.MinotiaPassword = _arguments.MinotiaPassword;
            }

            return engine.DoTest(applianceInformation, _arguments.Ecfg);
        }

        private void Engine_TestProgress(object sender, TestProgressEventArgs args)
        {
            // No line break is added, so the engine's text decides the layout; the same text goes
            // to the console and to Output.
            var message = String.Format("{0} - {1} - {2}", args.RelativeTime.ToString(), args.Step, args.Message);
            Console.Write(message);
            Output += message;
        }
    }
}
