/*
 * Connection speeds for SetConnectionSpeed; each member's numeric value is its rate in bits per
 * second.
 */
namespace Soldenix.Wg.Lpd.Daas
{
public enum BaudRate
{
Baud1200 = 1200,
Baud2400 = 2400,
Baud4800 = 4800,
Baud9600 = 9600,
Baud19200 = 19200,
Baud38400 = 38400,
Baud57600 = 57600,
Baud76800 = 76800,
Baud115200 = 115200,
Baud230400 = 230400,
Baud460800 = 460800,
Baud921600 = 921600,
Baud1843200 = 1843200
}

}
