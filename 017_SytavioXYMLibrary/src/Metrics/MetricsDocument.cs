/*
 * Holds a set of metrics rules that can be read from XML, written as XML, and applied to the
 * instances of an XYMDocument. Load first streams the whole file through a reader that validates
 * against an embedded schema. Only after that does it reopen the file for deserialization.
 * ExtractTemplate writes a sample document through the same shared serializer. CalculateMetrics
 * passes the size of every instance to every rule, and only after the last instance does it ask
 * each rule to compute its groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Sytavio.XYMLibrary;
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary.Metrics
{
	[Serializable]

	[XmlRoot("MetricsDocument", Namespace = "", IsNullable = false)]
	public class MetricsDocument
	{
		/// <summary>
		/// The constructor copies this value into Version; when a file is loaded, the file's
		/// version attribute replaces it.
		/// </summary>
		private const string m_schemaVersion = "1.0";
		internal const string NodeName = "MetricsDocument";
		private static readonly XmlSerializer s_serializer;
		private static readonly XmlSchema s_schemaDocument;

		[XmlAttribute(AttributeName = "version")]
		public string Version
		{
			get; set;
		}

		[XmlArrayItem("Rule")]
		public List<MetricsRule> RuleCollection
		{
			get; set;
		}

		/// <summary>
		/// The constructor does not initialize this, so it stays null unless the XML supplies it.
		/// </summary>
		public MetricsDocumentRef[] MetricsDocumentRefCollection
		{
			get; set;
		}


		/// <summary>
		/// Runs once before the type is first used, so a schema resource that cannot be parsed
		/// fails here and not inside Load.
		/// </summary>
		static MetricsDocument()
		{
			s_serializer = new XmlSerializer(typeof(MetricsDocument));
			XmlSchema schemaDocument = null;
			using (TextReader stringReader = new StringReader(Sytavio.XYMLibrary.Properties.Resources.MetricsDocument))
			{
				schemaDocument = XmlSchema.Read(stringReader, null);
			}
			s_schemaDocument = schemaDocument;
		}

		/// <summary>
		/// A new document has version 1.0 and an empty rule list, so CalculateMetrics on it does
		/// nothing.
		/// </summary>
		public MetricsDocument()
		{
			Version = m_schemaVersion;
			RuleCollection = new List<MetricsRule>();
		}

		public static MetricsDocument Load(string fileName)
		{
			try
			{
				// This is the first pass: with ValidationType.Schema set and no event handler
				// attached, any schema violation throws during Read, so the empty loop either
				// reads the whole file or aborts Load.
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.Schemas.Add(s_schemaDocument);
				settings.ValidationType = ValidationType.Schema;
				using (XmlReader stringReader = XmlReader.Create(fileName, settings))
				{
					while (stringReader.Read());
				}

				MetricsDocument result = null;
				// This second pass reopens the file without validation settings, so the file is
				// read twice, and deserialization only happens for files that passed the first
				// pass.
				using (XmlReader reader = XmlReader.Create(fileName))
				{
					result = (MetricsDocument)s_serializer.Deserialize(reader);
				}
				return result;
			}
			catch (Exception ex)
			{
				// Every failure, whether from I/O, the schema or deserialization, is wrapped in
				// XYMException with the cause as its inner exception.
				throw new XYMException("It is not possible to deserialize the specified document.", ex);
			}
		}

		public static void ExtractTemplate(string fileName)
		{
			try
			{
				// The sample holds one Logical rule with an add item and a subtract item, and one
				// Physical rule with a single subtract item.
				MetricsDocument metricsDocument = new MetricsDocument()
				{
					RuleCollection =
					{
						new MetricsRule()
						{
							Name = "type 1st rule name",
							Description = "insert a description",
							Algorithm = RuleAlgorithm.Logical,
							Items =
							{
								new MetricsAdd() {Group = "type group name 1", RegExpression = "module_name;symbol_name;segment_name"},
								new MetricsSub() {Group = "type group name 2", RegExpression = "module_name;symbol_name;segment_name"},
							}
						},
						new MetricsRule()
						{
							Name = "type another rule name",
							Description = "insert a description",
							Algorithm = RuleAlgorithm.Physical,
							Items =
							{
								new MetricsSub() {Group = "type another group name", RegExpression = "type a regular expression"},
							}
						}
					}
				};

				XmlWriterSettings settings = new XmlWriterSettings()
				{
					ConformanceLevel = ConformanceLevel.Document,
					Encoding = Encoding.UTF8,
					Indent = true,
				};
				// XmlWriter.Create with a file name creates that file, or overwrites it if it
				// exists.
				using (XmlWriter writer = XmlWriter.Create(fileName, settings))
				{
					s_serializer.Serialize(writer, metricsDocument);
				}
			}
			catch (Exception ex)
			{
				throw new XYMException("It has not been possible to extract the XML metadata template.", ex);
			}
		}

		public void CalculateMetrics(XYMDocument xymDocument)
		{
			// A null or empty rule list skips the whole scan, including the creation of runtime
			// instances.
			if (RuleCollection != null)
			{
				if (RuleCollection.Count > 0)
				{
					BaseRuntimeInstance runtimeInstance;
					int instanceSize;
					string sourceFileName;

					foreach (XYMInstanceGroup xymInstanceGroup in xymDocument.InstanceGroupCollection)
					{
						sourceFileName = xymInstanceGroup.OwnerSourceFile;
						foreach (XYMBaseInstanceGroupItem xymInstance in xymInstanceGroup.Items)
						{
							// If creation or any rule fails for one instance, the remaining rules
							// are skipped for that instance, although rules earlier in the list
							// have already been called for it.
							try
							{
								// The runtime instance is built only to read its Size; each rule
								// receives that size together with the source file name and the
								// declaration.
								runtimeInstance = xymInstance.CreateRealInstance(xymDocument, sourceFileName);
								instanceSize = runtimeInstance.Size;
								foreach (MetricsRule metricsRule in this.RuleCollection)
								{
									metricsRule.DetectMetricsGroup(sourceFileName, xymInstance, instanceSize);
								}
							}
							catch
							{
								//Ignora le variabili non supportate dall'attuale implementazione
							}
						}
					}

					// This runs only after every instance has been offered to every rule, so each
					// rule computes from the complete set.
					this.RuleCollection.ForEach(item => item.CalculateMetricsGroup());
				}
			}
		}
	}
}
