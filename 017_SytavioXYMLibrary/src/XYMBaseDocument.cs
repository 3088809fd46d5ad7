/*
 * Generic base for documents stored as XML. Each closed type T gets its own serializer, reader and
 * writer settings, and a schema parsed from an embedded resource, all built once by the static
 * constructor. Loading and static validation both go through RetrieveResetStream, which opens the
 * file only when no stream is given and closes only what it opened. Loading does not check the
 * schema. Validation is a separate step: static, on a file or stream, or on an instance, which is
 * serialized back into memory first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public abstract class XYMBaseDocument<T>: XYMBaseEntity where T : XYMBaseDocument<T>
	{
		private static readonly XmlSchema				s_schemaDocument;
		private static XmlWriterSettings				s_writerSettings;
		private static readonly XmlSerializer			s_serializer;
		private static XmlReaderSettings				s_readerSettings;
		/// <summary>
		/// OnValidateEventHandler fills this during Validate, which clears it at its start;
		/// GetDocumentErrors returns a copy.
		/// </summary>
		private List<string>							m_documentErrors;


		/// <summary>
		/// Only Load(string) sets this. Documents loaded from a stream or built in code keep it
		/// null, so calling Save() without arguments throws for them.
		/// </summary>
		[XmlIgnore]
		public string									FileName
		{
			get;
			private set;
		}

		static XYMBaseDocument()
		{
			s_writerSettings = new XmlWriterSettings() { ConformanceLevel = ConformanceLevel.Document, Encoding = Encoding.UTF8, Indent = true, CheckCharacters = true };
			s_serializer = new XmlSerializer(typeof(T));
			s_readerSettings = new XmlReaderSettings() { CheckCharacters = true, ConformanceLevel = ConformanceLevel.Document };
			using (TextReader stringReader = new StringReader(Properties.Resources.XymSchemaDocument))
			using (XmlReader reader = XmlReader.Create(stringReader))
			{
				s_schemaDocument = XmlSchema.Read(reader, null);
			}
		}

		protected XYMBaseDocument()
		{
			m_documentErrors = new List<string>();
		}

		private void									OnValidateEventHandler(object sender, ValidationEventArgs e)
		{
			m_documentErrors.Add(e.Message);
		}

		private static T							Load(string fileName, Stream stream, bool resetStreamPointer)
		{
			T result = default(T);
			bool isStreamGenerated = false;
			try
			{
				// The stream is replaced by a new FileStream only when none was supplied.
				stream = RetrieveResetStream(fileName, stream, resetStreamPointer, out isStreamGenerated);
				using (XmlReader reader = XmlReader.Create(stream, s_readerSettings))
				{
					result = (T)s_serializer.Deserialize(reader);
				}
				return result;
			}
			catch (Exception ex)
			{
				throw new XYMException("It has not been possible to load the document.", ex);
			}
			finally
			{
				// Streams supplied by the caller are left open; only a FileStream opened here is
				// closed.
				if (isStreamGenerated) { stream.Close(); }
			}
		}

		private static bool							ValidateDocument(string fileName, Stream stream, bool resetStreamPointer, out string errorMessage)
		{
			bool result = false;
			bool isStreamGenerated = false;
			errorMessage = null;
			try
			{
				stream = RetrieveResetStream(fileName, stream, resetStreamPointer, out isStreamGenerated);
				using (XmlReader reader = XmlReader.Create(stream))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(reader);
					doc.Schemas.Add(s_schemaDocument);
					try
					{
						// With a null handler, Validate throws on the first schema error, so only
						// that one message is reported, unlike the instance Validate, which
						// collects all of them.
						doc.Validate(null);
						result = true;	// if validate throw and exception, validation fails.
					}
					catch (XmlSchemaValidationException ex)
					{
						errorMessage = ex.Message;
					}
				}
			}
			catch (Exception ex)
			{
				// Any other failure, such as a missing file or malformed XML, also ends as a false
				// result with its message, not as an exception.
				errorMessage = ex.Message;
			}
			finally
			{
				if (isStreamGenerated) { stream.Dispose(); }
			}
			return result;
		}

		private static Stream						RetrieveResetStream(string fileName, Stream stream, bool resetStreamPointer, out bool isStreamGenerated)
		{
			isStreamGenerated = false;
			if (stream == null)
			{
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				isStreamGenerated = true;
			}
			// Resetting requires a seekable stream, because setting Position on a stream that
			// cannot seek throws.
			if (resetStreamPointer) { stream.Position = 0; }
			return stream;
		}


		public static T								Load(string fileName)
		{
			T document = Load(fileName, null, false);
			// Only this overload records FileName.
			document.FileName = fileName;
			return document;
		}

		public static T								Load(Stream stream)
		{
			return Load(stream, false);
		}

		public static T								Load(Stream stream, bool resetStreamPointer)
		{
			return Load(null, stream, resetStreamPointer);
		}

		public static bool							ValidateDocument(Stream stream, out string errorMessage)
		{
			return ValidateDocument(null, stream, false, out errorMessage);
		}

		public static bool							ValidateDocument(Stream stream, bool resetStreamPointer, out string errorMessage)
		{
			return ValidateDocument(null, stream, resetStreamPointer, out errorMessage);
		}

		public static bool							ValidateDocument(string fileName, out string errorMessage)
		{
			return ValidateDocument(fileName, null, false, out errorMessage);
		}

		public string[]								GetDocumentErrors()
		{
			return m_documentErrors.ToArray();
		}

		public bool									Validate()
		{
			m_documentErrors.Clear();
			using (MemoryStream stream = new MemoryStream())
			{
				// The check covers the XML that the serializer produces for the object's current
				// state, not any file on disk.
				s_serializer.Serialize(stream, this);
				stream.Position = 0;
				XmlDocument doc = new XmlDocument();
				doc.Load(stream);
				doc.Schemas.Add(s_schemaDocument);
				doc.Validate(OnValidateEventHandler);
			}
			return m_documentErrors.Count == 0;
		}

		public void									Save()
		{
			// FileName must name a file that already exists; Save(string) does not set FileName.
			if (!File.Exists(FileName)) { throw new XYMException("Current document doesn't provide a valid file name."); }
			Save(FileName);
		}

		public void									Save(string fileName)
		{
			Save(fileName, null);
		}

		public void									Save(string fileName, string documentComment)
		{
			try
			{
				using (XmlWriter writer = XmlWriter.Create(fileName, s_writerSettings))
				{
					// The optional comment is written right after the XML declaration, before the
					// root element.
					writer.WriteStartDocument();
					if (!string.IsNullOrEmpty(documentComment)) { writer.WriteComment(documentComment); }
					s_serializer.Serialize(writer, this);
					writer.WriteEndDocument();
				}
			}
			catch (Exception ex)
			{
				throw new XYMException("It has not been possible to save the document.", ex);
			}
		}
	}
}
