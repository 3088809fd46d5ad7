/*
 * Turns an XYM file, given as a path, byte array or stream, into a ParserReport. The path and
 * byte-array overloads only wrap their input as a stream and pass it on, so all validation and
 * loading happens in the stream overload. Failures are not thrown but recorded in the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

using Sytavio.Libraries.Symbol.Common;
using Sytavio.XYMLibrary;

namespace Sytavio.Libraries.Symbol.XYM
{
  public class XYMParser : IParser
  {
    /// <summary>
    /// Each report receives this same list instance, so reports from one parser share it.
    /// </summary>
    public List<RecognitionException> errors = new List<RecognitionException>();

    #region IParser Members

    public ParserReport Go(string filename)
    {
      // The file closes only after the stream overload has fully loaded the document.
      using (StreamReader reader = new StreamReader(filename))
      {
        return this.Go(reader.BaseStream);
      }
    }

    public ParserReport Go(byte[] fileArray)
    {
      return this.Go(new MemoryStream(fileArray));
    }

    public ParserReport Go(System.IO.Stream fileStream)
    {

      ParserReport report = new ParserReport();

      string parserMessage = String.Empty;
      object result = null;
      Exception exception = null;

      try
      {
        // Does the input file look like an XYM file?
        if (XYMBaseDocument<XYMDocument>.ValidateDocument(fileStream, out parserMessage))
        {
          // ValidateDocument has read the stream to its end, so it is rewound before loading.
          result = XYMBaseDocument<XYMDocument>.Load(fileStream, true);
        }
        else
        {
          // A failed validation is reported like a thrown exception, carrying the validator's
          // message.
          exception = new Exception(parserMessage);
        }
      }
      catch (Exception ex)
      {
        exception = ex;
      }

      // Tag stays null whenever validation or loading failed.
      report.Tag = result;
      report.UnexpectedException = exception;

      report.Errors = this.errors;

      return report;
    }
        #endregion
    }
}
