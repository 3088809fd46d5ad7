namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// #PORT_NOT_AVAILABLE if port setup is impossible;
/// #DAAS_SETUP if the DaaS was answered from
/// #DAAS_NOT_SETUP if the DaaS was not answered
/// </summary>
public enum PortTestResult
{
/// <summary>
/// The setup codes 30 and 31 are apart from 0, so a port failure is not mistaken for a board
/// answer.
/// </summary>
PORT_NOT_AVAILABLE = 0,
DAAS_SETUP = 30,
DAAS_NOT_SETUP = 31
}
}
