namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner SPING (Basic global self check-up) command.
    /// </summary>
    public class SPING : Command
    {
        /// <summary>
        /// This field has no initializer and no constructor sets it, so Command holds the enum's
        /// zero value until it is assigned.
        /// </summary>
        private FR_Command _command;

        /// <summary>
        /// Flash Runner command.
        /// </summary>
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }
    }
}
