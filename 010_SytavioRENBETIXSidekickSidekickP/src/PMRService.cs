/*
 * Turns rows of a DataView into MonitoredVariable records, and adds single records to the shared
 * Program.VariablesToMonitored collection. GetPMRsVariables reads each row's cells and converts
 * text to numbers, booleans and enums. It fills defaults for optional columns and returns a new
 * array without touching shared state. AddPMRVariable builds a record from explicit arguments and
 * appends it only when no record with the same BRName and Name is already present. Records read
 * from a view are marked Proxy and not calculated, while added records are marked calculated and
 * carry the caller's origin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Has no fields; the only shared state it reaches is Program.VariablesToMonitored, in
    /// AddPMRVariable.
    /// </summary>
    class PMRService
    {
        /// <summary>
        /// The same id is copied onto every record, so a null id leaves Id null on all of them; an
        /// empty view gives an empty array.
        /// </summary>
        public IEnumerable<MonitoredVariable> GetPMRsVariables(DataView temporaryView, IHostInterface.BoardId? id)
        {
            List<MonitoredVariable> listToCreateVariables = new List<MonitoredVariable>();
            try
            {
                // Each row becomes one record. When a row throws, the finally block still adds its
                // partly filled record. The outer catch then rethrows the exception, so the caller
                // gets no list.
                foreach (DataRowView dr in temporaryView)
                {
                    MonitoredVariable var = new MonitoredVariable();
                    try
                    {
                        var.Id = id;
                        // A DBNull cell's ToString is empty, so a null ServiceDataName ends up as
                        // string.Empty rather than null.
                        var.ServiceData = !string.IsNullOrEmpty(dr["ServiceDataName"].ToString()) ? dr["ServiceDataName"].ToString() : string.Empty;
                        var.Description = dr["Description"].ToString();
                        // A null or empty PMRValue becomes 0; any other text goes through
                        // Convert.ToInt32, which throws on non-numeric or out-of-range text.
                        var.Value = !string.IsNullOrEmpty(dr["PMRValue"].ToString()) ? Convert.ToInt32(dr["PMRValue"]) : 0;
                        var.Code = dr["PMRCode"].ToString();
                        var.RefType = cCustomTypes.StringToEnum<IHostInterface.ReferenceType>(dr["ReferenceType"].ToString());
                        var.Name = dr["PMRName"].ToString();
                        var.ReferenceSymbol = !string.IsNullOrEmpty(dr["ReferenceSymbol"].ToString()) ? dr["ReferenceSymbol"].ToString() : string.Empty;
                        // The offset comes from MemoryOffSet when the table has that column,
                        // otherwise from OffSet; if the table has neither column, the indexer
                        // throws, and a DBNull cell makes Convert.ToInt32 throw.
                        var.MemoryOffSet = temporaryView.Table.Columns.Contains("MemoryOffSet") ? Convert.ToInt32(dr["MemoryOffSet"]) : Convert.ToInt32(dr["OffSet"]);
                        // A missing column and an empty cell both give 0; the unsigned conversion
                        // throws on negative text.
                        var.PhysicalAddress = temporaryView.Table.Columns.Contains("PhysicalAddress") && !string.IsNullOrEmpty(dr["PhysicalAddress"].ToString())
                                             ? Convert.ToUInt32(dr["PhysicalAddress"])
                                             : 0;
                        var.Type = cCustomTypes.StringToEnum<IHostInterface.DataType>(dr["DataType"].ToString().ToLowerInvariant());
                        var.Units = dr["Units"].ToString();
                        var.Items = Convert.ToInt32(dr["Items"]);
                        // Size is derived from the already converted Type and Items, so those two
                        // lines must run first.
                        var.Size = cCustomTypes.GetVariableSize(var.Type, var.Items);
                        var.ShowMode = cCustomTypes.StringToEnum<IHostInterface.ShowMode>(dr["ShowMode"].ToString().ToLowerInvariant());
                        // These four limits and CheckThreshold are required columns; a DBNull cell
                        // in any of them makes the conversion throw.
                        var.MinGraphLimit = Convert.ToDouble(dr["MinGraphLimit"]);
                        var.MaxGraphLimit = Convert.ToDouble(dr["MaxGraphLimit"]);
                        var.MinValue = Convert.ToDouble(dr["MinValue"]);
                        var.MaxValue = Convert.ToDouble(dr["MaxValue"]);
                        var.CheckThreshold = Convert.ToBoolean(dr["CheckThreshold"]);
                        // A zero or negative period is replaced by 1000: -5 gives 1000, and 250
                        // stays 250.
                        var.AcquisitionPeriod = Convert.ToInt32(dr["AcquisitionPeriod"]) <= 0 ? 1000 : Convert.ToInt32(dr["AcquisitionPeriod"]);
                        var.EnumerationName = dr["EnumerationName"].ToString();
                        // ValPrecision, ValMultiplier and ValOffSet are optional columns that
                        // default to 0 when absent, but a DBNull cell in a present column still
                        // throws.
                        var.ValPrecision = temporaryView.Table.Columns.Contains("ValPrecision") ? Convert.ToInt16(dr["ValPrecision"]) : (short)0;
                        var.ValMultiplier = temporaryView.Table.Columns.Contains("ValMultiplier") ? Convert.ToDouble(dr["ValMultiplier"]) : 0;
                        var.ValOffSet = temporaryView.Table.Columns.Contains("ValOffSet") ? Convert.ToDouble(dr["ValOffSet"]) : 0;
                        var.DisplayName = dr["PMRDisplayName"].ToString();
                        var.DisplayValue = dr["PMRDisplayValue"].ToString();
                        var.EngUnitValue = temporaryView.Table.Columns.Contains("PMREngUnitValue") && !string.IsNullOrEmpty(dr["PMREngUnitValue"].ToString()) ? Convert.ToDouble(dr["PMREngUnitValue"].ToString()) : 0;
                        var.InverseRatio = temporaryView.Table.Columns.Contains("InverseRatio") && !string.IsNullOrEmpty(dr["InverseRatio"].ToString()) ? Convert.ToBoolean(dr["InverseRatio"]) : false;
                        // Bit-field data is read only when a BRName column exists; then
                        // ParentIndex, NumberOfBits and OrderNumber must exist too, or the indexer
                        // throws. Without BRName, these fields keep whatever the MonitoredVariable
                        // constructor set.
                        if (temporaryView.Table.Columns.Contains("BRName"))
                        {
                            var.BRName = !string.IsNullOrEmpty(dr["BRName"].ToString()) ? dr["BRName"].ToString() : string.Empty;
                            var.ParentIndex = !string.IsNullOrEmpty(dr["ParentIndex"].ToString()) ? Convert.ToInt32(dr["ParentIndex"]) : 0;
                            var.NumberOfBits = !string.IsNullOrEmpty(dr["NumberOfBits"].ToString()) ? Convert.ToInt32(dr["NumberOfBits"]) : 0;
                            var.OrderNumber = Convert.ToInt32(dr["OrderNumber"]);
                            // A non-empty BRName marks the record as a BITFIELD member; an empty
                            // one marks it SINGLE.
                            var.VariableReferenceType = !string.IsNullOrEmpty(dr["BRName"].ToString()) ? IHostInterface.VariableType.BITFIELD : IHostInterface.VariableType.SINGLE;
                        }
                        // Every record loaded from a view gets these three fixed values, which set
                        // it apart from records made by AddPMRVariable.
                        var.Origin = IHostInterface.OriginType.Proxy;
                        var.IsCalculated = false;
                        var.IsVisible = true;
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                    finally
                    {
                        if (var != null) listToCreateVariables.Add(var);
                    }
                }
            }
            catch (Exception) { throw; }
            return listToCreateVariables.ToArray();
        }

        public void AddPMRVariable(string referenceName, IHostInterface.ReferenceType reftype, int initialValue,
                                  float minGraphLimit, float maxGraphLimit, float minValue, float maxValue,
                                  bool checkLimits, int valPrecision, IHostInterface.ShowMode showMode,
                                  string units, string description, string enumerationName,
                                  string referenceSymbol, int memoryOffset, uint physicalAddress,
                                  IHostInterface.DataType type, int items, bool checkThreshold,
                                  int acquisitionPeriod, double valMultiplier, double valOffSet,
                                  string displayName, bool inverseRatio, string brName, int parentIndex,
                                  int numOfBits, IHostInterface.VariableType varType, IHostInterface.BoardId board,
                                  IHostInterface.OriginType origin, IHostInterface.ProductLine productLine)
        {
            // The match needs both BRName and Name to be equal under ordinary string equality, so
            // names that differ only in case count as new. The query is lazy and runs when Count
            // is called.
            IEnumerable<MonitoredVariable> pmrFound = Program.VariablesToMonitored.Where(PMR => PMR.BRName == brName && PMR.Name == referenceName);

            // When a match exists, nothing happens: the existing record is not updated, and the
            // caller gets no sign of it.
            if(pmrFound.Count() == 0)
            {
                MonitoredVariable pmrVariable = new MonitoredVariable();
                pmrVariable.Name = referenceName;
                pmrVariable.Description = description;
                pmrVariable.Value = initialValue;
                pmrVariable.Code = string.Empty;
                pmrVariable.RefType = reftype;
                pmrVariable.ReferenceSymbol = referenceSymbol;
                pmrVariable.MemoryOffSet = memoryOffset;
                pmrVariable.PhysicalAddress = physicalAddress;
                pmrVariable.Type = type;
                pmrVariable.Units = units;
                pmrVariable.Items = 0;
                // Size is computed from the items argument and the type argument.
                pmrVariable.Size = cCustomTypes.GetVariableSize(type, items);
                pmrVariable.ShowMode = showMode;
                pmrVariable.MinGraphLimit = minGraphLimit;
                pmrVariable.MaxGraphLimit = maxGraphLimit;
                pmrVariable.MinValue = minValue;
                pmrVariable.MaxValue = maxValue;
                pmrVariable.CheckThreshold = checkThreshold;
                pmrVariable.AcquisitionPeriod = acquisitionPeriod;
                pmrVariable.EnumerationName = enumerationName;
                pmrVariable.ValPrecision = valPrecision;
                pmrVariable.ValMultiplier = valMultiplier;
                pmrVariable.ValOffSet = valOffSet;
                pmrVariable.DisplayName = displayName;
                pmrVariable.DisplayValue = string.Empty;
                pmrVariable.EngUnitValue = 0;
                pmrVariable.InverseRatio = inverseRatio;
                pmrVariable.BRName = brName;
                pmrVariable.ParentIndex = parentIndex;
                pmrVariable.NumberOfBits = numOfBits;
                pmrVariable.OrderNumber = 0;
                pmrVariable.VariableReferenceType = varType;
                pmrVariable.Origin = origin;
                // The formatter gets the record after its type, range and scaling fields are set;
                // ProductLine, Id and IsCalculated are assigned only after this call.
                pmrVariable.DisplayValue = PMRVariableFormatter.DisplayValue(pmrVariable, initialValue);
                pmrVariable.ProductLine = productLine;
                pmrVariable.Id = board;
                // True here, against false for records built by GetPMRsVariables.
                pmrVariable.IsCalculated = true;
                Program.VariablesToMonitored.Add(pmrVariable);
            }
        }
    }
}
