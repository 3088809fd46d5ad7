/*
 * Keeps a list of text strings inside an XML document whose root is TextFieldCollection and whose
 * children are TextField elements. The schema is parsed once in the static constructor and
 * attached to every instance's document. An instance starts empty or is loaded from a string or
 * stream and then validated against that schema. Fields are added from text or a file, removed by
 * zero-based position, and read back as strings, UTF-8 memory streams or the whole serialized
 * document. Failures in loading, file reading and removal are rethrown as XmlTextFieldException
 * with the original error kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Sytavio.RENBETIX.Motorola
{
    public class XmlTextField
    {
        /// <summary>
        /// Allows zero or more string-typed TextField elements, in sequence, under a single
        /// TextFieldCollection root.
        /// </summary>
        const string _SCHEMA_DEFINITIONS =
            @"
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"" elementFormDefault=""qualified"" attributeFormDefault=""unqualified"">
		<xs:element name=""TextFieldCollection"" type=""TextFieldCollection_CT"">
			<xs:annotation>
				<xs:documentation>Defines the collection of all managed text documents.</xs:documentation>
			</xs:annotation>
		</xs:element>
		<xs:complexType name=""TextFieldCollection_CT"">
			<xs:annotation>
				<xs:documentation>Defines the schema type definition for the collection of text documents.</xs:documentation>
			</xs:annotation>
			<xs:sequence>
				<xs:element name=""TextField"" type=""xs:string"" minOccurs=""0"" maxOccurs=""unbounded"">
					<xs:annotation>
						<xs:documentation>Defines the content of the defined text document.</xs:documentation>
					</xs:annotation>
				</xs:element>
			</xs:sequence>
		</xs:complexType>
	</xs:schema>
";

        const string _TEXTFIELD_COLLECTION_NAME = "TextFieldCollection";
        const string _TEXTFIELD_NAME = "TextField";
        const string _TEXTFIELD_XPATH = "//TextFieldCollection/TextField";
        /// <summary>
        /// Selects the text nodes inside each TextField rather than the elements, so an empty
        /// TextField contributes nothing to the read-back arrays.
        /// </summary>
        const string _TEXTFIELD_CONTENTS_XPATH = "//TextFieldCollection/TextField/text()";

        XmlDocument m_xmlDocument;
        /// <summary>
        /// Stays null if the static constructor fails to parse the schema; IsSchemaLoaded reports
        /// which case happened.
        /// </summary>
        private static readonly XmlSchema m_xmlSchema;

        /// <summary>
        /// A quick shape test, not a parse: after trimming, the text must begin with '&lt;' and end
        /// with '&gt;', so "  &lt;a/&gt; " passes and "a&lt;b&gt;" does not.
        /// </summary>
        public static Boolean IsTextXML(String textField)
        {
            Boolean retValue = false;

            // A null argument throws NullReferenceException here, since Trim is called on it
            // directly.
            String value = textField.Trim();

            if (value.StartsWith("<") && value.EndsWith(">"))
            {
                retValue = true;
            }
            
            return retValue;
        }

        public String StringContent
        {
            get
            {
                // Serializes the entire document, root element included, as one XML string.
                return m_xmlDocument.OuterXml;
            }
        }

        /// <summary>
        /// Because it reads text nodes, the array can be shorter than the number of TextField
        /// elements when some of them are empty.
        /// </summary>
        public String[] TextFields
        {
            get
            {
                XmlNodeList xmlNodeList = m_xmlDocument.SelectNodes(_TEXTFIELD_CONTENTS_XPATH);
                List<String> textFields = new List<String>();

                foreach (XmlNode elem in xmlNodeList)
                    textFields.Add(elem.Value);

                return textFields.ToArray();
            }
        }

        /// <summary>
        /// Each call builds new MemoryStream objects positioned at 0 over the UTF-8 bytes of one
        /// field; the caller owns and disposes them.
        /// </summary>
        public Stream[] TextFieldStreams
        {
            get
            {
                XmlNodeList xmlNodeList = m_xmlDocument.SelectNodes(_TEXTFIELD_CONTENTS_XPATH);
                List<String> textFields = new List<String>();

                foreach (XmlNode elem in xmlNodeList)
                    textFields.Add(elem.Value);

                List<Stream> textFieldStreams = new List<Stream>(textFields.Count);
                foreach (String item in textFields)
                {
                    Byte[] data = Encoding.UTF8.GetBytes(item);
                    MemoryStream ms = new MemoryStream(data);
                    textFieldStreams.Add(ms);
                }

                return textFieldStreams.ToArray();
            }
        }

        public static Boolean IsSchemaLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Any parse error is swallowed, leaving m_xmlSchema null and IsSchemaLoaded false instead
        /// of failing type initialization.
        /// </summary>
        static XmlTextField()
        {
            // I load the common schema for all text fields documents
            try
            {
                m_xmlSchema = XmlSchema.Read(new StringReader(_SCHEMA_DEFINITIONS), null);
                IsSchemaLoaded = true;
            }
            catch { }
        }

        public XmlTextField()
        {
            m_xmlDocument = new XmlDocument();
            m_xmlDocument.Schemas.Add(m_xmlSchema);
            // The root must exist before AddTextFieldFromContent appends to DocumentElement.
            m_xmlDocument.AppendChild(m_xmlDocument.CreateElement(_TEXTFIELD_COLLECTION_NAME));
        }

        public XmlTextField(String content)
        {
            try
            {
                m_xmlDocument = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading.
                m_xmlDocument.XmlResolver = null;
                m_xmlDocument.Schemas.Add(m_xmlSchema);
                m_xmlDocument.AppendChild(m_xmlDocument.CreateElement(_TEXTFIELD_COLLECTION_NAME));
                m_xmlDocument.LoadXml(content);
                // Validation runs after loading, so content that is well-formed but breaks the
                // schema still fails construction.
                Validate();
            }
            catch (Exception exc)
            {
                throw new XmlTextFieldException("It has not been possible to create the XmlTextField object.", exc);
            }
        }

        /// <summary>
        /// Same steps as the string constructor, but reads the XML from the stream at its current
        /// position.
        /// </summary>
        public XmlTextField(Stream stream)
        {
            try
            {
                m_xmlDocument = new XmlDocument();
                m_xmlDocument.XmlResolver = null;
                m_xmlDocument.Schemas.Add(m_xmlSchema);
                m_xmlDocument.AppendChild(m_xmlDocument.CreateElement(_TEXTFIELD_COLLECTION_NAME));
                m_xmlDocument.Load(stream);
                Validate();
            }
            catch (Exception exc)
            {
                throw new XmlTextFieldException("It has not been possible to create the XmlTextField object.", exc);
            }
        }

        private void Validate()
        {
            // With a null handler, XmlDocument.Validate throws an XmlSchemaValidationException on
            // a schema error instead of reporting it to a callback.
            m_xmlDocument.Validate(null);
        }

        /// <summary>
        /// No validation runs here; the new element is appended as the last child, so it becomes
        /// the highest index for RemoveTextField.
        /// </summary>
        public void AddTextFieldFromContent(String content)
        {
            XmlElement textFieldNode = m_xmlDocument.CreateElement(_TEXTFIELD_NAME);
            // Content is stored as plain text; '<' and '&' are escaped when serialized.
            textFieldNode.InnerText = content;
            m_xmlDocument.DocumentElement.AppendChild(textFieldNode);
        }

        public void AddTextFieldFromFile(string fileName)
        {
            try
            {
                // File.ReadAllText detects a byte-order mark and otherwise reads as UTF-8; any
                // error, such as a missing file, goes to the catch below.
                String content = File.ReadAllText(fileName);
                AddTextFieldFromContent(content);
            }
            catch (Exception exc)
            {
                // The file name is put into the message using the current culture.
                throw new XmlTextFieldException(string.Format(CultureInfo.CurrentCulture,
                                                              "It has not been possible to load the '{0}' document.", fileName),
                                                exc);
            }
        }

        /// <summary>
        /// The index is zero-based and counts TextField elements in document order.
        /// </summary>
        public void RemoveTextField(int index)
        {
            try
            {
                // XPath positions start at 1, so index 0 becomes
                // "//TextFieldCollection/TextField[1]"; a negative index such as -1 becomes "[0]",
                // which matches nothing.
                String nodeIndex = _TEXTFIELD_XPATH + "[" + (index + 1) + "]";
                XmlNode node = m_xmlDocument.SelectSingleNode(nodeIndex);
                // A missing node is raised explicitly so that the catch below wraps it in the same
                // exception type as any other failure.
                if (node == null) throw new NullReferenceException("Invalid item instance to remove.");
                node.ParentNode.RemoveChild(node);
            }
            catch (Exception exc)
            {
                throw new XmlTextFieldException("It has not been possible to remove the defined indexed item.",
                                                exc);
            }
        }
    }

    public class XmlTextFieldException : Exception
    {
        /// <summary>
        /// The constructor is internal, so instances come only from this assembly, and each one
        /// carries an inner exception.
        /// </summary>
        internal XmlTextFieldException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
