namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// Byte values of the control field, as the Instantiator registers them per opcode.
    /// </summary>
    public enum ControlEnum : byte
    {
        Set = 0x00,
        MEMORYResult = 0x01,
        Request = 0x02,
        Reply = 0x03,
        MEMORYSet = 0x30,
    }
}
