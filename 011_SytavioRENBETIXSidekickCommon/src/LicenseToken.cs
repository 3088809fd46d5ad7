using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represents an XML token containing all information about the license
	/// </summary>
	public class LicenseToken
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseToken()
		{
			// All strings start empty rather than null. userName is set through the field, which
			// has the same effect as the plain setter.
			LicenseKeyID = Guid.Empty;
			LicenseProduct = string.Empty;
			LicenseNumber = string.Empty;
			userName = string.Empty;
			activationIdentifiers = new List<ActivationIdentifier>();
			// new DateTime(0, Utc) is 0001-01-01T00:00:00Z, one day before the DefaultValue on
			// ExpirationDate, so a fresh token still writes its expiration attribute.
			ExpirationDate = new DateTime(0, DateTimeKind.Utc);
			LicenseStatus = LicenseStatus.Undefined;
			ActivationCount = 0;
			AllowedActivations = 1;
			LicenseActivationID = Guid.Empty;
		}

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseToken(LicenseToken sourceLicenseToken)
			: this()
		{
			LicenseKeyID = sourceLicenseToken.LicenseKeyID;
			LicenseProduct = sourceLicenseToken.LicenseProduct;
			LicenseNumber = sourceLicenseToken.LicenseNumber;
			UserName = sourceLicenseToken.UserName;
			ActivationIdentifiers.Clear();
			// References are copied, so both tokens share the same ActivationIdentifier objects. A
			// change made through either token shows in both. A null source throws
			// NullReferenceException.
			ActivationIdentifiers.AddRange(sourceLicenseToken.ActivationIdentifiers);
			ExpirationDate = sourceLicenseToken.ExpirationDate;
			LicenseStatus = sourceLicenseToken.LicenseStatus;
			ActivationCount = sourceLicenseToken.ActivationCount;
			AllowedActivations = sourceLicenseToken.AllowedActivations;
			LicenseActivationID = sourceLicenseToken.LicenseActivationID;
		}

		#endregion

		#region Properties

		private Guid licenseKeyID;
		/// <summary>
		/// The License Key ID within the CORE database.
		/// </summary>
		public Guid LicenseKeyID
		{
			get { return licenseKeyID; }
			set { licenseKeyID = value; }
		}

		private Guid licenseActivationID;
		/// <summary>
		/// The License Activation Guid within the CORE database that updates the License Key table.
		/// </summary>
		public Guid LicenseActivationID
		{
			get { return licenseActivationID; }
			set { licenseActivationID = value; }
		}

		private string licenseProduct;
		/// <summary>
		/// The licensed product.
		/// </summary>
		public string LicenseProduct
		{
			get { return licenseProduct; }
			set { licenseProduct = value; }
		}

		private string licenseNumber;
		/// <summary>
		/// The LicenseProduct license key number.
		/// </summary>
		public string LicenseNumber
		{
			get { return licenseNumber; }
			// Stored upper-cased, so "abcde-12345" becomes "ABCDE-12345". Digit-only numbers are
			// unchanged, and null throws NullReferenceException.
			set { licenseNumber = value.ToUpperInvariant(); }
		}

		private string userName;
		/// <summary>
		/// The name of a user.
		/// </summary>
		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		private List<ActivationIdentifier> activationIdentifiers;
		/// <summary>
		/// A list of activation identifiers (e.g. IP address, MAC address, etc.).
		/// </summary>
		public List<ActivationIdentifier> ActivationIdentifiers
		{
			// There is no setter. XmlSerializer fills this list by adding to the instance the
			// constructor created.
			get { return activationIdentifiers; }
		}

		private DateTime expirationDate;
		/// <summary>
		/// The license expiration date.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute, DefaultValue(typeof(DateTime), "0001-01-02T00:00:00Z")]
		public DateTime ExpirationDate
		{
			// XmlSerializer omits the attribute when the value equals 0001-01-02T00:00:00Z. On
			// reading, a missing attribute leaves the constructor's 0001-01-01 value.
			get { return expirationDate; }
			set { expirationDate = value; }
		}

		private LicenseStatus licenseStatus;
		/// <summary>
		/// The current license status.
		/// </summary>
        public LicenseStatus LicenseStatus
		{
            get { return licenseStatus; }
            set { licenseStatus = value; }
		}

		private int activationCount;
		/// <summary>
		/// The current number of activations.
		/// </summary>
		public int ActivationCount
		{
			get { return activationCount; }
			set { activationCount = value; }
		}

		private int allowedActivations;
		/// <summary>
		/// The number of allowed activations.
		/// </summary>
		public int AllowedActivations
		{
			get { return allowedActivations; }
			set { allowedActivations = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Serializes the specified LicenseToken object to XML.
		/// </summary>
		/// <param name="licenseToken">LicenseToken object to be serialized.</param>
		/// <param name="password">Not used.</param>
		/// <returns>The serialized LicenseToken.</returns>
		public static string Serialize(LicenseToken licenseToken, string password)
		{
			byte[] licenseBytes;

			using (MemoryStream licenseStream = new MemoryStream())
			{
				using (StreamWriter licenseWriter = new StreamWriter(licenseStream, Encoding.UTF8))
				{
					// Serialize the LicenseToken
					XmlSerializer xmlSerializer = new XmlSerializer(licenseToken.GetType());
					xmlSerializer.Serialize(licenseWriter, licenseToken);
					// Flush pushes buffered text into the stream before ToArray. Without it, the
					// array could be empty or cut short.
					licenseWriter.Flush();

					licenseBytes = licenseStream.ToArray();
					licenseWriter.Close();
				}
				licenseStream.Close();
			}

			// StreamWriter with Encoding.UTF8 writes a byte order mark, so the returned string
			// begins with U+FEFF. The StreamReader in Deserialize detects and drops it.
			return Encoding.UTF8.GetString(licenseBytes);
		}

		/// <summary>
		/// Deserializes the specified XML LicenseToken
		/// </summary>
		/// <param name="licenseTokenXml">License Token XML string.</param>
		/// <param name="password">Not used.</param>
		/// <returns>The deserialized LicenseToken.</returns>
		public static LicenseToken Deserialize(string licenseTokenXml, string password)
		{
			LicenseToken licenseToken;

			using (MemoryStream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(licenseTokenXml)))
			{
				using (StreamReader licenseReader = new StreamReader(licenseStream))
				{
					// Deserialize the LicenseToken from XML
					XmlSerializer xmlDeserializer = new XmlSerializer(typeof(LicenseToken));
					// With DTD processing prohibited, a document containing a DOCTYPE fails. The
					// null resolver means no external reference is fetched.
					XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
					try
					{
						using (XmlReader xmlReader = XmlReader.Create(licenseReader, readerSettings))
						{
							licenseToken = xmlDeserializer.Deserialize(xmlReader) as LicenseToken;
						}
					}
					catch (InvalidOperationException exception)
					{
						// XmlSerializer wraps parse errors, including an empty string or a wrong
						// root element, in InvalidOperationException, and these become
						// LicenseTokenException with the original inside. A null licenseTokenXml
						// fails earlier with ArgumentNullException.
						throw new LicenseTokenException("The LicenseToken is not valid", exception);
					}
				}
				licenseStream.Close();
			}

			return licenseToken;
		}

		#endregion
	}
}
