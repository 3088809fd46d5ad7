/*
 * Records how one symbol was handled (its description, whether a rule matched it, the action taken
 * and its size) and renders the four values as one tab-separated line for reporting.
 */
namespace Sytavio.XYMLibrary.Metrics
{
    using System;

    internal struct MetricsMatching
    {
        #region Attribute(s)
        private readonly String m_symbolDescription;
        private readonly Boolean m_isMatched;
        private readonly MetricsActionType m_action;
        private readonly Int32 m_size;
        #endregion

        #region Constructor(s)
        internal MetricsMatching(String symbolDescription, Boolean isMatched, MetricsActionType action, Int32 size)
        {
            m_symbolDescription = symbolDescription;
            m_isMatched = isMatched;
            m_action = action;
            m_size = size;
        }
        #endregion

        #region Public method(s)
        public override string ToString()
        {
            // Formats with the current culture; the flag prints as True or False.
            return String.Format("{0}\t{1}\t{2}\t{3}", m_symbolDescription, m_isMatched, m_action, m_size);
        }
        #endregion
    }
}
