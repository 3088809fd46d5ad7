using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represents a single element of an incremental update.
	/// </summary>
	[Serializable]
	public class SidekickTable
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public SidekickTable()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <returns></returns>
		public SidekickTable(string applicationName, string tableName, string tableKeys, int tableRows, long tableSize, int orderNumber, string mappedTableName, string mappedTableKeys)
		{
			// Setting a property here is the same as setting its field, because the setters store
			// values unchanged. Nothing is validated, so nulls and negative counts are kept.
			ApplicationName = applicationName;
			this.tableName = tableName;
			this.tableKeys = tableKeys;
			this.tableRows = tableRows;
			this.tableSize = tableSize;
			this.orderNumber = orderNumber;
			MappedTableName = mappedTableName;
			MappedTableKeys = mappedTableKeys;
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

		string tableKeys;
		/// <summary>
		/// Gets/Sets a list of table join column keys.
		/// </summary>
		public string TableKeys
		{
			get { return tableKeys; }
			set { tableKeys = value; }
		}

		int tableRows;
		/// <summary>
		/// Gets/Sets the number of table rows.
		/// </summary>
		public int TableRows
		{
			get { return tableRows; }
			set { tableRows = value; }
		}

		/// <summary>
		/// TableRows is an int but TableSize is a long, so the size may exceed 2,147,483,647 while
		/// the row count may not.
		/// </summary>
		long tableSize;
		/// <summary>
		/// Gets/Sets the total table size.
		/// </summary>
		public long TableSize
		{
			get { return tableSize; }
			set { tableSize = value; }
		}

		int orderNumber;
		/// <summary>
		/// Gets/Sets the order number.
		/// </summary>
		public int OrderNumber
		{
			get { return orderNumber; }
			set { orderNumber = value; }
		}

		string mappedTableName;
		/// <summary>
		/// Gets/Sets the mapped table name.
		/// </summary>
		public string MappedTableName
		{
			get { return mappedTableName; }
			set { mappedTableName = value; }
		}

		string mappedTableKeys;
		/// <summary>
		/// Gets/Sets the mapped table keys.
		/// </summary>
		public string MappedTableKeys
		{
			get { return mappedTableKeys; }
			set { mappedTableKeys = value; }
		}

		/// <summary>
		/// Starts empty and may be replaced, including with null. Its ApplicationName is separate
		/// from this table's and is not kept in step.
		/// </summary>
		SidekickTableColumnMappingList columnMappingList = new SidekickTableColumnMappingList();
		/// <summary>
		/// Gets/Sets the column mappings.
		/// </summary>
		public SidekickTableColumnMappingList ColumnMappingList
		{
			get { return columnMappingList; }
			set { columnMappingList = value; }
		}

		#endregion
	}
}
