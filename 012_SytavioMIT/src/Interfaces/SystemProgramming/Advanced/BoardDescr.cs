namespace Sytavio.MIT.Interfaces.SystemProgramming.Advanced
{
    using System;
    using Sytavio.MIT.Interfaces.Utilities;

    /// <summary>
    /// Represents a board to program from System Programming application
    /// </summary>
    public class BoardDescr
    {
        //Settings Platform (e.g. "PHGH@X902")
        public string Platform { get; set; }

        //True to program a gateway board, false to program non gateway boards
        public bool GatewayBoard { get; set; }

        //Board Id
        public byte BoardId { get; set; }

        /// <summary>
        /// Mode, contents and the handlers below are read by the programming code, not by this
        /// class.
        /// </summary>
        public ProgrammingMode Mode { get; set; }
        public ContentAndType[] ContentsToProgram { get; set; }

        // Eventually used to change settings before programming
        public Action<ISettings> SettingsModifier { get; set; }

        // Eventually used to log other info after setup
        public Action<ICompletedStepSetup> SetupDoneHandler { get; set; }

        // Eventually used to notify the end of an asynchronous programming request
        public Action<ICompletedStepProgram> ProgrammingDoneHandler { get; set; }
    }
}
