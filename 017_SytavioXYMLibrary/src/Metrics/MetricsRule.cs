/*
 * Defines a serializable metrics rule: an XML-mapped list of Add and Sub items, each a regular
 * expression plus a group-name pattern, and the algorithm used to size groups. For each symbol,
 * DetectMetricsGroup builds a "module;name;segment" key, tests it against every item in order, and
 * sends the symbol to the group each matching item names, or records it as unmatched.
 * CalculateMetricsGroup then sizes all groups, after which Groups and their MetricsResult values
 * can be read.
 */
namespace Sytavio.XYMLibrary.Metrics
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    public abstract class MetricsRuleItem
    {
        #region Attributes
        private System.Text.RegularExpressions.Regex __regEx;

        /// <summary>
        /// Compiled once on first use from RegExpression; a later change to RegExpression is not
        /// picked up once compiled.
        /// </summary>
        private System.Text.RegularExpressions.Regex m_regEx
        {
            get
            {
                if(__regEx == null)
                {
                    __regEx = new System.Text.RegularExpressions.Regex(RegExpression);
                }

                return __regEx;
            }
        }
        #endregion

        #region Public property(ies)
        [XmlAttribute("regex")]
        public String RegExpression
        {
            get;
            set;
        }

        [XmlAttribute("group")]
        public String Group
        {
            get;
            set;
        }
        #endregion

        #region Constructor(s)
        protected MetricsRuleItem() { }
        #endregion

        #region Internal method(s)
        /// <summary>
        /// Any exception from building or running the expression, such as a null input or an
        /// invalid pattern, is swallowed and reported as no match.
        /// </summary>
        internal Boolean Match(String valueToMatch)
        {
            Boolean success = false;

            try
            {
                success = m_regEx.IsMatch(valueToMatch);
            }
            catch { }

            return success;
        }

        /// <summary>
        /// Takes the first match in the value and rewrites it with Group as a replacement pattern,
        /// so $1-style references pull captured text into the name. Example: regex ^(\w+); with
        /// group $1 on "modA;x;.bss" matches "modA;" and yields "modA". Any failure gives
        /// "ErrorGroup".
        /// </summary>
        internal String CreateGroupName(String valueToMatch)
        {
            String groupName = null;

            try
            {
                groupName = m_regEx.Replace(m_regEx.Match(valueToMatch).ToString(), Group);
            }
            catch
            {
                groupName = "ErrorGroup";
            }

            return groupName;
        }
        #endregion
    }

    [Serializable]
    public class MetricsSub : MetricsRuleItem
    {
        internal const String NodeName = "Sub";
    }

    [Serializable]
    public class MetricsAdd : MetricsRuleItem
    {
        internal const String NodeName = "Add";
    }

    [Serializable]
    public class MetricsRule
    {
        #region Attributes
        internal const String NodeName = "Rule";

        private Dictionary<String, MetricsGroup> m_groupName_vs_metricsGroup;
        private List<MetricsMatching> m_metricsUnmatched;
        #endregion

        #region Public property(ies)
        [XmlAttribute(AttributeName = "name")]
        public String Name
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "description")]
        public String Description
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "algorithm")]
        public RuleAlgorithm Algorithm
        {
            get;
            set;
        }

        /// <summary>
        /// Each Sub or Add element becomes the matching subclass, and that subclass later decides
        /// whether the symbol is added or subtracted.
        /// </summary>
        [XmlElement(MetricsSub.NodeName, typeof(MetricsSub), IsNullable = false),
        XmlElement(MetricsAdd.NodeName, typeof(MetricsAdd), IsNullable = false)]
        public List<MetricsRuleItem> Items
        {
            get;
            set;
        }

        [XmlIgnore]
        public IEnumerable<MetricsGroup> Groups
        {
            get
            {
                foreach(KeyValuePair<String, MetricsGroup> keyPair in m_groupName_vs_metricsGroup)
                {
                    yield return keyPair.Value;
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<String> UnmatchedDescriptions
        {
            get
            {
                foreach(MetricsMatching item in m_metricsUnmatched)
                {
                    yield return item.ToString();
                }
            }
        }
        #endregion      

        #region Constructor(s)
        public MetricsRule() 
        {
            m_groupName_vs_metricsGroup = new Dictionary<String, MetricsGroup>();
            m_metricsUnmatched = new List<MetricsMatching>();
            Items = new List<MetricsRuleItem>();
        }
        #endregion

        #region Internal method(s)
        /// <summary>
        /// Every item is tried, not just the first that matches, so one symbol can feed several
        /// groups or the same group more than once. An item that is not MetricsAdd subtracts.
        /// </summary>
        internal void DetectMetricsGroup(String moduleName, XYMBaseInstanceGroupItem symbol, Int32 size)
        {
            // Example: module m, symbol foo in segment .data gives "m;foo;.data", the text both
            // the regexes and the group patterns see.
            String completeSymbolName = moduleName + ";" + symbol.Name + ";" + symbol.Segment;
            Boolean matched = false;

            foreach(MetricsRuleItem item in Items)
            {
                if(item.Match(completeSymbolName))
                {
                    matched = true;
                    MetricsGroup group = null;
                    String groupName = item.CreateGroupName(completeSymbolName);

                    // Groups are created on first use under the generated name.
                    if(m_groupName_vs_metricsGroup.TryGetValue(groupName, out group) == false)
                    {
                        m_groupName_vs_metricsGroup.Add(groupName, group = new MetricsGroup(groupName));
                    }

                    if(item is MetricsAdd)
                    {
                        group.Add(completeSymbolName, symbol.Address, size);
                    }
                    else
                    {
                        group.Sub(completeSymbolName, symbol.Address, size);
                    }
                }
            }

            if(matched == false)
            {
                // Only symbols that no item matched land here, with action None.
                m_metricsUnmatched.Add(new MetricsMatching(completeSymbolName, false, MetricsActionType.None, size));
            }
        }

        /// <summary>
        /// Call after all DetectMetricsGroup calls; each group is recalculated with this rule's
        /// Algorithm.
        /// </summary>
        internal void CalculateMetricsGroup()
        {
            foreach(KeyValuePair<String, MetricsGroup> keyPair in m_groupName_vs_metricsGroup)
            {
                keyPair.Value.Calculate(Algorithm);
            }
        }
        #endregion
    }
}
