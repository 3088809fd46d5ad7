/*
 * Holds one symbol of a metrics group: its complete name, address and size, fixed at construction,
 * plus the add or subtract actions recorded against it, which start with the constructing action
 * and grow as MetricsGroup appends to them.
 */
namespace Sytavio.XYMLibrary.Metrics
{
    using System;
    using System.Collections.Generic;

    internal class MetricsGroupSymbol
    {
        #region Attribute(s)
        private readonly String m_symbolName;
        private readonly Int64 m_address;
        private readonly Int32 m_size;

        private List<MetricsActionType> m_actionList;
        #endregion

        #region Public property(ies)
        public String Name
        {
            get
            {
                return m_symbolName;
            }
        }

        public Int64 Address
        {
            get
            {
                return m_address;
            }
        }

        public Int32 Size
        {
            get
            {
                return m_size;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so additions by callers change this symbol's action
        /// history.
        /// </summary>
        public IList<MetricsActionType> ActionList
        {
            get
            {
                return m_actionList;
            }
        }
        #endregion

        #region Constructor(s)
        internal MetricsGroupSymbol(String symbolName, Int64 address, Int32 size, MetricsActionType action)
        {
            m_symbolName = symbolName;
            m_address = address;
            m_size = size;
            m_actionList = new List<MetricsActionType>(new MetricsActionType[] { action });
        }
        #endregion
    }
}
