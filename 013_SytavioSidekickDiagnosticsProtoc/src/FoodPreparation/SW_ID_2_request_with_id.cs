/*
 * Appends one byte to the empty code-241 request, chosen through SW_ID_INDEX_Enum.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
  public class SW_ID_2_request_with_id : SW_ID_2_request
  {
    public enum SW_ID_INDEX_Enum : byte
    {
      FW_ID = 0,
      EEPROM_OD = 1,
    }

    public SW_ID_2_request_with_id(byte[] body)
      : base(body)
    {
    }

    public SW_ID_2_request_with_id()
      : this(new byte[DataIndex + DataLength])
    {
      OperatingCode = 241;
      Control = (byte)ControlEnum.Request;
    }

    [MessageField(typeof(SW_ID_2_request_with_id), 0)]
    public virtual SW_ID_INDEX_Enum SW_ID_INDEX
    {
      get
      {
        // The cast is unchecked, so a byte other than 0 or 1 yields an enum value with no name
        // instead of an exception.
        return (SW_ID_INDEX_Enum)Body[DataIndex];
      }
      set
      {
        Body[DataIndex] = (byte)value;
      }
    }

    /// <summary>
    /// Matches SW_ID_2_request's end because that class adds no data. The index byte follows the
    /// MacsMessage fields directly, and a correct body is one byte longer.
    /// </summary>
    public static new int DataIndex
    {
      get { return SW_ID_2_request.DataIndex + SW_ID_2_request.DataLength; }
    }

    public static new int DataLength
    {
      get { return 1; }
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
