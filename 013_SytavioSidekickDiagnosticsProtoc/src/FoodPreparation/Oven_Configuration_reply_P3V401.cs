/*
 * Gives typed read and write access to eight data bytes of an oven configuration reply, placed in
 * the same body array right after the fields of Oven_Configuration_reply. Four plain bytes and the
 * two CRC bytes are read by direct index. Data bytes 4 and 5 go through MISC_1_Mask and
 * MISC_2_Mask, which the constructor builds once over the body and which map single bits to
 * two-valued enums. The static DataIndex and DataLength hide the base ones, so every offset here
 * counts from where the base fields end. The parameterless constructor sizes a new array for the
 * whole chain.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
  using System;

  using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

  public class Oven_Configuration_reply_P3V401 : Oven_Configuration_reply
  {
    /// <summary>
    /// Created once per message from Body in the constructor. The MISC_1 and MISC_2 properties
    /// return these instances and have no setters, so bits are changed only through the mask's own
    /// properties.
    /// </summary>
    private MISC_1_Mask m_MISC_1;
    private MISC_2_Mask m_MISC_2;

    public Oven_Configuration_reply_P3V401(byte[] body)
      : base(body)
    {
      // Runs after base(body), so Body is already set. Both masks index the whole array at the
      // absolute offsets DataIndex + 4 and DataIndex + 5, not a slice of it.
      m_MISC_1 = new MISC_1_Mask(Body);
      m_MISC_2 = new MISC_2_Mask(Body);
    }

    /// <summary>
    /// Builds an empty reply of exact length. If Oven_Configuration_reply's fields end at offset N,
    /// the array is N + 8 bytes and CorrectBodyLength holds. It then sets operating code 26 and the
    /// reply control value.
    /// </summary>
    public Oven_Configuration_reply_P3V401()
      : this(new byte[DataIndex + DataLength])
    {
      OperatingCode = 26;
      Control = (byte)ControlEnum.Reply;
    }

    /// <summary>
    /// Across this class, the attribute's second argument equals the byte offset from DataIndex, 0
    /// through 7.
    /// </summary>
    [MessageField(typeof(Oven_Configuration_reply_P3V401), 0)]
    public virtual byte cf_on_cav1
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

    [MessageField(typeof(Oven_Configuration_reply_P3V401), 1)]
    public virtual byte cf_on_cav2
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

    [MessageField(typeof(Oven_Configuration_reply_P3V401), 2)]
    public virtual byte cf_off_cav1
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

    [MessageField(typeof(Oven_Configuration_reply_P3V401), 3)]
    public virtual byte cf_off_cav2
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
    /// Byte 4 has no raw accessor and is read or written only bit by bit through this mask.
    /// </summary>
    [MessageField(typeof(Oven_Configuration_reply_P3V401), 4)]
    public virtual MISC_1_Mask MISC_1
    {
      get
      {
        return m_MISC_1;
      }
    }

    [MessageField(typeof(Oven_Configuration_reply_P3V401), 5)]
    public virtual MISC_2_Mask MISC_2
    {
      get
      {
        return m_MISC_2;
      }
    }

    /// <summary>
    /// These accessors only move the stored bytes; nothing in this class computes or checks a CRC
    /// over the other fields.
    /// </summary>
    [MessageField(typeof(Oven_Configuration_reply_P3V401), 6)]
    public virtual byte CRC_High
    {
      get
      {
        return Body[DataIndex + 6];
      }
      set
      {
        Body[DataIndex + 6] = value;
      }
    }

    [MessageField(typeof(Oven_Configuration_reply_P3V401), 7)]
    public virtual byte CRC_Low
    {
      get
      {
        return Body[DataIndex + 7];
      }
      set
      {
        Body[DataIndex + 7] = value;
      }
    }

    /// <summary>
    /// Static and hiding the base value, so members here resolve to the end of
    /// Oven_Configuration_reply's fields while base-class members keep their own offsets.
    /// </summary>
    public static new int DataIndex
    {
      get { return Oven_Configuration_reply.DataIndex + Oven_Configuration_reply.DataLength; }
    }

    public static new int DataLength
    {
      get { return 8; }
    }

    /// <summary>
    /// Requires an exact match, so a body sized only for the base reply, or one with trailing
    /// bytes, fails.
    /// </summary>
    public override bool CorrectBodyLength
    {
      get
      {
        return Length == DataIndex + DataLength;
      }
    }

    /// <summary>
    /// Interprets data byte 4 as eight one-bit flags, bits 7 down to 0. Each flag is exposed as an
    /// enum whose two values are 0 and 1.
    /// </summary>
    public class MISC_1_Mask : BitInterpretation
    {
      public enum COOLING_FAN_CTRL_Enum : byte
      {
        TEMPERATURE_CTRL_COOLING_FAN = 0,
        TIME_CTRL_COOLING_FAN = 1,
      }

      public enum FOODPROBE_MODULE_Enum : byte
      {
        NO_FOOD_PROBE_MODULE_CONNECT = 0,
        FOOD_PROBE_MODULE_CONNECT = 1,
      }

      public enum HOB_COOLING_FAN_CTRL_Enum : byte
      {
        HOB_POWER_BOARD_COOLING_DISABLED = 0,
        HOB_POWER_BOARD_COOLING_ENABLED = 1,
      }

      public enum MAGNETRON_COOLING_FAN_Enum : byte
      {
        ONLY_ONE_COOLING_FAN = 0,
        MAGNETRON_COOLING_FAN = 1,
      }

      public enum MAGNETRON_DISABLE_TYPE_Enum : byte
      {
        NO_POWER_LIMITATION = 0,
        POWER_LIMITATION = 1,
      }

      public enum MICROWAVE_OVEN_Enum : byte
      {
        NO_MICROWAVE_FUNCTION = 0,
        MICROWAVE = 1,
      }

      public enum PROFI_STEAM_TYPE_Enum : byte
      {
        STROMBOLI = 0,
        ETNA = 1,
      }

      public enum STEAM_OVEN_TYPE_Enum : byte
      {
        WET_STEAM_OVEN = 0,
        HOT_STEAM_OVEN = 1,
      }

      public MISC_1_Mask(byte[] contents)
        : base(contents)
      {
      }

      /// <summary>
      /// MessageField(n) matches bit n. Passing the same bit number twice to GetMultiBit selects
      /// just that bit, and the setter casts the enum to Byte before writing it back.
      /// </summary>
      [MessageField(7)]
      public virtual COOLING_FAN_CTRL_Enum COOLING_FAN_CTRL
      {
        get { return (COOLING_FAN_CTRL_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 7, 7); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 7, 7, (Byte)value); }
      }

      [MessageField(6)]
      public virtual HOB_COOLING_FAN_CTRL_Enum HOB_COOLING_FAN_CTRL
      {
        get { return (HOB_COOLING_FAN_CTRL_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 6, 6); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 6, 6, (Byte)value); }
      }

      [MessageField(5)]
      public virtual MICROWAVE_OVEN_Enum MICROWAVE_OVEN
      {
        get { return (MICROWAVE_OVEN_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 5, 5); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 5, 5, (Byte)value); }
      }

      [MessageField(4)]
      public virtual MAGNETRON_COOLING_FAN_Enum MAGNETRON_COOLING_FAN
      {
        get { return (MAGNETRON_COOLING_FAN_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 4, 4); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 4, 4, (Byte)value); }
      }

      [MessageField(3)]
      public virtual MAGNETRON_DISABLE_TYPE_Enum MAGNETRON_DISABLE_TYPE
      {
        get { return (MAGNETRON_DISABLE_TYPE_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 3, 3); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 3, 3, (Byte)value); }
      }

      [MessageField(2)]
      public virtual FOODPROBE_MODULE_Enum FOODPROBE_MODULE
      {
        get { return (FOODPROBE_MODULE_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 2, 2); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 2, 2, (Byte)value); }
      }

      [MessageField(1)]
      public virtual STEAM_OVEN_TYPE_Enum STEAM_OVEN_TYPE
      {
        get { return (STEAM_OVEN_TYPE_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 1, 1); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 1, 1, (Byte)value); }
      }

      [MessageField(0)]
      public virtual PROFI_STEAM_TYPE_Enum PROFI_STEAM_TYPE
      {
        get { return (PROFI_STEAM_TYPE_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 0, 0); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 4, 0, 0, (Byte)value); }
      }
    }

    /// <summary>
    /// Interprets data byte 5. Only bits 3 down to 0 are mapped, so bits 4 to 7 have no property
    /// here.
    /// </summary>
    public class MISC_2_Mask : BitInterpretation
    {
      /// <summary>
      /// The three triac enums invert the sense of the MISC_1 flags: bit value 0 means detection is
      /// enabled and 1 means it is disabled.
      /// </summary>
      public enum SCDETECTION_TRIAC_1_Enum : byte
      {
        SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
        SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
      }

      public enum SCDETECTION_TRIAC_2_Enum : byte
      {
        SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
        SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
      }

      public enum SCDETECTION_TRIAC_3_Enum : byte
      {
        SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
        SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
      }

      public enum WATER_LEVEL_IN_DRAWER_SENSOR_TYPE_Enum : byte
      {
        CONDUCTIVE = 0,
        REED = 1,
      }

      public MISC_2_Mask(byte[] contents)
        : base(contents)
      {
      }

      [MessageField(3)]
      public virtual WATER_LEVEL_IN_DRAWER_SENSOR_TYPE_Enum WATER_LEVEL_IN_DRAWER_SENSOR_TYPE
      {
        // Uses DataIndex + 5 where MISC_1 uses DataIndex + 4, so the two masks never touch the
        // same byte.
        get { return (WATER_LEVEL_IN_DRAWER_SENSOR_TYPE_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 3, 3); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 3, 3, (Byte)value); }
      }

      [MessageField(2)]
      public virtual SCDETECTION_TRIAC_3_Enum SCDETECTION_TRIAC_3
      {
        get { return (SCDETECTION_TRIAC_3_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 2, 2); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 2, 2, (Byte)value); }
      }

      [MessageField(1)]
      public virtual SCDETECTION_TRIAC_2_Enum SCDETECTION_TRIAC_2
      {
        get { return (SCDETECTION_TRIAC_2_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 1, 1); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 1, 1, (Byte)value); }
      }

      [MessageField(0)]
      public virtual SCDETECTION_TRIAC_1_Enum SCDETECTION_TRIAC_1
      {
        get { return (SCDETECTION_TRIAC_1_Enum)Contents.GetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 0, 0); }
        set { Contents.SetMultiBit(Oven_Configuration_reply_P3V401.DataIndex + 5, 0, 0, (Byte)value); }
      }
    }
  }
}
