namespace PellaTix
{
    /// <summary>
    /// Telnet command bytes. IAC (255) comes before each verb, followed by an option code.
    /// </summary>
    internal enum Verbs
    {
        /// WILL (option code)
        WILL= 251,
        /// WON'T (option code)
        WONT = 252,
        /// DO (option code)
        DO = 253,
        /// DON'T (option code)
        DONT = 254,
        /// Interpret as command
        IAC = 255, 
    }    
}
