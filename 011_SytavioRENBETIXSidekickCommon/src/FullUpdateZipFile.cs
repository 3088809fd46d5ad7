using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represent a single .zip file element of a FullUpdate.
	/// </summary>
	[Serializable]
	public class FullUpdateZipFile
	{
		#region Contructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public FullUpdateZipFile()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public FullUpdateZipFile(string tableName, string fileName, long fileSize, DateTime fileDate, FullUpdateTextFileList textFileList)
		{
			this.tableName = tableName;
			this.fileName = fileName;
			this.fileSize = fileSize;
			this.fileDate = fileDate;
			// The given list is stored by reference, so later changes to it show here. Passing
			// null leaves TextFileList null and replaces the empty list created at the field.
			this.textFileList = textFileList;
		}

		#endregion

		#region Variables

		private string tableName;
		/// <summary>
		/// Gets/Sets the table name corresponding to the .zip file.
		/// </summary>
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		private string fileName;
		/// <summary>
		/// Gets/Sets the file name of the .zip file.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		private long fileSize;
		/// <summary>
		/// Gets/Sets the file size of the .zip file.
		/// </summary>
		public long FileSize
		{
			get { return fileSize; }
			set { fileSize = value; }
		}

		private DateTime fileDate;
		/// <summary>
		/// Gets/Sets the file date of .zip file.
		/// </summary>
		public DateTime FileDate
		{
			get { return fileDate; }
			set { fileDate = value; }
		}

		/// <summary>
		/// Starts empty, so the parameterless constructor yields a usable list. There is no setter,
		/// so callers add to it rather than replace it.
		/// </summary>
		private FullUpdateTextFileList textFileList = new FullUpdateTextFileList();
		/// <summary>
		/// Gets the list of .txt files.
		/// </summary>
		public FullUpdateTextFileList TextFileList
		{
			get { return textFileList; }
		}

		#endregion
	}
}
