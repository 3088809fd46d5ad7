namespace Sytavio.Bridge.Protocols
{
    /// <summary>
    /// Serial rates of the DAAS link, valued in bits per second; BR_INVALID marks a rate search
    /// in which no rate answered.
    /// </summary>
    public enum BaudRateCode : uint
    {
        BR_INVALID = 0,
        BR_1200_BPS = 1200,
        BR_2400_BPS = 2400,
        BR_4800_BPS = 4800,
        BR_9600_BPS = 9600,
        BR_19200_BPS = 19200,
        BR_38400_BPS = 38400,
        BR_57600_BPS = 57600,
        BR_76800_BPS = 76800,
        BR_115200_BPS = 115200,
        BR_230400_BPS = 230400
    }
}
