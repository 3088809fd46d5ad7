/*
 * Accumulates, for one named group, the symbols that rule items added or subtracted, and turns
 * them into a single memory size. Add and Sub both go through AddSub, which files each symbol
 * under its address and then under its complete name, appending each further action to an existing
 * entry, and leaves a MetricsMatching record per call. Calculate runs after the Add and Sub calls
 * and stores its result in MetricsResult. It either sums every action signed by direction, or
 * physically counts each byte range once after merging overlaps between the symbols that net to an
 * addition.
 */
namespace Sytavio.XYMLibrary.Metrics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class MetricsGroup
    {
        #region Attributes
        private readonly string m_groupName;

        /// <summary>
        /// Keyed by address so both algorithms walk symbols in ascending address order; each list
        /// holds the distinct names found at that address.
        /// </summary>
        private SortedDictionary<Int64, List<MetricsGroupSymbol>> m_address_vs_groupSymbolList;
        /// <summary>
        /// One entry per Add or Sub call, in call order, including repeats of the same symbol.
        /// </summary>
        private List<MetricsMatching> m_metricsMatching;
        #endregion

        #region Public property(ies)
        /// <summary>
        /// Tab-separated text of each match record, in the order AddSub produced them.
        /// </summary>
        public IEnumerable<String> MetricsMatching
        {
            get
            {
                foreach (MetricsMatching item in m_metricsMatching)
                {
                    yield return item.ToString();
                }
            }
        }

        public String Name
        {
            get
            {
                return m_groupName;
            }
        }

        /// <summary>
        /// Stays 0 until Calculate runs; each Calculate call overwrites it.
        /// </summary>
        public Int32 MetricsResult
        {
            get;
            private set;
        }
        #endregion

        #region Constructor(s)
        internal MetricsGroup(String groupName)
        {
            m_groupName = groupName;
            m_address_vs_groupSymbolList = new SortedDictionary<Int64, List<MetricsGroupSymbol>>();
            m_metricsMatching = new List<MetricsMatching>();
        }
        #endregion

        #region Private method(s)
        private void AddSub(String completeSymbolName, Int64 symbolAddress, Int32 symbolSize, MetricsActionType action)
        {
            List<MetricsGroupSymbol> specifiedAddressSymbolList = null;

            if(m_address_vs_groupSymbolList.TryGetValue(symbolAddress, out specifiedAddressSymbolList) == false)
            {
                m_address_vs_groupSymbolList.Add(symbolAddress, specifiedAddressSymbolList = new List<MetricsGroupSymbol>());
            }

            MetricsGroupSymbol symbol = null;

            // An entry is reused only when both address and complete name agree; it then keeps the
            // size given first and just records the new action.
            foreach(MetricsGroupSymbol item in specifiedAddressSymbolList)
            {
                if(item.Name == completeSymbolName)
                {
                    symbol = item;
                    break;
                }
            }

            if(symbol != null)
            {
                symbol.ActionList.Add(action);
            }
            else
            {
                specifiedAddressSymbolList.Add(new MetricsGroupSymbol(completeSymbolName, symbolAddress, symbolSize, action));
            }

            // Each call is logged as matched with the size passed in, even when an existing entry
            // kept an earlier size.
            m_metricsMatching.Add(new MetricsMatching(completeSymbolName, true, action, symbolSize));
        }

        /// <summary>
        /// Per address only the largest symbol netting to ToAdd is kept, so each address appears
        /// once in orderedSymbols and the Add cannot collide.
        /// </summary>
        private Int32 AddSymbolsPhysically()
        {
            Int32 memorySize = 0;
            SortedDictionary<Int64, MetricsGroupSymbol> orderedSymbols = new SortedDictionary<Int64, MetricsGroupSymbol>();
            MetricsGroupSymbol detectedSymbol = null;

            foreach(List<MetricsGroupSymbol> symbolList in m_address_vs_groupSymbolList.Values)
            {
                detectedSymbol = DetectSymbolToProcess(symbolList);

                if(detectedSymbol != null)
                {
                    orderedSymbols.Add(detectedSymbol.Address, detectedSymbol);
                }
            }

            memorySize = MergeSymbolMemorySegments(orderedSymbols);

            return memorySize;
        }

        /// <summary>
        /// Walks symbols by ascending address against the last one not skipped, which has the
        /// furthest end seen so far. Example: A at 100 size 20 ends at 120 and adds 20; B at 110
        /// size 20 ends at 130, overlaps A and adds only 10; C at 112 size 5 ends at 117 inside B
        /// and adds nothing, for a total of 30.
        /// </summary>
        private static Int32 MergeSymbolMemorySegments(SortedDictionary<Int64, MetricsGroupSymbol> orderedSymbols)
        {
            Int32 mergedSize = 0;
            MetricsGroupSymbol lastSymbolEvaluated = null;
            Boolean handleAppendCase;
            Int32 overlapedSize;
            Int64 lastSymbolEndAddress;
            Int64 currentSymbolEndAddress;

            foreach(MetricsGroupSymbol symbol in orderedSymbols.Values)
            {
                handleAppendCase = false;
                overlapedSize = -1;

                if(lastSymbolEvaluated != null)
                {
                    lastSymbolEndAddress = lastSymbolEvaluated.Address + lastSymbolEvaluated.Size;
                    currentSymbolEndAddress = symbol.Address + symbol.Size;

                    // A range fully covered by the previous one contributes nothing and does not
                    // become lastSymbolEvaluated.
                    if(currentSymbolEndAddress <= lastSymbolEndAddress)
                    {
                        continue;
                    }
                    else
                    {
                        // Overlapping or touching ranges add only the bytes past the previous end;
                        // when they touch exactly this equals the full size. A gap falls through
                        // to adding the full size.
                        if(lastSymbolEndAddress >= symbol.Address && lastSymbolEndAddress <= currentSymbolEndAddress)
                        {
                            handleAppendCase = true;
                            overlapedSize = Convert.ToInt32(currentSymbolEndAddress - lastSymbolEndAddress);
                        }
                    }
                }

                if(handleAppendCase)
                {
                    mergedSize += overlapedSize;
                }
                else
                {
                    mergedSize += symbol.Size;
                }

                lastSymbolEvaluated = symbol;
            }

            return mergedSize;
        }

        /// <summary>
        /// Returns null when no name at this address nets to ToAdd, and the address is then left
        /// out of the physical size.
        /// </summary>
        private MetricsGroupSymbol DetectSymbolToProcess(List<MetricsGroupSymbol> symbolsAtSameAddress)
        {
            MetricsGroupSymbol symbolToProcess = null;
            MetricsActionType physicalAction;

            foreach(MetricsGroupSymbol symbol in symbolsAtSameAddress)
            {
                physicalAction = DetectPhysicalSymbolAction(symbol.ActionList);

                if(physicalAction == MetricsActionType.ToAdd)
                {
                    // On equal sizes the earlier symbol in the list wins.
                    if(symbolToProcess == null || symbolToProcess.Size < symbol.Size)
                    {
                        symbolToProcess = symbol;
                    }
                }
            }

            return symbolToProcess;
        }

        /// <summary>
        /// An opposite action cancels the current state to None, while repeating the current action
        /// leaves it unchanged. So [Add, Add, Sub] gives None, [Sub, Add, Add] gives ToAdd, and an
        /// empty list gives None.
        /// </summary>
        private static MetricsActionType DetectPhysicalSymbolAction(IList<MetricsActionType> actionList)
        {
            MetricsActionType physicalAction = MetricsActionType.None;

            foreach(MetricsActionType action in actionList)
            {
                switch(action)
                {
                    case MetricsActionType.ToAdd:

                        if(physicalAction == MetricsActionType.None)
                        {
                            physicalAction = MetricsActionType.ToAdd;
                        }
                        else if(physicalAction == MetricsActionType.ToSub)
                        {
                            physicalAction = MetricsActionType.None;
                        }
                        break;

                    case MetricsActionType.ToSub:

                        if(physicalAction == MetricsActionType.None)
                        {
                            physicalAction = MetricsActionType.ToSub;
                        }
                        else if(physicalAction == MetricsActionType.ToAdd)
                        {
                            physicalAction = MetricsActionType.None;
                        }
                        break;

                    default:

                        // Only ToAdd and ToSub are expected; any other value stops the calculation
                        // with an exception.
                        throw new XYMException(String.Format(CultureInfo.CurrentCulture, "Unexpected value ('{0}') during physical symbol action detection.", action));
                }
            }

            return physicalAction;
        }

        /// <summary>
        /// Signed sum over all recorded actions, ignoring addresses and overlaps: a symbol of size
        /// 8 with actions [Add, Add, Sub] contributes 8 + 8 - 8 = 8. The total can be negative.
        /// </summary>
        private Int32 AddSymbolsLogically()
        {
            Int32 memorySize = 0;
            int signalAction;

            foreach(List<MetricsGroupSymbol> symbolList in m_address_vs_groupSymbolList.Values)
            {
                foreach(MetricsGroupSymbol symbol in symbolList)
                {
                    foreach(MetricsActionType action in symbol.ActionList)
                    {
                        switch(action)
                        {
                            case MetricsActionType.ToAdd:
                                signalAction = 1;
                                break;

                            case MetricsActionType.ToSub:
                                signalAction = -1;
                                break;

                            default:

                                throw new XYMException(String.Format(CultureInfo.CurrentCulture, "Invalid metrics action type ('{0}').", action));
                        }

                        memorySize += symbol.Size * signalAction;
                    }
                }
            }

            return memorySize;
        }
        #endregion
        
        #region Internal method(s)
        internal void Add(String completeSymbolName, Int64 symbolAddress, Int32 symbolSize)
        {
            AddSub(completeSymbolName, symbolAddress, symbolSize, MetricsActionType.ToAdd);
        }

        internal void Sub(String completeSymbolName, Int64 symbolAddress, Int32 symbolSize)
        {
            AddSub(completeSymbolName, symbolAddress, symbolSize, MetricsActionType.ToSub);
        }

        /// <summary>
        /// An algorithm other than Logical or Physical throws and leaves MetricsResult unchanged.
        /// </summary>
        internal void Calculate(RuleAlgorithm algorithm)
        {
            Int32 memorySize = 0;

            switch(algorithm)
            {
                case RuleAlgorithm.Logical:
                    memorySize = AddSymbolsLogically();
                    break;

                case RuleAlgorithm.Physical:
                    memorySize = AddSymbolsPhysically();
                    break;

                default:
                    throw new XYMException(String.Format(CultureInfo.CurrentCulture, "Invalid algorithm definition ('{0}') for the '{1}' group metrics calculation.", algorithm, Name));
            }

            MetricsResult = memorySize;
        }
        #endregion
    }
}
