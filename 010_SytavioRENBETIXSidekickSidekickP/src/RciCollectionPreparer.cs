/*
 * Rebuilds the static and dynamic remote-control-item collections from the program's monitored
 * variables. Prepare clears both collections, then walks a snapshot of every monitored variable
 * that is not an EEPROM or MCC reference, holding the lock on the shared list throughout. For each
 * variable it looks up the last connected board with the same id and case-insensitively equal
 * service data. If that board's symbol table holds the variable's reference symbol, AddItem builds
 * an item through RciHelper and adds it to the collection picked by the variable's reference type;
 * otherwise the variable is flagged as missing its symbol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Sytavio.RENBETIX.Symbol;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.MIT.Interfaces.Utilities;
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class RciCollectionPreparer
    {
        /// <summary>
        /// Resets the the static and dynamic collection
        /// </summary>
        public void Prepare()
        {
            // Clearing first makes repeated Prepare calls rebuild the collections instead of
            // appending duplicate items.
            RCICollection.StaticCollection.Clear();
            RCICollection.DynamicCollection.Clear();
            PrepareRciCollection();
        }

        /// <summary>
        /// Prepare the RCI collection
        /// </summary>
        private void PrepareRciCollection()
        {
            // The lock keeps the shared list from changing while it is filtered, searched by index
            // and modified below.
            lock (Program.VariablesToMonitored)
            {
                // The filtered copy is what gets iterated, so renaming entries of the live list
                // inside the loop does not disturb the enumeration.
                var variables = Program.VariablesToMonitored.Where(var => (var.RefType != IHostInterface.ReferenceType.EEPROM) && (var.RefType != IHostInterface.ReferenceType.MCC)).ToList<MonitoredVariable>();

                foreach (MonitoredVariable variable in variables)
                {
                    // An exception for one variable, such as a bitfield with no matching parent
                    // entry, is swallowed: that variable gets no item and the loop moves on.
                    try
                    {
                        var matchItems = Program.protocol.ConnectedBoards.Where(b => b.Id == variable.Id && string.Compare(b.SWIdentity.ServiceData, variable.ServiceData, true) == 0);
                        // When several boards match, the last one supplies symbols and memory
                        // areas; with no match both stay null, which sends the variable to the
                        // missing-symbol branch.
                        Symbols symbols = matchItems.Count() > 0 ? matchItems.Last().SymbolVariables : null;
                        MemoryArea[] memoryMaps = matchItems.Count() > 0 ? matchItems.LastOrDefault().MCUMemoryArea : null;

                        if ((symbols != null) && (variable.ReferenceSymbol != string.Empty) && symbols.Variables.ContainsKey(variable.ReferenceSymbol))
                        {
                            AddItem(variable, symbols, memoryMaps);
                        }
                        else
                        {
                            // The index comes from a copy taken under the same lock, so it lines
                            // up with the live list. A display name "Speed" with symbol "spd"
                            // becomes "Speed(spd)".
                            List<MonitoredVariable> lPMR = Program.VariablesToMonitored.ToList();
                            int matchedIndex = lPMR.FindIndex(var => var.UniqueName == variable.UniqueName);
                            if (matchedIndex != -1)
                            {
                                Program.VariablesToMonitored[matchedIndex].DisplayName = Program.VariablesToMonitored[matchedIndex].DisplayName + "(" + variable.ReferenceSymbol + ")";
                                Program.VariablesToMonitored[matchedIndex].IsMissingReferenceSymbol = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Adds the Rci item to rci collection for each monitored item (variables & registers).
        /// </summary>
        private void AddItem(MonitoredVariable pmr, Symbols symbols, MemoryArea[] memoryMaps)
        {
            String var = string.Empty;
            int nBits = 0;
            int bitOffset = 0;
            int byteLength = 0;
            int period = 0;
            int byteOffset = 0;
            RemoteControlItem oRci = null;
            PMRService oServiceHelper = new PMRService();

            var variable = symbols.Variables[pmr.ReferenceSymbol];
            // Only BITFIELD and SINGLE build an item; any other type leaves oRci null, and that
            // null is what gets added.
            switch (pmr.VariableReferenceType)
            {
                case IHostInterface.VariableType.BITFIELD:
                    var = pmr.Name + "|" + pmr.BRName;
                    // The byte offset comes from the SINGLE entry with the same Name, and the bit
                    // count and bit offset from the first BITFIELD entry with the same Name and
                    // BRName. If either is absent, ElementAt throws and the caller's catch skips
                    // the variable.
                    var parameters = Program.VariablesToMonitored.Where(candidate => candidate.VariableReferenceType == IHostInterface.VariableType.SINGLE).Where(parm => parm.Name == pmr.Name);
                    var subValues = Program.VariablesToMonitored.Where(candidate => candidate.VariableReferenceType == IHostInterface.VariableType.BITFIELD).Where(PMR => ((PMR.Name == pmr.Name) && (PMR.BRName == pmr.BRName)));
                    MonitoredVariable PMR1 = subValues.ElementAt(0);
                    MonitoredVariable PMR2 = parameters.ElementAt(0);

                    nBits = PMR1.NumberOfBits;
                    bitOffset = PMR1.MemoryOffSet;
                    byteLength = pmr.Size;
                    // A zero or negative acquisition period becomes 1000 here, while SINGLE passes
                    // its period unchanged.
                    period = (pmr.AcquisitionPeriod > 0) ? pmr.AcquisitionPeriod : 1000;
                    byteOffset = PMR2.MemoryOffSet;

                    var physicalAddress = variable.PhysicalAddress;
                    // A positive parent index moves the address by one element size per index:
                    // Size 2 and ParentIndex 3 add 6.
                    if (PMR1.ParentIndex > 0)
                    {
                        physicalAddress += (UInt32)(pmr.Size * PMR1.ParentIndex);
                    }

                    // Bitfields pass a byte length of 0 and give the parent size as parent value
                    // length instead.
                    oRci = RciHelper.PrepareRciItem(var, 0, byteOffset, nBits, bitOffset, byteLength, period, (int)physicalAddress, pmr.Id, memoryMaps);
                    break;

                case IHostInterface.VariableType.SINGLE:
                    oRci = RciHelper.PrepareRciItem(pmr.Name, pmr.Size, pmr.MemoryOffSet, 0, 0, 0, pmr.AcquisitionPeriod, (int)variable.PhysicalAddress, pmr.Id, memoryMaps);
                    break;
            }

            RCICollection.get(pmr.RefType).Add(oRci);
        }
    }
}
