using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Sytavio.Bridge.ServiceData
{
    /// <summary>
    /// Defines an object to manage XML documents containing textual information.
    /// It is able to treat the input document as a collection of text documents, each of which can hold any text format.
    /// It uses two new XML tags, <![CDATA[<TextFieldCollection>]]> and <![CDATA[<TextField>]]>, to create the appropriate collection. 
    /// </summary>
    public class XmlTextField
    {
        #region Constants

        /// <summary>
        /// This is the schema used to validate every loaded document. TextFieldCollection may hold
        /// any number of TextField elements, including none, each typed as a plain string.
        /// </summary>
        private const string _SCHEMA_DEFINITIONS = "\r\n<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" elementFormDefault=\"qualified\" attributeFormDefault=\"unqualified\">\r\n" +
            "\t\t<xs:element name=\"TextFieldCollection\" type=\"TextFieldCollection_CT\">\r\n" +
            "\t\t\t<xs:annotation>\r\n" +
            "\t\t\t\t<xs:documentation>Defines the collection of all managed text documents.</xs:documentation>\r\n" +
            "\t\t\t</xs:annotation>\r\n" +
            "\t\t</xs:element>\r\n" +
            "\t\t<xs:complexType name=\"TextFieldCollection_CT\">\r\n" +
            "\t\t\t<xs:annotation>\r\n" +
            "\t\t\t\t<xs:documentation>Defines the schema type definition for the collection of text documents.</xs:documentation>\r\n" +
            "\t\t\t</xs:annotation>\r\n" +
            "\t\t\t<xs:sequence>\r\n" +
            "\t\t\t\t<xs:element name=\"TextField\" type=\"xs:string\" minOccurs=\"0\" maxOccurs=\"unbounded\">\r\n" +
            "\t\t\t\t\t<xs:annotation>\r\n" +
            "\t\t\t\t\t\t<xs:documentation>Defines the content of the defined text document.</xs:documentation>\r\n" +
            "\t\t\t\t\t</xs:annotation>\r\n" +
            "\t\t\t\t</xs:element>\r\n" +
            "\t\t\t</xs:sequence>\r\n" +
            "\t\t</xs:complexType>\r\n" +
            "\t</xs:schema>\r\n";

        private const string _TEXTFIELD_COLLECTION_NAME = "TextFieldCollection";
        private const string _TEXTFIELD_NAME = "TextField";
        private const string _TEXTFIELD_XPATH = "//" + _TEXTFIELD_COLLECTION_NAME + "/" + _TEXTFIELD_NAME;

        private const string _TEXTFIELD_CONTENTS_XPATH = _TEXTFIELD_XPATH + "/text()";

        #endregion //Constants
		
		/// <summary>
		/// Defines the managed XML document containing the defined XML structure for text documents.
		/// </summary>
		private XmlDocument m_xmlDocument;

		/// <summary>
		/// Defines the XmlSchema object for the XML documents managed by this class.
		/// </summary>
		private static readonly XmlSchema m_xmlSchema;

        public static bool IsTextXML(string textField)
        {
            bool bRet = false;

            // A null argument throws here rather than returning false.
            string trimmedTextField = textField.Trim();

            // simple test of opening and closing tags
            if (trimmedTextField.StartsWith("<") &&
                trimmedTextField.EndsWith(">"))
            {
                // test for validity
                try
                {
                    // The untrimmed text is parsed. Only XmlTextFieldException maps to false, so
                    // any other exception propagates.
                    XmlTextField xml = new XmlTextField(textField);
                    bRet = true;
                }
                catch (XmlTextFieldException)
                {
                    bRet = false;
                }
            }

            return bRet;
        }

		/// <summary>
		/// Gets the string contents of the managed document.
		/// </summary>
		public string StringContent
		{
			get
			{
				return m_xmlDocument.OuterXml;
			}
		}

		/// <summary>
		/// Retrieves the string representation of each text field within the managed document.
		/// </summary>
		public string[] TextFields
		{
			get
			{
				// Only direct text() children are returned, so a field that holds markup or
				// nothing contributes no entry, and the array indices can differ from the field
				// indices.
				XmlNodeList textFields = m_xmlDocument.SelectNodes(_TEXTFIELD_CONTENTS_XPATH);
                List<string> fldList = new List<string>();
				foreach (XmlNode item in textFields)
				{
					fldList.Add(item.Value);
				}
				return fldList.ToArray();
			}
		}

		/// <summary>
		/// Defines a public property to get whether the private XML schema has been loaded correctly.
		/// </summary>
		public static bool IsSchemaLoaded
		{
			get;
			private set;
		}

        /// <summary>
        /// Defines the Static Constructor of the class.
        /// It reads the private schema definition information to create the private XMLSchema object.
        /// When it ends, the public static property IsSchemaLoaded informs if xs schema is loaded or not.
        /// </summary>
        static XmlTextField()
        {
            try
            {
                m_xmlSchema = XmlSchema.Read(new StringReader(_SCHEMA_DEFINITIONS), null);
                IsSchemaLoaded = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Defines the default constructor. It creates a document containing only the root text field collection item.
        /// </summary>
        public XmlTextField()
        {
            m_xmlDocument = new XmlDocument();
            // With the resolver cleared, external entities and DTDs are never fetched while
            // loading.
            m_xmlDocument.XmlResolver = null;
            m_xmlDocument.Schemas.Add(m_xmlSchema);
            m_xmlDocument.AppendChild(m_xmlDocument.CreateElement(_TEXTFIELD_COLLECTION_NAME));
        }

        /// <summary>
        /// Defines a constructor that allows to build a new instance by using a string that contains xml markup.
        /// </summary>
        /// <param name="content">Contains the xml markup for the new instance.</param>
        public XmlTextField(string content)
        {
            try
            {
                this.m_xmlDocument = new XmlDocument();
                this.m_xmlDocument.XmlResolver = null;
                this.m_xmlDocument.Schemas.Add(m_xmlSchema);
                // This root is replaced by LoadXml. It exists only so the document is never empty
                // before loading.
                this.m_xmlDocument.AppendChild(this.m_xmlDocument.CreateElement(_TEXTFIELD_COLLECTION_NAME));
                // Parse and schema errors are both wrapped in XmlTextFieldException by the catch
                // below.
                this.m_xmlDocument.LoadXml(content);
                Validate();
            }
            catch (Exception ex)
            {
                throw new XmlTextFieldException("It has not been possible to create the XmlTextField object.", ex);
            }
        }

        /// <summary>
        /// Validates the data contained in the managed document against its respective XML Schema.
        /// </summary>
        private void Validate()
        {
            m_xmlDocument.Validate(null);
        }

        /// <summary>
        /// Adds a string content directly into an additional text field.
        /// </summary>
        /// <param name="content">Defines the text to add to the managed collection.</param>
        public void AddTextFieldFromContent(string content)
        {
            XmlElement field = m_xmlDocument.CreateElement(_TEXTFIELD_NAME);
            // The content is stored as plain text. No validation runs after
            // adding.
            field.InnerText = content;
            m_xmlDocument.DocumentElement.AppendChild(field);
        }

        /// <summary>
        /// Opens the named text file, gets the string content and appends it into an additional text field.
        /// </summary>
        /// <param name="fileName">The path and filename to read.</param>
        public void AddTextFieldFromFile(string fileName)
        {
            try
            {
                string content = File.ReadAllText(fileName);
                AddTextFieldFromContent(content);
            }
            catch (Exception ex)
            {
                throw new XmlTextFieldException(string.Format(CultureInfo.CurrentCulture, "It has not been possible to load the '{0}' document.", fileName), ex);
            }
        }

        /// <summary>
        /// Removes the indexed list item from the managed collection of text fields.
        /// </summary>
        /// <param name="index">Defines the item index in the list of text fields to remove. Caution, it is a 0 based index.</param>
        public void RemoveTextField(int index)
        {
            try
            {
                // XPath positions are 1-based, so index 0 selects the first field.
                string xpath = string.Format("{0}[{1}]", _TEXTFIELD_XPATH, index + 1);
                XmlNode toRemove = m_xmlDocument.SelectSingleNode(xpath);
                if (toRemove == null)
                {
                    // A missing index is reported as this exception, wrapped in
                    // XmlTextFieldException, rather than being ignored.
                    throw new NullReferenceException("Invalid item instance to remove.");
                }
                toRemove.ParentNode.RemoveChild(toRemove);
            }
            catch (Exception ex)
            {
                throw new XmlTextFieldException("It has not been possible to remove the defined indexed item.", ex);
            }
        }	
    }
}
