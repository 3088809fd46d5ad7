using System;
using System.Linq;
using System.Text;

namespace Sytavio.MIT.Interfaces.Advanced
{
	public class MachineConnectionResult
	{
		public CTI.Daas.ConnectionTestResult Result { get; set; }
		public string IdString { get; set; }
	}
  
  public class BootActivationSelectBoard
  {
    public CTI.Daas.BootActivationBoardSelectionResult Code { get; set; }
    public UInt16 BufferSize { get; set; }
  }


  public class SelectBoardResult
  {
    public CTI.Daas.GeneralResult Code { get; set; }
    public UInt16 BufferSize { get; set; }
  }

  public class SendCommandResult
  {
    public CTI.Daas.GeneralResult Result { get; set; }
    public byte[] AdditionalData { get; set; }
  }

  public class SendStreamResult 
  {
    /// <summary>
    /// Holds the outcome of one stream write, including the pointer values where a flash error
    /// occurred and where the last write succeeded.
    /// </summary>
    public SendStreamResult(CTI.Daas.GeneralResult result, CTI.Daas.ProcessResult errorCode, UInt16 writtenBytesCount, Byte streamProgrammingMaxByteTime, UInt16 pointerLocationWithFlashError, UInt16 pointerLastSuccesfullLocation)
    {
      Result = result;
      ErrorCode = errorCode;
      WrittenBytesCount = writtenBytesCount;
      StreamProgrammingMaxByteTime = streamProgrammingMaxByteTime;
      PointerLocationWithFlashError = pointerLocationWithFlashError;
      PointerLastSuccesfullLocation = pointerLastSuccesfullLocation;
    }

    /// <summary>
    /// Defaults to success: DAAS_OK, NO_ERROR, and all counters zero.
    /// </summary>
    public SendStreamResult()
      :this(CTI.Daas.GeneralResult.DAAS_OK, CTI.Daas.ProcessResult.NO_ERROR, 0, 0, 0, 0)
    {
      
    }

    public CTI.Daas.GeneralResult Result { get; set; }
    public CTI.Daas.ProcessResult ErrorCode { get; set; }
    public UInt16 WrittenBytesCount { get; set; }
    public Byte  StreamProgrammingMaxByteTime { get; set; }
    public UInt16  PointerLocationWithFlashError { get; set; }
    public UInt16 PointerLastSuccesfullLocation { get; set; }

    /// <summary>
    /// Lists every public property as Name=value; with ordering taken from reflection.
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
    public SendReadResult(CTI.Daas.GeneralResult result, byte[] readBytes)
    {
      Result = result;
      ReadBytes = readBytes;
    }

    public CTI.Daas.GeneralResult Result{ get; set; }
    public byte[] ReadBytes{ get; set; }
  }
}
