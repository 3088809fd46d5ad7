using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represent a single .zip file element of an IncrementalUpdate.
	/// </summary>
	[Serializable]
	public class IncrementalUpdateZipFile
	{
		#region Contructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public IncrementalUpdateZipFile()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public IncrementalUpdateZipFile(string tableName, string fileName, long fileSize, string xmlFileName, long xmlFileSize)
		{
			// No value is checked. The parameterless constructor leaves both names null and both
			// sizes 0.
			this.tableName = tableName;
			this.fileName = fileName;
			this.fileSize = fileSize;
			this.xmlFileName = xmlFileName;
			this.xmlFileSize = xmlFileSize;
		}

		#endregion

		#region Variables

		/// <summary>
		/// The table name corresponding to the .zip file.
		/// </summary>
		private string tableName;
		/// <summary>
		/// Gets/Sets the table name corresponding to the .zip file.
		/// </summary>
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		/// <summary>
		/// The file name of the .zip file.
		/// </summary>
		private string fileName;
		/// <summary>
		/// Gets/Sets the file name of the .zip file.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		/// <summary>
		/// The file size of the .zip file.
		/// </summary>
		private long fileSize;
		/// <summary>
		/// Gets/Sets the file size of the .zip file.
		/// </summary>
		public long FileSize
		{
			// Sizes are long, so a file over 2,147,483,647 bytes, the int limit, still fits.
			get { return fileSize; }
			set { fileSize = value; }
		}

		/// <summary>
		/// The XML file name.
		/// </summary>
		private string xmlFileName;
		/// <summary>
		/// Gets/Sets the XML file name.
		/// </summary>
		public string XmlFileName
		{
			// The XML file gets its own name and size, and nothing ties its name to the .zip file
			// name.
			get { return xmlFileName; }
			set { xmlFileName = value; }
		}

		/// <summary>
		/// The XML file size.
		/// </summary>
		private long xmlFileSize;
		/// <summary>
		/// Gets/Sets the XML file size.
		/// </summary>
		public long XmlFileSize
		{
			get { return xmlFileSize; }
			set { xmlFileSize = value; }
		}

		#endregion
	}
}
