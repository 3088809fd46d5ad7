namespace Sytavio.Bridge.Algorithms.Legacy
{
    /// <summary>
    /// Index of the DAAS communication test algorithm (DaasAPI.MachineConnectionIdx) used to
    /// connect a Brontus board: it answers as an EWM06-2 board, which connects with index 0.
    /// </summary>
    public enum BrontusConnectionCode : byte
    {
        EWM06_2 = 0
    }
}
