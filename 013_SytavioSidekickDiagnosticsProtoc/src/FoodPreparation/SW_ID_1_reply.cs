/*
 * Lays out a four-byte reply for operating code 240 directly after the MacsMessage fields, with
 * one byte property per character slot, CHAR_1 to CHAR_4.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
  public class SW_ID_1_reply : MacsMessage
  {
    public SW_ID_1_reply(byte[] body)
      : base(body)
    {
    }

    /// <summary>
    /// Sizes the array to end at DataIndex + 4, so the new message passes CorrectBodyLength, which
    /// demands an exact length.
    /// </summary>
    public SW_ID_1_reply()
      : this(new byte[DataIndex + DataLength])
    {
      OperatingCode = 240;
      Control = (byte)ControlEnum.Reply;
    }

    [MessageField(typeof(SW_ID_1_reply), 0)]
    public virtual byte CHAR_1
    {
      get
      {
        return Body[DataIndex];
      }
      set
      {
        Body[DataIndex] = value;
      }
    }

    [MessageField(typeof(SW_ID_1_reply), 1)]
    public virtual byte CHAR_2
    {
      get
      {
        return Body[DataIndex + 1];
      }
      set
      {
        Body[DataIndex + 1] = value;
      }
    }

    [MessageField(typeof(SW_ID_1_reply), 2)]
    public virtual byte CHAR_3
    {
      get
      {
        return Body[DataIndex + 2];
      }
      set
      {
        Body[DataIndex + 2] = value;
      }
    }

    [MessageField(typeof(SW_ID_1_reply), 3)]
    public virtual byte CHAR_4
    {
      get
      {
        return Body[DataIndex + 3];
      }
      set
      {
        Body[DataIndex + 3] = value;
      }
    }

    /// <summary>
    /// Static and hiding the base member. Subclasses add this class's DataLength to it to place
    /// their own fields after the four characters.
    /// </summary>
    public static new int DataIndex
    {
      get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
    }

    public static new int DataLength
    {
      get { return 4; }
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
