/*
 * Keyed collection of XML metadata items in which each item's key is its Name. Items with a null
 * or empty name count as incomplete, and an incomplete item matches a candidate key when its name
 * equals that key. GetItem looks items up by name through the base collection.
 */
using System;
using System.Xml.Serialization;

using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary
{
    [Serializable()]
    public class XYMXmlMetadataItemCollection: XYMKeyBaseCollection<string, XYMXmlMetadataItem>
    {
        protected override string GetKeyValue(XYMXmlMetadataItem item)
        {
            return item.Name;
        }

        protected override bool IsComplete(XYMXmlMetadataItem item)
        {
            return !string.IsNullOrEmpty(item.Name);
        }

        protected override bool IsItemDescribedByKey(XYMXmlMetadataItem incompleteItem, string candidateKey)
        {
            return GetKeyValue(incompleteItem) == candidateKey;
        }

        /// <summary>
        /// Get item by name
        /// </summary>
        public XYMXmlMetadataItem GetItem(string metaName)
        {
            return this.GetItemFromKey(metaName);
        }
    }

}
