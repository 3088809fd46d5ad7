using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represent a single .txt file element of a FullUpdate.
	/// </summary>
	[Serializable]
	public class FullUpdateTextFile
	{
		#region Contructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public FullUpdateTextFile()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public FullUpdateTextFile(string fileName, long fileSize)
		{
			// Neither value is checked. FileSize is a long, so sizes above 2,147,483,647 bytes
			// fit. The parameterless constructor leaves FileName null and FileSize 0.
			this.fileName = fileName;
			this.fileSize = fileSize;
		}

		#endregion

		#region Variables

		private string fileName;
		/// <summary>
		/// Gets/Sets the file name of the .txt file.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		private long fileSize;
		/// <summary>
		/// Gets/Sets the file size of the .txt file.
		/// </summary>
		public long FileSize
		{
			get { return fileSize; }
			set { fileSize = value; }
		}

		#endregion
	}
}
