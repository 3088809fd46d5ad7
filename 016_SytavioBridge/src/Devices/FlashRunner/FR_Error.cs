namespace Sytavio.Bridge.Devices.FlashRunner
{
    /// <summary>
    /// Result codes of the FR_COMM.dll functions; any value other than RESULT_SUCCESS is an error.
    /// </summary>
    public enum FR_Error : uint
    {
        RESULT_SUCCESS = 0
    }
}
