using System;
using System.Collections.Generic;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Turns the rows of an enumeration table (Enumeration, EnumerationItem or
    /// EnumerationItemDisplay) into EnumerationItem objects; columns a table lacks stay empty.
    /// </summary>
    public class EnumerationService
    {
        public IEnumerable<EnumerationItem> GetEnumerationItems(DataView view)
        {
            List<EnumerationItem> items = new List<EnumerationItem>();
            foreach (DataRowView row in view)
            {
                // A missing ItemValue column or a null value becomes 0, the same as a stored 0.
                object value = Field(row, "ItemValue");
                items.Add(new EnumerationItem
                {
                    Name = Field(row, "EnumerationName") as string,
                    ItemName = Field(row, "ItemName") as string,
                    ItemDisplayName = Field(row, "ItemDisplayName") as string,
                    Code = Field(row, "ItemCode") as string,
                    Value = value == null ? 0 : Convert.ToInt32(value),
                    Description = Field(row, "Description") as string,
                    ServiceData = Field(row, "ServiceDataName") as string
                });
            }
            return items;
        }

        /// <summary>
        /// Returns null both for a column the table lacks and for a DBNull value. This lets one
        /// method read all three enumeration tables and lets callers use "as string" without DBNull
        /// checks.
        /// </summary>
        internal static object Field(DataRowView row, string column)
        {
            if (!row.Row.Table.Columns.Contains(column) || row.Row.IsNull(column))
                return null;
            return row[column];
        }
    }
}
