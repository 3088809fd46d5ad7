/*
 * Collects the outcome of creating runtime instances: the instances that were created and, for
 * each item that failed, the item paired with its error message. Results of nested creations are
 * merged in through Add.
 */
namespace Sytavio.XYMLibrary
{
    using System.Collections.Generic;
    using Sytavio.XYMLibrary.Runtime;

    public class RuntimeInstanceCreationFailure
    {
        private XYMBaseInstanceGroupItem m_item;
        private readonly string m_errorMessage;

        public XYMBaseInstanceGroupItem Item
        {
            get 
            {
                return m_item;
            }
        }

        public string ErrorMessage
        {
            get 
            {
                return m_errorMessage;
            }
        }

        public RuntimeInstanceCreationFailure(XYMBaseInstanceGroupItem item, string errorMessage)
        {
            m_item = item;
            m_errorMessage = errorMessage;
        }
    }

    public class RuntimeInstanceCreationResult
    {
        private List<BaseRuntimeInstance> m_riList;
        private List<RuntimeInstanceCreationFailure> m_failureList;

        internal RuntimeInstanceCreationResult()
        {
            m_riList = new List<BaseRuntimeInstance>();
            m_failureList = new List<RuntimeInstanceCreationFailure>();
        }

        internal void Add(BaseRuntimeInstance item)
        {
            m_riList.Add(item);
        }

        /// <summary>
        /// Appends both the instances and the failures of another result after the existing
        /// entries, keeping their order.
        /// </summary>
        internal void Add(RuntimeInstanceCreationResult item)
        {
            m_riList.AddRange(item.m_riList);
            m_failureList.AddRange(item.m_failureList);
        }

        /// <summary>
        /// Records a failure for the item; nothing is added to the instance list.
        /// </summary>
        internal void Add(XYMBaseInstanceGroupItem item, string errorMessage)
        {
            m_failureList.Add(new RuntimeInstanceCreationFailure(item, errorMessage));
        }

        /// <summary>
        /// Returns a copy, so later Add calls do not change an array already handed out.
        /// </summary>
        public BaseRuntimeInstance[] GetRuntimeInstances()
        {
            return m_riList.ToArray();
        }

        public RuntimeInstanceCreationFailure[] GetFailures()
        {
            return m_failureList.ToArray();
        }
    }
}
