/*
 * Plain result holders for appliance operations: a connection test with the board's id string,
 * boot-activation and board-selection codes with a buffer size, a command result with extra bytes,
 * a stream-write outcome and a read result. Only SendStreamResult has behaviour: a parameterless
 * constructor defaulting to success, and a ToString that dumps its properties.
 */
using System;
using System.Linq;
using System.Text;

namespace Sytavio.MIT.Interfaces.Advanced
{
	public class MachineConnectionResult
	{
		public Sytavio.RENBETIX.Daas.ConnectionTestResult Result { get; set; }
		public string IdString { get; set; }
	}
  
  public class BootActivationSelectBoard
  {
    public Sytavio.RENBETIX.Daas.BootActivationBoardSelectionResult Code { get; set; }
    public UInt16 BufferSize { get; set; }
  }


  public class SelectBoardResult
  {
    public Sytavio.RENBETIX.Daas.GeneralResult Code { get; set; }
    public UInt16 BufferSize { get; set; }
  }

  public class SendCommandResult
  {
    public Sytavio.RENBETIX.Daas.GeneralResult Result { get; set; }
    public byte[] AdditionalData { get; set; }
  }

  public class SendStreamResult 
  {
    /// <summary>
    /// Takes every field in one call; the parameterless overload chains here with success values.
    /// </summary>
    public SendStreamResult(Sytavio.RENBETIX.Daas.GeneralResult result, Sytavio.RENBETIX.Daas.ProcessResult errorCode, UInt16 writtenBytesCount, Byte streamProgrammingMaxByteTime, UInt16 pointerLocationWithFlashError, UInt16 pointerLastSuccesfullLocation)
    {
      Result = result;
      ErrorCode = errorCode;
      WrittenBytesCount = writtenBytesCount;
      StreamProgrammingMaxByteTime = streamProgrammingMaxByteTime;
      PointerLocationWithFlashError = pointerLocationWithFlashError;
      PointerLastSuccesfullLocation = pointerLastSuccesfullLocation;
    }

    /// <summary>
    /// Defaults to success: DAAS_OK, PROCESS_NOTHING, and all counters zero.
    /// </summary>
    public SendStreamResult()
      :this(Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK, Sytavio.RENBETIX.Daas.ProcessResult.PROCESS_NOTHING, 0, 0, 0, 0)
    {
      
    }

    public Sytavio.RENBETIX.Daas.GeneralResult Result { get; set; }
    public Sytavio.RENBETIX.Daas.ProcessResult ErrorCode { get; set; }
    public UInt16 WrittenBytesCount { get; set; }
    public Byte  StreamProgrammingMaxByteTime { get; set; }
    public UInt16  PointerLocationWithFlashError { get; set; }
    public UInt16 PointerLastSuccesfullLocation { get; set; }

    /// <summary>
    /// Lists every public property through reflection as Name=value followed by "; ", trailing
    /// separator included, for example "WrittenBytesCount=0; ". Reflection does not promise
    /// property order.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties())
      {
        sb.Append(pi.Name);
        sb.Append("=");
        sb.Append(Convert.ToString(pi.GetValue(this,null)));
        sb.Append("; ");
      }
      return sb.ToString();
    }

  }

  public class SendReadResult
  {
    /// <summary>
    /// The byte array reference is stored as passed, so later changes made by the caller show
    /// through.
    /// </summary>
    public SendReadResult(Sytavio.RENBETIX.Daas.GeneralResult result, byte[] readBytes)
    {
      Result = result;
      ReadBytes = readBytes;
    }

    public Sytavio.RENBETIX.Daas.GeneralResult Result{ get; set; }
    public byte[] ReadBytes{ get; set; }
  }
}
