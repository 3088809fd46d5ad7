using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Holds four names with no checks. Nothing ties TableName or ApplicationName to the
	/// SidekickTable whose ColumnMappingList contains this mapping.
	/// </summary>
	[Serializable]
	public class SidekickTableColumnMapping
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public SidekickTableColumnMapping()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public SidekickTableColumnMapping(string applicationName, string tableName, string columnName, string mappedColumnName)
		{
			// The parameterless constructor leaves all four names null.
			ApplicationName = applicationName;
			this.tableName = tableName;
			ColumnName = columnName;
			MappedColumnName = mappedColumnName;
		}

		#endregion

		#region Variables

		string applicationName;
		/// <summary>
		/// Gets/Sets the application name.
		/// </summary>
		public string ApplicationName
		{
			get { return applicationName; }
			set { applicationName = value; }
		}

		string tableName;
		/// <summary>
		/// Gets/Sets the table name.
		/// </summary>
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		string columnName;
		/// <summary>
		/// Gets/Sets the column name.
		/// </summary>
		public string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}

		string mappedColumnName;
		/// <summary>
		/// Gets/Sets the mapped column name.
		/// </summary>
		public string MappedColumnName
		{
			get { return mappedColumnName; }
			set { mappedColumnName = value; }
		}

		#endregion
	}
}
