/*
 * Defines the code-241 request with no data bytes. A correct body ends where the MacsMessage
 * fields end, and DataIndex gives that position to subclasses.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
  public class SW_ID_2_request : MacsMessage
  {
    public SW_ID_2_request(byte[] body)
      : base(body)
    {
    }

    public SW_ID_2_request()
      : this(new byte[DataIndex + DataLength])
    {
      OperatingCode = 241;
      Control = (byte)ControlEnum.Request;
    }

    public static new int DataIndex
    {
      get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
    }

    public static new int DataLength
    {
      get { return 0; }
    }

    public override bool CorrectBodyLength
    {
      get
      {
        return Length == DataIndex + DataLength;
      }
    }
  }
}
