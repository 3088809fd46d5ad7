/*
 * Prepare turns a monitored variable into a Variable with a physical address. ResolvePointers
 * first finds the symbol name to use, falling back to a matching pointer-type monitored variable
 * when the board lacks it. RciHelper.GetRci then maps that symbol to a Value that becomes the
 * address, and PrepareItem packs the result.
 */
using System;
using System.Collections.Generic;

using Soldenix.Wg.Lpd.Daas;

using Sytavio.RENBETIX.Symbol;
using System.Linq;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    class PointerSolver : ISolver
    {
        #region ISolver Members

        public Variable Prepare(MonitoredVariable pmr)
        {
            string symbol = ResolvePointers(pmr);

            RemoteControlItem rci = RciHelper.GetRci(pmr, symbol);

            uint address = 0;
            // Offsets of 65536 or more add 65536 to Value: offset 70000 with Value 0x1200 gives
            // 0x11200. Smaller offsets use Value unchanged.
            if (pmr.MemoryOffSet >= 65536)
            {
                address = (uint)(rci.Value + 65536);
            }
            else
            {
                address = (uint)rci.Value;
            }

            // The memory bank is always 0 here.
            return PrepareItem(pmr.Name, pmr.Size, address, 0);
        }

        private Variable PrepareItem(string name, int size, uint address, int bank)
        {
            Variable item = new Variable();
            item.VariableName = name;
            item.Size = size;
            item.PhysicalAddress = address;
            item.MemoryBank = bank;
            return item;
        }      
        #endregion

        private static string ResolvePointers(MonitoredVariable pmr)
        {
            PMRService pmrService = new PMRService();
            // Last() picks the final matching board and throws if none matches.
            Symbols symbols = Program.protocol.ConnectedBoards.Where(b => b.Id == pmr.Id && b.SWIdentity.ServiceData == pmr.ServiceData).Last().SymbolVariables;

            IEnumerable<MonitoredVariable> ListOfPointerReference = null;

            if (!symbols.Variables.ContainsKey(pmr.ReferenceSymbol))
            {
                IEnumerable<MonitoredVariable> ListOfPmrDataMem = Program.VariablesToMonitored.Where(var => var.VariableReferenceType == IHostInterface.VariableType.REFERENCE_TO_ADDRESS_ONLY);
                ListOfPointerReference = ListOfPmrDataMem.Where(PMR => PMR.RefType == IHostInterface.ReferenceType.REF_POINTER && PMR.ReferenceSymbol == pmr.ReferenceSymbol);
                // Zero or several matches both end in the not-found exception. With exactly one
                // match, the call recurses with that variable, whose Id and ServiceData choose the
                // board checked next.
                if (ListOfPointerReference.Count() == 1)
                {
                    return ResolvePointers(ListOfPointerReference.ElementAt(0));
                }
                else
                {
                    throw new cDiagnostic.SideKickException(Resources.Global_SymbolNotFound + ": " + pmr.ReferenceSymbol);
                }
            }
            else if (ListOfPointerReference == null)
            {
                // The symbol exists on the board, so it is returned unchanged.
                return pmr.ReferenceSymbol;
            }
            
            return ListOfPointerReference.ElementAt(0).ReferenceSymbol;
        }
    }
}
