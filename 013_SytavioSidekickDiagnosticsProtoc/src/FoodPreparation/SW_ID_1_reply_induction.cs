/*
 * Extends the code-240 reply with two more bytes, ZC_INFO_1 and ZC_INFO_2, placed after CHAR_1 to
 * CHAR_4, which keep their inherited offsets.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
  public class SW_ID_1_reply_induction : SW_ID_1_reply
  {
    public SW_ID_1_reply_induction(byte[] body)
      : base(body)
    {
    }

    public SW_ID_1_reply_induction()
      : this(new byte[DataIndex + DataLength])
    {
      OperatingCode = 240;
      Control = (byte)ControlEnum.Reply;
    }

    [MessageField(typeof(SW_ID_1_reply_induction), 0)]
    public virtual byte ZC_INFO_1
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

    [MessageField(typeof(SW_ID_1_reply_induction), 1)]
    public virtual byte ZC_INFO_2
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

    /// <summary>
    /// For example, if the base reply's characters sit at N to N + 3, this returns N + 4. The
    /// parameterless constructor then allocates N + 6 bytes, and only a body of exactly that length
    /// passes CorrectBodyLength.
    /// </summary>
    public static new int DataIndex
    {
      get { return SW_ID_1_reply.DataIndex + SW_ID_1_reply.DataLength; }
    }

    public static new int DataLength
    {
      get { return 2; }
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
