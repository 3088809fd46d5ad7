/*
 * Serves as the host side of an interface that command assemblies call to drive a connected
 * device. It connects and resets the device, reads and writes references, runs firmware routines,
 * and manages calculated references, tests and enumerations. Nearly every public member first runs
 * ThrowIf guards on the active protocol adapter type and on Program.currentAssemblyEvent. It then
 * works on static state in Program: protocol and its TableProcessor, VariablesToMonitored, Tests
 * and serviceDataName. Device values move from RemoteControlItem entries read through
 * TableProcessor into MonitoredVariable entries, which PMRVariableFormatter turns into display,
 * code and engineering values. Board-aware overloads key variables as "board-name" and also match
 * Id, while the simpler overloads pass a null board into the shared private helpers.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Soldenix.Wg.Lpd.Daas;
    using Sytavio.RENBETIX.Daas;
    using Sytavio.RENBETIX.Motorola;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.CommandAssembly.Plugin;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector;
    using Sytavio.RENBETIX.SRec;
    using Sytavio.RENBETIX.Symbol;
    using Sytavio.Sidekick.Diagnostics.Interfaces;
    using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
    using Sytavio.MIT;
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Utilities;
    using global::SidekickPC.Localization;
    using BoardId = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId;
    using ProductLine = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.ProductLine;
    using CommandCode = Soldenix.Wg.Lpd.Daas.CommandCode;

    /// <summary>
    /// The class has no instance fields, so every instance reads and changes the same static state
    /// on Program. A side effect of one call, such as a board overload replacing
    /// Program.serviceDataName, is therefore seen by every later call from any caller.
    /// </summary>
    public class HostImplementation : IHostInterface3
    {
        /// <summary>
        /// Resets the device through the table processor, optionally sleeps and reconnects, and
        /// then refreshes cached static values. It re-reads every item in the static collection in
        /// one Read call and recomputes the value, code, display name, display value and
        /// engineering value of each non-calculated monitored variable whose reference type is one
        /// of the three static kinds.
        /// </summary>
        public void ResetDevice(int waitMilliseconds, bool bConnectAgain)
        {
            Program.Diagnostic.SetCulture();
            // ThrowIf prefixes the message with the name of this method, so a script running under
            // the MACS adapter gets an exception that names ResetDevice. The same two event checks
            // follow because the reset path needs the table processor in a connected session.
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            // The reset is issued before the wait and the reconnect, so the wait gives the device
            // time to come back before ConnectDevice tries the serial port.
            Program.protocol.TableProcessor.Reset();
            // A zero or negative wait skips the sleep. This also keeps negative values away from
            // Thread.Sleep, which blocks forever on -1 and throws on other negative numbers.
            if (waitMilliseconds > 0)
            {
                this.Wait(waitMilliseconds);
            }

            // The bool from ConnectDevice is ignored here. A failed reconnect leaves IsConnected
            // false, but the static re-read below still runs.
            if (bConnectAgain)
            {
                this.ConnectDevice();
            }

            // The refresh runs only when static items exist. An empty static collection leaves the
            // monitored values exactly as they were before the reset.
            if (RCICollection.StaticCollection.Count > 0)
            {
                // A single Read over the whole static collection fills every item first, so the
                // loop below only copies cached values out with RCICollection.GetValue and does no
                // device traffic per variable.
                Program.protocol.TableProcessor.Read(RCICollection.StaticCollection);

                // ToList takes a snapshot of the matching variables, so the loop iterates a fixed
                // copy while it changes properties on the live entries.
                foreach (MonitoredVariable pmr in
                    Program.VariablesToMonitored.Where(
                        pmr =>
                        pmr.RefType == ReferenceType.mrtRTStatic || pmr.RefType == ReferenceType.mrtStatic ||
                        pmr.RefType == ReferenceType.mrtStaticEEPROM).ToList())
                {
                    // Calculated variables have no device memory behind them. Their script-written
                    // values are left untouched by the reset.
                    if (pmr.IsCalculated == false)
                    {
                        // The value is looked up by UniqueName and Id, so board-prefixed entries
                        // pick up the item read for their own board.
                        pmr.Value = RCICollection.GetValue(RCICollection.StaticCollection, pmr.UniqueName, pmr.Id);

                        // With no enumeration name the code becomes an empty string. Otherwise the
                        // enumeration item code for this service data and value is stored.
                        pmr.Code = string.IsNullOrEmpty(pmr.EnumerationName) ? string.Empty : PMRVariableFormatter.getEnumItemCode(pmr.EnumerationName, pmr.ServiceData, pmr.Value);
                        // A display name already set is kept. Only an empty one is filled with the
                        // default name for the reference type.
                        pmr.DisplayName = string.IsNullOrEmpty(pmr.DisplayName) ? PMRVariableFormatter.DisplayName(pmr.RefType) : pmr.DisplayName;
                        // For the variables named PNC and ELC, a value of -1 is shown as "--"
                        // rather than formatted. For example, Value -1 displays "--", while Value
                        // 5 goes through PMRVariableFormatter.DisplayValue like any other
                        // variable.
                        if (pmr.Name == "PNC" || pmr.Name == "ELC")
                        {
                            if (pmr.Value == -1)
                            {
                                pmr.DisplayValue = "--";
                            }
                            else
                            {
                                pmr.DisplayValue = PMRVariableFormatter.DisplayValue(pmr, pmr.Value);
                            }

                        }
                        else
                        {
                            pmr.DisplayValue = PMRVariableFormatter.DisplayValue(pmr, pmr.Value);
                        }
                        
                        pmr.EngUnitValue = PMRVariableFormatter.getEngValue(pmr, pmr.Value);
                    }
                }

                // Program.Tests is checked for null before ResetBindings is called on it.
                if (Program.Tests != null)
                {
                    Program.Tests.ResetBindings();
                }
            }
        }

        /// <summary>
        /// Opens the connection on the configured serial port and returns true unless the table
        /// processor throws ConnectionException. Any other exception type passes straight to the
        /// caller.
        /// </summary>
        public bool ConnectDevice()
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            // Starts as true so that a Connect call that returns normally reports success without
            // further checks.
            bool connected = true;

            try
            {
                Program.protocol.TableProcessor.Connect(ApplicationSettings.Communication_SerialPort);
            }
            catch (Soldenix.Wg.Lpd.Daas.ConnectionException)
            {
                // Marks the protocol as disconnected, so the Connected property and the connection
                // check in ReadReference both see the failure.
                Program.protocol.IsConnected = false;
                BaseLogger.ClearIfNecessary();
                connected = false;
            }

            return connected;
        }

        /// <summary>
        /// Blocks the calling thread for the given time. Unlike most members it has no event or
        /// protocol guard, so it can be called during any event.
        /// </summary>
        public void Wait(int waitMilliseconds)
        {
            Thread.Sleep(waitMilliseconds);
        }

        /// <summary>
        /// Looks up an enumeration item by enumeration name, item name and item code within the
        /// current Program.serviceDataName, and returns the value of the first match. If nothing
        /// matches, it throws a HostInterfaceException whose message lists the three inputs. The
        /// board overloads set serviceDataName before they call this method.
        /// </summary>
        public int GetEnumerationItemValue(string enumerationName, string itemName, string itemCode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            int value = 0;
            // The query is lazy, so the Count and ElementAt calls below each run it again over
            // Program.EnumItem.
            IEnumerable<EnumerationItem> enumItem =
                Program.EnumItem.Where(ENUM => (ENUM.Name == enumerationName && ENUM.ItemName == itemName && ENUM.Code == itemCode && ENUM.ServiceData == Program.serviceDataName));

            // When several items match, only the first in Program.EnumItem order is used.
            if (enumItem != null && enumItem.Count() > 0)
            {
                value = enumItem.ElementAt(0).Value;
            }
            else
            {
                // Builds a multi-line message such as "enumerationName: Mode", "itemName: Eco",
                // "itemCode: E1" before the resource text for a missing reference.
                string message = "enumerationName: " + enumerationName + Environment.NewLine + "itemName: " +
                                   itemName + Environment.NewLine + "itemCode: " + itemCode;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            return value;
        }

        /// <summary>
        /// Same lookup as the four-argument overload but without the item code, so the first item
        /// matching name, item name and current service data wins even if several codes share that
        /// item name.
        /// </summary>
        public int GetEnumerationItemValue(string enumerationName, string itemName)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            int value = 0;
            // ToList copies Program.EnumItem first, and the filter then runs over that snapshot.
            IEnumerable<EnumerationItem> enumItem = Program.EnumItem.ToList().Where(ENUM => ENUM.Name == enumerationName && ENUM.ItemName == itemName && ENUM.ServiceData == Program.serviceDataName);

            if (enumItem != null && enumItem.Count() > 0)
            {
                value = enumItem.ElementAt(0).Value;
            }
            else
            {
                string message = "enumerationName: " + enumerationName + Environment.NewLine + "itemName: " +
                                 itemName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            return value;
        }

        /// <summary>
        /// Passes a null board, so the name is used without a prefix and only variables whose Id is
        /// null can match.
        /// </summary>
        public ReferenceType GetReferenceType(string referenceName)
        {
            return this.GetReferenceType(null, referenceName);
        }

        /// <summary>
        /// Returns the value of a reference. When no remote control item exists for the name, it
        /// falls back to a calculated monitored variable and returns its stored Value as is.
        /// Otherwise it goes through the offset overloads, which return an engineering value
        /// derived with getEngValue.
        /// </summary>
        public double ReadReference(string referenceName, bool forceRead)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            double retValue = 0;

            // A null board asks for the item without board qualification.
            RemoteControlItem rci = RCICollection.GetRciItem(referenceName, null);
            if (rci == null)
            {
                // Only calculated variables are accepted in this fallback. A non-calculated
                // variable without an item is reported as not found.
                MonitoredVariable pmr = Program.VariablesToMonitored.ToList().Find(item => (item.UniqueName == referenceName && item.IsCalculated));

                if (pmr != null)
                {
                    retValue = pmr.Value;
                }
                else
                {
                    throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                }
            }
            else
            {
                // Reaches the four-argument overload with offset 0 and a null board.
                retValue = this.ReadReference(referenceName, forceRead, 0);
            }
            return retValue;
        }

        /// <summary>
        /// Writes a value to a reference. For a calculated variable it only updates the in-memory
        /// value, display value, engineering value and description, then returns without any device
        /// write. Log variables and metrics are rejected. Every other name, including one unknown
        /// to VariablesToMonitored, goes on to the offset overload, which does the device write or
        /// throws not found.
        /// </summary>
        public void WriteReference(string referenceName, double value)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => pmr.UniqueName == referenceName);
            if (monitoredVariable != null)
            {
                if (monitoredVariable.IsCalculated)
                {
                    // Finds the same entry again by index so the updates go through the list
                    // indexer onto the live entry.
                    int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(pmr => pmr.UniqueName == referenceName);
                    if (pmrIndex >= 0)
                    {
                        Program.VariablesToMonitored[pmrIndex].Value = value;
                        Program.VariablesToMonitored[pmrIndex].DisplayValue = PMRVariableFormatter.DisplayValue(Program.VariablesToMonitored[pmrIndex], value);
                        Program.VariablesToMonitored[pmrIndex].EngUnitValue = PMRVariableFormatter.getEngValue(Program.VariablesToMonitored[pmrIndex], value);
                        Program.VariablesToMonitored[pmrIndex].Description = PMRVariableFormatter.getEnumItemDescription(Program.VariablesToMonitored[pmrIndex].EnumerationName, Program.VariablesToMonitored[pmrIndex].ServiceData, value);
                    }

                    // This return keeps calculated references away from the device write at the
                    // end of the method.
                    return;
                }

                // Only reached for non-calculated variables. These two kinds cannot be written and
                // end the call with an invalid reference type error.
                if ((monitoredVariable.RefType == ReferenceType.mrtLogVariable) ||
                    (monitoredVariable.RefType == ReferenceType.mrtMetric))
                {
                    throw new HostInterfaceException(Resources.Global_Invalid_Reference_Type);
                }
            }

            // Unknown names also reach this call. The offset overload then throws the not-found
            // exception.
            this.WriteReference(referenceName, value, 0);
        }

        /// <summary>
        /// Sends a command that has no payload. The int code is cut to its low byte before it is
        /// cast to CommandCode, so 300 becomes 44 and 0x1FF becomes 0xFF.
        /// </summary>
        public void SendCommandToDevice(int commandCode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            Program.protocol.TableProcessor.SendCommand((CommandCode)(byte)commandCode);
        }

        /// <summary>
        /// This shorter form passes getAll as false, so the helper leaves the inverse-ratio and
        /// display-type slots alone. The two dummy locals only fill the helper's extra ref
        /// parameters and are then discarded.
        /// </summary>
        public void GetReferenceProperties(string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            bool dummyVal1 = false;
            ReferenceDisplayType dummyVal2 = ReferenceDisplayType.rdtAscii;
            this.GetReferenceProperties(null, referenceName, ref minGraphLimit, ref maxGraphLimit, ref minValue, ref maxValue, ref checkLimits, ref valMultiplier, ref valOffset, ref valPrecision, ref dummyVal1, ref dummyVal2, false);
        }

        /// <summary>
        /// Passes assignAll as false, so the stored InverseRatio and ShowMode stay unchanged. The
        /// false and rdtDefault arguments are placeholders the helper ignores.
        /// </summary>
        public void SetReferenceProperties(string referenceName, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, float valMultiplier, float valOffset, int valPrecision)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            this.SetReferenceProperties(null, referenceName, minGraphLimit, maxGraphLimit, minValue, maxValue, checkLimits, valMultiplier, valOffset, valPrecision, false, ReferenceDisplayType.rdtDefault, false);
        }

        /// <summary>
        /// Reports the protocol flag directly. ConnectDevice sets it to false when Connect throws
        /// ConnectionException.
        /// </summary>
        public bool Connected
        {
            get
            {
                return Program.protocol.IsConnected;
            }
        }

        public string Firmware
        {
            get
            {
                return Program.firmware;
            }
        }

        public string Platform
        {
            get
            {
                return Program.platform;
            }
        }

        /// <summary>
        /// Mirrors Program.isTest as a plain bool.
        /// </summary>
        public bool TestProcedure
        {
            get
            {
                if (Program.isTest)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Mirrors Program.isTroubleshooting as a plain bool.
        /// </summary>
        public bool TroubleshootingProcedure
        {
            get
            {
                if (Program.isTroubleshooting)
                {
                    return true;
                }

                return false;
            }
        }

        public string CommandName
        {
            get
            {
                return Program.currentCommand;
            }
        }

        /// <summary>
        /// Reads the name from Program.currentTest, so a current test must be set before this
        /// property is read.
        /// </summary>
        public string TestName
        {
            get
            {
                return Program.currentTest.Name;
            }
        }

        public string TroubleshootingStepName
        {
            get
            {
                return Program.currentTroubleshootingStep;
            }
        }

        /// <summary>
        /// Exposes the same value that the ThrowIf event guards check, so a script can test the
        /// current event before calling a guarded member.
        /// </summary>
        public EventType Event
        {
            get
            {
                return Program.currentAssemblyEvent;
            }
        }

        #region IHostInterface2 Members

        /// <summary>
        /// Adds a null board and forwards to the four-argument overload, which does the work.
        /// </summary>
        public double ReadReference(string referenceName, bool forceRead, int offset)
        {
            return this.ReadReference(referenceName, forceRead, offset, null);
        }

        /// <summary>
        /// Reads a reference as text. It looks the name up in the static collection and then in the
        /// dynamic collection. It always reads the item from the device, with no cached path, and
        /// converts the item to an ASCII string through Program.Diagnostic.GetAsciiStringPMRValue.
        /// </summary>
        public string ReadStringReference(string referenceName)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            // The null checks below treat a null result from the indexer as "not in this
            // collection". A name present in both collections therefore resolves to the static
            // item.
            RemoteControlItem rci = RCICollection.StaticCollection[referenceName];

            if (rci == null)
            {
                rci = RCICollection.DynamicCollection[referenceName];
            }

            if (rci == null)
            {
                throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            // By this point rci is known to be non-null, because the null case has already thrown.
            string session = "";
            if (rci != null)
            {
                Program.protocol.TableProcessor.Read(rci);
                session = Program.Diagnostic.GetAsciiStringPMRValue(rci);
            }
            return session;
        }

        /// <summary>
        /// Converts the caller's value back into a raw value and writes it to the device at the
        /// item's address plus offset. It then stores the raw value in the monitored variable and
        /// refreshes its code, display value and engineering value. Calculated variables, log
        /// variables and metrics are rejected. For example, with multiplier 0.5, offset 10 and a
        /// normal ratio, writing 30 sends (30 - 10) / 0.5 = 40.
        /// </summary>
        public void WriteReference(string referenceName, double value, int offset)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            double newValue = value;
            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => pmr.UniqueName == referenceName);
            if (monitoredVariable != null)
            {
                if (monitoredVariable.IsCalculated ||
                    monitoredVariable.RefType == ReferenceType.mrtLogVariable ||
                    monitoredVariable.RefType == ReferenceType.mrtMetric)
                {
                    throw new HostInterfaceException(Resources.Global_Invalid_Reference_Type);
                }

                // Update value
                newValue = this.CalculateReferenceValue(monitoredVariable, value);
                // The item is looked up without a board, so this overload addresses only items
                // that are not board-qualified.
                RemoteControlItem rci = RCICollection.GetRciItem(referenceName, null);

                if (rci != null)
                {
                    // The shared item's address is shifted only for this write and shifted back
                    // after it, so later reads of the same item use its normal address. Offset 4
                    // on address 0x200 writes at 0x204.
                    rci.Address += offset;
                    // The cast truncates toward zero, so a converted 40.7 is written as 40. The
                    // monitored variable below still stores the unrounded 40.7.
                    rci.Value = (int)newValue;
                    Program.protocol.TableProcessor.Write(rci);
                    rci.Address -= offset;
                }
                else
                {
                    throw new HostInterfaceException(Environment.NewLine + referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                }

                // The raw converted value, not the caller's input, becomes Value. The formatters
                // then derive the display and engineering values from that raw number.
                int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(pmr => pmr.UniqueName == referenceName);
                if (pmrIndex >= 0)
                {
                    Program.VariablesToMonitored[pmrIndex].Value = newValue;
                    Program.VariablesToMonitored[pmrIndex].Code = PMRVariableFormatter.getEnumItemCode(Program.VariablesToMonitored[pmrIndex].EnumerationName, Program.VariablesToMonitored[pmrIndex].ServiceData, newValue);
                    Program.VariablesToMonitored[pmrIndex].DisplayValue = PMRVariableFormatter.DisplayValue(Program.VariablesToMonitored[pmrIndex], newValue);
                    Program.VariablesToMonitored[pmrIndex].EngUnitValue = PMRVariableFormatter.getEngValue(Program.VariablesToMonitored[pmrIndex], newValue);
                }
            }
            else
            {
                throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// Converts an engineering value into the raw value for a device write. Only vrtNormal
        /// variables are converted, and all other variable types return the input unchanged. A
        /// normal ratio computes (value - offset) / multiplier. An inverse ratio computes
        /// multiplier / (value - offset); for example, multiplier 100, offset 0 and value 4 gives
        /// 25.
        /// </summary>
        private double CalculateReferenceValue(MonitoredVariable var, double valueToShow)
        {
            double value = valueToShow;
            double factor = 1;
            double offset = 0;

            if (var.VariableReferenceType == VariableType.vrtNormal)
            {
                factor = var.ValMultiplier;
                offset = var.ValOffSet;
                if (var.InverseRatio == false)
                {
                    value = (value - offset) / factor;
                }
                else
                {
                    // When the value equals the offset the inverse formula would divide by zero,
                    // so Double.MaxValue is returned instead.
                    if (value != offset)
                        value = (factor / (value - offset));
                    else
                        value = Double.MaxValue;
                }
            }

            return value;
        }

        #endregion

        #region IHostInterface Interface

        /// <summary>
        /// Sends a command with a payload and returns the mapped result. The extraData buffer and
        /// resBytes are passed by ref through SendCommandByDAAS, so the caller gets back the buffer
        /// contents and the count reported by the processor. The command code is cut to its low
        /// byte, as in the overload without a payload.
        /// </summary>
        public CommandResult SendCommandToDevice(int commandCode, int extraDataLength, ref byte[] extraData, ref int resBytes)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            return this.SendCommandByDAAS((CommandCode)(byte)commandCode, extraDataLength, ref extraData, ref resBytes);
        }

        /// <summary>
        /// Passes getAll as true, so inverseRatio and showShowMode are also filled from the
        /// variable.
        /// </summary>
        public void GetReferenceProperties(string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision, ref bool inverseRatio, ref ReferenceDisplayType showShowMode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            this.GetReferenceProperties(null, referenceName, ref minGraphLimit, ref maxGraphLimit, ref minValue, ref maxValue, ref checkLimits, ref valMultiplier, ref valOffset, ref valPrecision, ref inverseRatio, ref showShowMode, true);
        }

        /// <summary>
        /// Passes assignAll as true, so InverseRatio and ShowMode are stored as well. The display
        /// type is converted through GetShowModeType.
        /// </summary>
        public void SetReferenceProperties(string referenceName, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, float valMultiplier, float valOffset, int valPrecision, bool inverseRatio, ReferenceDisplayType showShowMode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            this.SetReferenceProperties(null, referenceName, minGraphLimit, maxGraphLimit, minValue, maxValue, checkLimits, valMultiplier, valOffset, valPrecision, inverseRatio, showShowMode, true);
        }

        /// <summary>
        /// Changes where a monitored variable lives in memory and its data type. This is allowed
        /// only while the current event is OnPreConnect, and every other event throws. The type
        /// text is parsed after lowering its case, and the real type is refused. Any failure inside
        /// the parse block, including that refusal, is rethrown as a HostInterfaceException that
        /// keeps the original message.
        /// </summary>
        public void SetPhysicalReferenceProperties(string referenceName, int Address, int MemoryOffset, string dataType)
        {
            Program.Diagnostic.SetCulture();

            if (Program.currentAssemblyEvent != EventType.OnPreConnect)
            {
                throw new HostInterfaceException(Resources.hostImplementation_ChangePhysicalReferences);
            }

            DataType data;
            try
            {
                // StringToEnum receives the lower-cased text, so the caller's casing is normalised
                // before parsing.
                data = cCustomTypes.StringToEnum<DataType>(dataType.ToLower());
                if (data == DataType.vtReal)
                {
                    throw new HostInterfaceException(Resources.hostImplementation_RealTypeNotAllowed);
                }
            }
            catch (Exception exception)
            {
                // This catch also catches the real-type HostInterfaceException thrown just above
                // and rethrows a new one with the same message.
                throw new HostInterfaceException(exception.Message);
            }

            // Matches by UniqueName only. For a board-qualified variable the caller must pass the
            // prefixed "board-name" form.
            int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(var => var.UniqueName == referenceName);

            if (pmrIndex != -1)
            {
                Program.VariablesToMonitored[pmrIndex].MemoryOffSet = MemoryOffset;
                // The int address is reinterpreted as uint, so a negative argument such as -1
                // becomes 4294967295.
                Program.VariablesToMonitored[pmrIndex].PhysicalAddress = (uint)Address;
                // The text is parsed a second time here. This gives the same value as data, which
                // the earlier block has already checked.
                Program.VariablesToMonitored[pmrIndex].Type = cCustomTypes.StringToEnum<DataType>(dataType.ToLower());
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// Returns the memory offset, physical address and data type of the first variable with
        /// this UniqueName. The address is cast from uint to int, and the type is returned as the
        /// enum member's name.
        /// </summary>
        public void GetPhysicalReferenceProperties(string referenceName, ref int Address, ref int MemoryOffset, ref string dataType)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => pmr.UniqueName == referenceName);

            if (monitoredVariable != null)
            {
                MemoryOffset = monitoredVariable.MemoryOffSet;
                Address = (int)monitoredVariable.PhysicalAddress;
                dataType = monitoredVariable.Type.ToString();
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// Creates a calculated reference that has no board and no device memory. The name must not
        /// collide with any item in either remote control collection or with an existing calculated
        /// variable. The type must not be a log variable or a metric, and a non-empty enumeration
        /// name must exist.
        /// </summary>
        public void AddCalculatedReference(string referenceName, ReferenceType type, float initialValue, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, int valPrecision, ReferenceDisplayType showMode, string units, string description, string enumerationName)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);

            // Checks the dynamic collection first and then the static one. A hit in either rejects
            // the name, so a calculated reference can never shadow a device item.
            if (RCICollection.GetRciItem(RCICollection.DynamicCollection, referenceName, null) != null ||
                RCICollection.GetRciItem(RCICollection.StaticCollection, referenceName, null) != null)
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + Environment.NewLine + Resources.hostImplementation_CalcReferenceNameConflict);
            }

            // GetVariable is lazy, so the UniqueName filter and the Count below run against the
            // live list at the moment of counting.
            var variables = this.GetVariable(pmr => pmr.IsCalculated);
            IEnumerable<MonitoredVariable> calcPMR = variables.Where(PMR => PMR.UniqueName == referenceName);

            if (calcPMR.Count() > 0)
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + Environment.NewLine + Resources.hostImplementation_CalcReferenceAlreadyExists);
            }

            if ((type != ReferenceType.mrtLogVariable) && (type != ReferenceType.mrtMetric))
            {
                // Throws before anything is added when a non-empty enumeration name is unknown. An
                // empty or null name skips the check.
                CheckEnumeration(enumerationName);

                // Fills the rest of AddVariable's arguments with fixed defaults: the name also as
                // reference symbol and display name, address and memory offset 0, real type with
                // one item, multiplier 1, offset 0, no bit-field name, 8 bits, vrtNormal, no
                // board, Sidekick origin and the DishCare product line. A null display value lets
                // AddVariable format one.
                this.AddVariable(referenceName, type, initialValue, minGraphLimit, maxGraphLimit, minValue, maxValue, checkLimits, valPrecision, this.GetShowModeType(showMode), units, description, enumerationName, referenceName, 0, 0, DataType.vtReal, 1, 0, 1, 0, referenceName, false, string.Empty, 0, 8, VariableType.vrtNormal, null, OriginType.dmSidekick, ProductLine.DishCare, null);
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.Global_Invalid_Reference_Type);
            }
        }

        /// <summary>
        /// Refuses the MACS adapter, then removes by plain name with no board.
        /// </summary>
        public void RemoveCalculatedReference(string referenceName)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.RemoveCalculatedReference(referenceName, null);
        }

        /// <summary>
        /// Removes every calculated variable matching the name, under a lock on
        /// VariablesToMonitored. Non-calculated variables are never removed, and a name with no
        /// match returns quietly without an error.
        /// </summary>
        public void RemoveCalculatedReference(string referenceName, BoardId? board)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            lock (Program.VariablesToMonitored)
            {
                Func<MonitoredVariable, bool> predicate;
                if (board == null)
                {
                    // With no board, only the plain name is compared. The Id is not checked in
                    // this branch.
                    predicate = pmr => pmr.UniqueName == referenceName && pmr.IsCalculated;
                }
                else
                {
                    // String.Format writes the board enum member's name, so a board B with
                    // reference Temp matches the UniqueName "B-Temp", and its Id must also equal
                    // B.
                    predicate = pmr => pmr.UniqueName == string.Format("{0}-{1}", board, referenceName) && pmr.Id == board && pmr.IsCalculated;
                }

                // Where runs over a ToList copy, so removing items from the live list inside the
                // loop does not change the sequence being iterated.
                IEnumerable<MonitoredVariable> variables = Program.VariablesToMonitored.ToList().Where(predicate);

                if (variables.Count() > 0)
                {
                    foreach (MonitoredVariable item in variables)
                    {
                        Program.VariablesToMonitored.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// Reports the end of a test. The result picks a message and an icon, and a pending result
        /// picks none. If a MonitorForm is open and the most recent one needs a reset, that form is
        /// reset on its UI thread and the message, if any, is then shown. Without such a form the
        /// call returns without any visible effect, and an unknown result throws
        /// ApplicationException.
        /// </summary>
        public void TestEnd(TestResult testResult)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            string messageStr = "";
            MessageBoxIcon icon = MessageBoxIcon.Asterisk;

            switch (testResult)
            {
                // Aborted and failed both use the hand icon. Only the message text differs between
                // them.
                case TestResult.trAborted:
                    messageStr = Resources.hostImplementation_TestAbort;
                    icon = MessageBoxIcon.Hand;
                    break;

                case TestResult.trFailed:
                    messageStr = Resources.hostImplementation_TestFail;
                    icon = MessageBoxIcon.Hand;
                    break;

                case TestResult.trPassed:
                    messageStr = Resources.hostImplementation_TestPass;
                    icon = MessageBoxIcon.Asterisk;
                    break;

                // Pending leaves messageStr empty, so the reset below can still run but no message
                // box appears.
                case TestResult.trPending:
                    break;

                default:
                    throw new System.ApplicationException("Unexpected TestEnd result:" + testResult.ToString());
            }

            // Last picks the MonitorForm opened most recently, and both conditions are read from
            // that same form.
            if (Application.OpenForms.OfType<MonitorForm>().Any() &&
                Application.OpenForms.OfType<MonitorForm>().Last().NeedsReset)
            {
                try
                {
                    MonitorForm monitor = Application.OpenForms.OfType<MonitorForm>().Last();
                    UIThreadMarshaler thread = new UIThreadMarshaler(monitor);
                    // The reset is marshalled onto the form's own thread because the form is a
                    // WinForms control. If the form has been disposed meanwhile, the exception is
                    // swallowed and the message is still shown.
                    thread.Execute(new MethodInvoker(delegate { monitor.ResetMonitorForm(); }));
                }
                catch (ObjectDisposedException)
                {
                }

                if (messageStr != "")
                {
                    MessageBox.Show(messageStr, Resources.hostImplementation_TestResultCaption, MessageBoxButtons.OK, icon);
                }
            }
        }

        /// <summary>
        /// Goes through VisibleTest, so reserved test names are ignored without an error.
        /// </summary>
        public void ShowTest(string testName)
        {
            this.VisibleTest(testName, true);
        }

        public void HideTest(string testName)
        {
            this.VisibleTest(testName, false);
        }

        /// <summary>
        /// Returns one pair per test, made of its name and visibility, in the order of
        /// Program.Tests. Reserved tests are included.
        /// </summary>
        public List<KeyValuePair<string, bool>> ListAllTests()
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            List<KeyValuePair<string, bool>> TestAndItsVisibilty = new List<KeyValuePair<string, bool>>();

            foreach (DiagnosticTest test in Program.Tests)
            {
                TestAndItsVisibilty.Add(new KeyValuePair<string, bool>(test.Name, test.Visible));
            }

            return TestAndItsVisibilty;
        }

        /// <summary>
        /// Uses a null board, so only variables with a null Id can be hidden this way.
        /// </summary>
        public void HideReference(string referenceName)
        {
            this.HideReference(referenceName, null);
        }

        /// <summary>
        /// Uses a null board. The board overload also refreshes the bindings after changing
        /// visibility.
        /// </summary>
        public void ShowReference(string referenceName)
        {
            this.ShowReference(referenceName, null);
        }

        /// <summary>
        /// Resolves a firmware function name to its physical address from the symbol table of the
        /// first connected board. The key must match exactly, and a missing name throws with the
        /// name on its own line.
        /// </summary>
        public int GetFirmwareFunctionAddress(string Name)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);

            int address = 0;

            Dictionary<string, Function> functions = Program.protocol.ConnectedBoards[0].SymbolVariables.Functions;

            if (functions.ContainsKey(Name))
            {
                address = (int)functions[Name].PhysicalAddress;
                return address;
            }
            else
            {
                throw new HostInterfaceException(Resources.hostImplementation_FunctionNameNotFound + Environment.NewLine + Name);
            }
        }

        /// <summary>
        /// Reads the variable table of the first connected board. Unlike the function lookup it has
        /// no protocol or event guard.
        /// </summary>
        public int GetFirmwareVariableAddress(string Name)
        {
            int address = 0;

            Dictionary<string, Variable> variables = Program.protocol.ConnectedBoards[0].SymbolVariables.Variables;

            if (variables.ContainsKey(Name))
            {
                address = (int)variables[Name].PhysicalAddress;
                return address;
            }
            else
            {
                throw new HostInterfaceException(Resources.hostImplementation_VariableNameNotFound + Environment.NewLine + Name);
            }
        }

        /// <summary>
        /// Runs firmware code at a physical address through the table processor, which is used as a
        /// DaasTableProcessor. The return value is whatever that routine reports.
        /// </summary>
        public int ExecuteFirmwareRoutine(int physicalAddress)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            return ((Program.protocol.TableProcessor as DaasTableProcessor).ExecuteFirmwareRoutine(physicalAddress));
        }

        public int ExecuteFirmwareRoutine(int physicalAddress, int param)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            return ((Program.protocol.TableProcessor as DaasTableProcessor)).ExecuteFirmwareRoutine(physicalAddress, param);
        }

        /// <summary>
        /// Resolves the name through the function table, not the variable table, and then runs the
        /// routine at that address. The guards here repeat the ones in the called overloads.
        /// </summary>
        public int ExecuteFirmwareRoutine(string variableName)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            int address = this.GetFirmwareFunctionAddress(variableName);
            return this.ExecuteFirmwareRoutine(address);
        }

        public int ExecuteFirmwareRoutine(string variableName, int param)
        {
            this.ThrowIf(Program.protocol is MacsProtocolAdapterClass, Resources.hostImplementation_NotMACS);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            int address = this.GetFirmwareFunctionAddress(variableName);
            return this.ExecuteFirmwareRoutine(address, param);
        }

        /// <summary>
        /// Applies the culture first and then returns the calling thread's current culture, so the
        /// result shows what SetCulture left on this thread.
        /// </summary>
        public System.Globalization.CultureInfo GetSelectedCulture()
        {
            Program.Diagnostic.SetCulture();
            return Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Returns the most recently opened MainForm, or null when none is open, for use as a
        /// dialog owner.
        /// </summary>
        public Form ParentForm
        {
            get
            {
                return Application.OpenForms.OfType<MainForm>().LastOrDefault();
            }
        }

        /// <summary>
        /// Each MACS accessor refuses the DAAS adapter and then resolves a fresh or shared service
        /// from Program.factory. Which one the caller gets depends on the factory's registration.
        /// </summary>
        public IConfigurationRetriever MACS_GetConfigurationRetriever()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            IConfigurationRetriever instance = Program.factory.GetInstance<IConfigurationRetriever>();
            return instance;
        }

        public IMessageNotifier MACS_GetMessageNotifier()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<IMessageNotifier>();
        }

        public ILoadActivator MACS_GetLoadActivator()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<ILoadActivator>();
        }

        public ILoadConfigurationRetriever MACS_GetLoadConfigurationRetriever()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<ILoadConfigurationRetriever>();
        }

        /// <summary>
        /// Turns a finished data-flash read into text and stores it per board. The reader's SRecord
        /// result is serialised to a temporary file, read back, joined with newlines and prefixed
        /// with a title that gives the address range. A null result stores nothing. A second save
        /// for a board already in dataFlashContents throws, because Dictionary.Add refuses
        /// duplicate keys.
        /// </summary>
        public void MACS_SavingDataFlash(ref ILongOperation Reader, BoardId board, uint startAddress, uint endAddress)
        {
            // Reader must be an IDataReader, such as the object MACS_ReadingDataFlash returns. The
            // as cast only gives a usable Result for that type.
            ISRecord result = (Reader as IDataReader).Result;

            if (result != null)
            {
                // The dictionary is created on first use, so earlier entries are kept across calls
                // until something else clears Program.dataFlashContents.
                if (Program.dataFlashContents == null)
                {
                    Program.dataFlashContents = new Dictionary<BoardId, string>();
                }

                string tempFileName = System.IO.Path.GetTempFileName();
                ISRecordSerializer moSerializer =
                    ObjectFactory.Instance().Instantiate<ISRecordSerializer>().Setup(Environment.NewLine, 0x1E, SRecordFormatCodes.S2_S8_FORMAT);
                moSerializer.Serialize(result, tempFileName, false);
                string contents = string.Join(Environment.NewLine, System.IO.File.ReadAllLines(tempFileName));

                // X4 pads to at least four hex digits, so start 0x10 and end 0x1FFFF give "Read
                // contents between 0x0010 and 0x1FFFF".
                string title = string.Format("Read contents between 0x{0:X4} and 0x{1:X4}", startAddress, endAddress);
                string content = title + Environment.NewLine + Environment.NewLine + contents;

                Program.dataFlashContents.Add(board, content);
            }
        }

        /// <summary>
        /// Prepares a read of one memory area on a board and returns the reader as a long
        /// operation. Its Result is what MACS_SavingDataFlash and MACS_GetLongOperationResult read
        /// later. It also marks the current activity as data-flash reading.
        /// </summary>
        public ILongOperation MACS_ReadingDataFlash(BoardId board, uint startAddress, uint endAddress)
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            Program.currentStatus.Activity = ActivityTypes.DataFlashReading;
            string message = string.Empty;
            IDataReader dataReader = null;
            MemoryArea[] areas = new MemoryArea[] { new MemoryArea(startAddress, endAddress) };
            dataReader = Program.factory.GetInstance<IDataReader>();
            dataReader.Setup(board, areas);
            return dataReader;
        }

        /// <summary>
        /// Returns the reader's SRecord result, or null when there is none. As in the save method,
        /// Reader must be an IDataReader.
        /// </summary>
        public object MACS_GetLongOperationResult(ref ILongOperation Reader)
        {
            ISRecord result = (Reader as IDataReader).Result;

            if (result != null)
            {
                return result;
            }

            return null;
        }

        public IMessageInspector<M> MACS_GetMessageInspector<M>() where M : MacsMessage
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<IMessageInspector<M>>();
        }

        public IActionRepeater MACS_GetActionRepeater()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<IActionRepeater>();
        }

        public IAlarmHistoryRetriever MACS_GetAlarmHistoryRetriever()
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            return Program.factory.GetInstance<IAlarmHistoryRetriever>();
        }

        /// <summary>
        /// Adds a calculated reference with full control over type, item count, display name,
        /// variable type, board, origin and product line. The duplicate check here compares Name
        /// and Id, not UniqueName. It has no protocol or event guard. It passes an empty reference
        /// symbol, multiplier 1, offset 0 and a bit count of 1.
        /// </summary>
        public void AddCalculatedReference(string referenceName, ReferenceType reftype, double initialValue, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, int valPrecision, ShowMode showMode, string units, string description, string enumerationName, DataType type, int items, string displayName, VariableType varType, BoardId? board, OriginType origin, ProductLine productLine)
        {
            var variables = this.GetVariable(var => var.Name == referenceName && var.Id == board);

            if (variables.Count() == 0)
            {
                this.AddVariable(referenceName, reftype, initialValue, minGraphLimit, maxGraphLimit, minValue, maxValue, checkLimits, valPrecision, showMode, units, description, enumerationName, String.Empty, 0, 0, type, items, 0, 1, 0, displayName, false, "", 0, 1, varType, board, origin, productLine, null);
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + Environment.NewLine + Resources.hostImplementation_CalcReferenceAlreadyExists);
            }
        }

        /// <summary>
        /// Adds a point to the chart series and prints a log line, but only when the dynamic
        /// collection is empty. Otherwise the call does nothing.
        /// </summary>
        public void UpdateLog()
        {
            if ((RCICollection.DynamicCollection.Count == 0))
            {
                if (Program.seriesList != null)
                {
                    Program.seriesList.AddXY();
                }
                DiagnosticLogger.PrintLine();
            }
        }

        /// <summary>
        /// Registers a new diagnostic test for a service data set, together with two command rows,
        /// one for OnEntry and one for OnExit, that run the same command with the same parameter. A
        /// test with the same name and service data already present makes it throw. Both rows
        /// record insertBy as creator and updater with the current local time.
        /// </summary>
        public void AddDiagnosticTest(string serviceData,
                                      string name,
                                      string description,
                                      string displayName,
                                      string commandName,
                                      double paramValue,
                                      string insertBy)
        {
            IEnumerable<DiagnosticTest> test =
                    Program.Tests.ToList().Where(t => (t.Name == name && t.ServiceData == serviceData));

            if (test.Count() == 0)
            {
                // Only tests of the same service data count toward the order number, so each
                // service data keeps its own sequence.
                IEnumerable<DiagnosticTest> temp = Program.Tests.Where(t => t.ServiceData == serviceData);
                int order;
                if (temp.Count() > 0)
                {
                    // Sorting by OrderNumber and taking the last gives the highest number.
                    // Existing orders 0, 3 and 5 give 5, and the new test gets 6.
                    order = temp.OrderBy(t => t.OrderNumber).LastOrDefault().OrderNumber;
                }
                else
                {
                    // Starting from -1 makes the pre-increment below give 0 to the first test of a
                    // service data.
                    order = -1;
                }

                DiagnosticTest newTest = new DiagnosticTest(serviceData, name, description, displayName, ++order, commandName);
                Program.Tests.Add(newTest);
                Program.dtDiagnosticTestCommand.AddDiagnosticTestCommandRow(name,
                                            serviceData,
                                            commandName,
                                            "OnEntry",
                                            insertBy,
                                            DateTime.Now,
                                            insertBy,
                                            DateTime.Now, paramValue);

                Program.dtDiagnosticTestCommand.AddDiagnosticTestCommandRow(name,
                                            serviceData,
                                            commandName,
                                            "OnExit",
                                            insertBy,
                                            DateTime.Now,
                                            insertBy,
                                            DateTime.Now, paramValue);

                // AcceptChanges marks the two new rows as unchanged in the table's change
                // tracking.
                Program.dtDiagnosticTestCommand.AcceptChanges();
            }
            else
            {
                throw new HostInterfaceException(string.Format("Test: {0} - Service Data: {1} already exists", name, serviceData));
            }
        }

        #endregion

        #region IHostInterface3 Members

        /// <summary>
        /// Returns the software identity of the connected board with this Id. When no board
        /// matches, it returns a new Identification whose ServiceData is "Unknown".
        /// IsAlarmEnumSpecialCase treats that marker the same as an empty service data.
        /// </summary>
        public IHostInterface.Identification MACS_GetBoardIdentification(BoardId? id)
        {
            this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
            ConnectedBoard board = Program.protocol.ConnectedBoards.Find(item => item.Id == id);

            if (board == null)
            {
                return new IHostInterface.Identification()
                {
                    ServiceData = "Unknown"
                };
            }

            return board.SWIdentity;
        }

        /// <summary>
        /// Board-aware read. Without a remote control item for the board, it falls back to any
        /// monitored variable named "board-name" with that Id, calculated or not, and returns its
        /// raw Value. With an item, it reads through the four-argument overload using the
        /// unprefixed name.
        /// </summary>
        public double ReadReference(string referenceName, bool forceRead, BoardId? id)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            double retValue = 0;

            RemoteControlItem rci = RCICollection.GetRciItem(referenceName, id);

            if (rci == null)
            {
                MonitoredVariable pmr = null;
                if (id != null)
                {
                    // The prefix is added only in this fallback branch. The item branch below
                    // still passes the plain name, because the four-argument overload builds its
                    // own prefix.
                    referenceName = string.Format("{0}-{1}", id, referenceName);
                }

                pmr = Program.VariablesToMonitored.ToList().Find(item => (item.UniqueName == referenceName && item.Id == id));

                if (pmr != null)
                {
                    retValue = pmr.Value;
                }
                else
                {
                    throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                }
            }
            else
            {
                retValue = this.ReadReference(referenceName, forceRead, 0, id);
            }

            return retValue;
        }

        /// <summary>
        /// Reads a device-backed reference and returns it converted by getEngValue. A cached item
        /// value is used only when forceRead is false, static variables have been read once, and
        /// the offset is 0. Calculated variables, log variables and metrics are rejected, and the
        /// variable and its item must both exist.
        /// </summary>
        public double ReadReference(string referenceName, bool forceRead, int offset, BoardId? board)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            double refenceValue = 0;

            // A non-zero offset forces a read because the cached Value belongs to the unshifted
            // address. Likewise, before the first static read there is no cached value to use.
            if (!Program.staticVarsAlreadyRead || offset != 0)
            {
                forceRead = true;
            }

            // Board-qualified variables are stored as "board-name", so board B and name Temp look
            // for "B-Temp" with Id B. The plain name is still used for the item lookup below.
            string UniqueName = board != null ? string.Format("{0}-{1}", board, referenceName) : referenceName;
            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => (pmr.UniqueName == UniqueName && pmr.Id == board));

            if (monitoredVariable != null)
            {
                if (monitoredVariable.IsCalculated ||
                    monitoredVariable.RefType == ReferenceType.mrtLogVariable ||
                    monitoredVariable.RefType == ReferenceType.mrtMetric)
                {
                    throw new HostInterfaceException(Resources.Global_Invalid_Reference_Type);
                }

                RemoteControlItem remoteControl = RCICollection.GetRciItem(referenceName, board);

                if (remoteControl == null)
                {
                    throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                }

                if (!forceRead)
                {
                    refenceValue = remoteControl.Value;
                }
                else
                {
                    // The offset shifts the shared item only for this read, so a later read at
                    // offset 0 uses the item's normal address again.
                    remoteControl.Address += offset;
                    // When the protocol is missing or disconnected, no read happens and the value
                    // is whatever the item already held.
                    if (Program.protocol != null && Program.protocol.IsConnected)
                    {
                        Program.protocol.TableProcessor.Read(remoteControl);
                    }

                    remoteControl.Address -= offset;
                    refenceValue = remoteControl.Value;
                }

                // The raw item value is converted for the caller, so the result depends on the
                // variable's multiplier, offset and ratio settings.
                refenceValue = PMRVariableFormatter.getEngValue(monitoredVariable, refenceValue);
            }
            else
            {
                throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            return refenceValue;
        }

        /// <summary>
        /// Updates an in-memory calculated variable for a board. It never writes to the device, and
        /// the guard refuses the DAAS adapter. Every exception inside, including guard failures, is
        /// caught and dropped, so the call always returns normally. A name that does not match a
        /// calculated variable with this Id is simply ignored.
        /// </summary>
        public void WriteReference(string referenceName, double value, BoardId? id)
        {
            try
            {
                Program.Diagnostic.SetCulture();
                this.ThrowIf(Program.protocol is DaasProtocolAdapterClass, Resources.hostImplementation_NotDAAS);
                this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
                this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
                if (id != null)
                {
                    referenceName = string.Format("{0}-{1}", id, referenceName);
                }
                // Requires the "board-name" form, IsCalculated and a matching Id together. A
                // device-backed variable with the same name is never changed here.
                int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(pmr => (pmr.UniqueName == referenceName && pmr.IsCalculated && pmr.Id == id));
                if (pmrIndex >= 0)
                {
                    // An equal value skips the refresh, so code, engineering value, display value
                    // and description are recomputed only when the value actually changes.
                    if (Program.VariablesToMonitored[pmrIndex].Value != value)
                    {
                        Program.VariablesToMonitored[pmrIndex].Value = value;
                        Program.VariablesToMonitored[pmrIndex].Code = PMRVariableFormatter.getEnumItemCode(Program.VariablesToMonitored[pmrIndex].EnumerationName, Program.VariablesToMonitored[pmrIndex].ServiceData, value);
                        Program.VariablesToMonitored[pmrIndex].EngUnitValue = PMRVariableFormatter.getEngValue(Program.VariablesToMonitored[pmrIndex], value);
                        Program.VariablesToMonitored[pmrIndex].DisplayValue = PMRVariableFormatter.DisplayValue(Program.VariablesToMonitored[pmrIndex], value);
                        Program.VariablesToMonitored[pmrIndex].Description = PMRVariableFormatter.getEnumItemDescription(Program.VariablesToMonitored[pmrIndex].EnumerationName, Program.VariablesToMonitored[pmrIndex].ServiceData, value);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads raw bytes from startAddress up to but not including stopAddress. This works only
        /// under the DAAS adapter, and any other adapter throws with an empty message. Ranges
        /// longer than 50 bytes are read as a chain of 50-byte reads. For example, 0x1000 to 0x1078
        /// is 120 bytes, read as 50, 50 and then 20.
        /// </summary>
        public List<byte> ReadMemoryRange(int startAddress, int stopAddress, int bank)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);

            if (Program.protocol is DaasProtocolAdapterClass)
            {
                RemoteControlItem tempRci = null;
                List<byte> data;

                // The length excludes stopAddress itself, so 0x100 to 0x110 gives 16 bytes.
                int len = stopAddress - startAddress;

                // Start addresses above 0xFFFF are refused before any read.
                if (startAddress > 0xFFFF)
                {
                    throw new HostInterfaceException(Resources.InvalidMemoryStartAddress);
                }

                // The last byte must also lie within 0xFFFF. Start 0xFFF0 with length 20 ends at
                // 0x10003, so that range is refused.
                if (len > 0 && ((startAddress + len - 1) > 0xFFFF))
                {
                    throw new HostInterfaceException(Resources.InvalidMemoryRange);
                }

                // A fresh item is used, so the reads do not move or overwrite any entry in the
                // shared collections.
                tempRci = new RemoteControlItem();
                tempRci.Address = startAddress;
                tempRci.Bank = bank;

                if (len <= 50) // The firmware response limitation
                {
                    tempRci.ByteLen = len;
                    Program.protocol.TableProcessor.Read(tempRci);
                    data = new List<byte>(tempRci.InternalValueArray);
                }
                else
                {
                    int count = 0;
                    // The chunk count is the ceiling of len / 50. Length 120 has remainder 20 and
                    // so needs 3 chunks, while length 100 has remainder 0 and needs exactly 2.
                    int mod = len % 50;
                    if (mod > 0)
                    {
                        count = (len / 50) + 1;
                    }
                    else
                    {
                        count = len / 50;
                    }

                    int iter = 0;
                    data = new List<byte>();
                    // Every chunk read asks for 50 bytes, including the last one, which is trimmed
                    // afterwards.
                    tempRci.ByteLen = 50;

                    while (iter < count)
                    {
                        iter++;
                        Program.protocol.TableProcessor.Read(tempRci);

                        // Each chunk keeps the byte order of a single read, as a short range does.
                        byte[] array = tempRci.InternalValueArray;

                        // Only the final chunk is trimmed, and only when len is not a multiple of
                        // 50. The trim keeps the first mod bytes.
                        if (iter == count && mod > 0)
                        {
                            List<byte> appendedArray = new List<byte>(array);
                            appendedArray.RemoveRange(mod, appendedArray.Count - mod);
                            array = appendedArray.ToArray();
                        }

                        data.AddRange(array); // May be limited in the number of items.
                        // Moves the start of the next chunk past the 50 bytes just read.
                        tempRci.Address += 50;
                    }
                }

                return data;
            }
            else
            {
                throw new HostInterfaceException("");
            }
        }

        /// <summary>
        /// Reads a reference from the device and returns a snapshot that combines the item's layout
        /// and value with the scaling, limits, units and display type of the monitored variable.
        /// The read happens before the variable lookup, so a name with an item but no matching
        /// variable still causes device traffic before it throws.
        /// </summary>
        public MemoryReferenceItem GetMemoryReferenceItem(string referenceName, BoardId? id)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            MemoryReferenceItem MRI = null;
            string dateString = string.Empty;
            string unit = string.Empty;
            double valMultiplier = 0;
            double valOffset = 0;
            int valPrecision = 0;
            bool inverseRatio = false;
            double minGraphLimit = 0;
            double maxGraphLimit = 0;
            double minValue = 0;
            double maxValue = 0;
            RemoteControlItem rci;
            rci = RCICollection.GetRciItem(referenceName, id);

            if (rci == null)
            {
                throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            // This read has no forceRead option and no connection check, unlike ReadReference.
            Program.protocol.TableProcessor.Read(rci);

            string stateName = string.Empty;

            ReferenceDisplayType showMode = ReferenceDisplayType.rdtAscii;

            // Matches on Name only, without UniqueName or board, so the first variable with that
            // name supplies the scaling, whichever board it belongs to.
            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => (pmr.Name == referenceName));

            if (monitoredVariable != null)
            {
                valMultiplier = monitoredVariable.ValMultiplier;
                valOffset = monitoredVariable.ValOffSet;
                valPrecision = monitoredVariable.ValPrecision;
                inverseRatio = monitoredVariable.InverseRatio;
                minGraphLimit = monitoredVariable.MinGraphLimit;
                maxGraphLimit = monitoredVariable.MaxGraphLimit;
                minValue = monitoredVariable.MinValue;
                maxValue = monitoredVariable.MaxValue;
                unit = monitoredVariable.Units;
                // The stored ShowMode is converted to the interface's display type, and unmapped
                // modes become rdtDefault.
                showMode = this.GetReferenceDisplayType(monitoredVariable.ShowMode);

            }
            else
            {
                throw new HostInterfaceException(referenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            MRI = new MemoryReferenceItem(rci.Id,
                                          rci.Address,
                                          rci.ByteOffset,
                                          rci.BitOffset,
                                          rci.ByteLen,
                                          rci.ValueLen,
                                          rci.ParentValueLen,
                                          rci.BitLen,
                                          rci.Bank,
                                          rci.DeltaMS,
                                          rci.BitFieldMask,
                                          rci.Value,
                                          rci.InternalValueArray, unit, showMode, minGraphLimit, maxGraphLimit, minValue, maxValue, valMultiplier, valOffset, valPrecision, inverseRatio);
            return MRI;
        }

        /// <summary>
        /// Collects memory snapshots for the bit fields of a reference. The first variable with
        /// this name must be vrtNormal. Then every variable sharing that Name with a non-empty
        /// BRName adds an item fetched under the composite name "Name|BRName". For Status with bit
        /// fields Door and Lock, that is "Status|Door" and "Status|Lock". The parent entry, whose
        /// BRName is empty, is not added.
        /// </summary>
        public BitFieldItemsCollection GetAssociatedBitFields(string ReferenceName, BoardId? id)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            IHostInterface.BitFieldItemsCollection bfi = new IHostInterface.BitFieldItemsCollection(ReferenceName);
            string dateString = string.Empty;
            string stateName = string.Empty;

            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => (pmr.Name == ReferenceName));

            if (monitoredVariable != null)
            {
                if (monitoredVariable.VariableReferenceType == VariableType.vrtNormal)
                {
                    var variable = Program.VariablesToMonitored.Where(pmr => (pmr.Name == ReferenceName));
                    if (variable.Count() > 0)
                    {
                        foreach (MonitoredVariable var in variable)
                        {
                            if (var.BRName != string.Empty)
                            {
                                // Each composite name must resolve both as a remote control item
                                // and as a monitored variable Name inside GetMemoryReferenceItem,
                                // or that call throws.
                                bfi.Add(this.GetMemoryReferenceItem(var.Name + "|" + var.BRName, id));
                            }
                        }
                    }
                    else
                    {
                        throw new HostInterfaceException(ReferenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                    }
                }
                else
                {
                    throw new HostInterfaceException(ReferenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
                }
            }
            else
            {
                throw new HostInterfaceException(ReferenceName + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            return bfi;
        }

        /// <summary>
        /// Builds the item list of an enumeration for the current Program.serviceDataName from the
        /// enumeration table, and throws when no item exists for that name and service data.
        /// </summary>
        public SidekickPCEnumerations GetItemsOfEnum(string EnumerationName)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            SidekickPCEnumerations s = new SidekickPCEnumerations(Program.serviceDataName, EnumerationName, Program.dtEnumerationItem);
            string message = string.Empty;

            if (s.EnumDictionary.Count == 0)
            {
                message = "enumerationName: " + EnumerationName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }

            return s;
        }

        public SidekickPCEnumerations GetItemsOfEnum(BoardId id, string EnumerationName)
        {
            // Replaces the global Program.serviceDataName with this board's service data, and
            // later calls keep using it. The board must be among the connected boards.
            Program.serviceDataName = Program.protocol.ConnectedBoards.Find(board => board.Id == id).SWIdentity.ServiceData;
            return this.GetItemsOfEnum(EnumerationName);
        }

        public int GetEnumerationItemValue(BoardId id, string enumerationName, string itemName, string itemCode)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            var itemServices = Program.protocol.ConnectedBoards.Where(b => b.Id == id).Select(b => b.SWIdentity.ServiceData);
            // LastOrDefault makes serviceDataName null when no connected board has this Id, and
            // the lookup then runs with that null service data.
            Program.serviceDataName = itemServices.LastOrDefault();
            return this.GetEnumerationItemValue(enumerationName, itemName, itemCode);
        }

        public int GetEnumerationItemValue(BoardId id, string enumerationName, string itemName)
        {
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            var itemServices = Program.protocol.ConnectedBoards.Where(b => b.Id == id).Select(b => b.SWIdentity.ServiceData);
            Program.serviceDataName = itemServices.LastOrDefault();
            return this.GetEnumerationItemValue(enumerationName, itemName);
        }

        /// <summary>
        /// Returns the reference type of the variable with this UniqueName and Id, using the
        /// "board-name" form when a board is given. The catch replaces every exception, including
        /// the not-found one thrown inside the try, with a HostInterfaceException carrying the
        /// generic internal-error text.
        /// </summary>
        public ReferenceType GetReferenceType(BoardId? id, string referenceName)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            ReferenceType referenceType = ReferenceType.mrtUnknown;

            try
            {
                if (id != null)
                {
                    referenceName = string.Format("{0}-{1}", id, referenceName);
                }

                var variables = this.GetVariable(var => var.UniqueName == referenceName && var.Id == id);
                if (variables.Count() > 0)
                {
                    referenceType = variables.ElementAt(0).RefType;
                }
                else
                {

                    string message = "referenceName: " + referenceName + " serviceData:" + Program.serviceDataName;
                    throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
                }
            }
            catch (Exception)
            {
                throw new HostInterfaceException(Resources.Global_InternalError);
            }

            return referenceType;
        }

        /// <summary>
        /// Board-specific get with every slot filled, including inverse ratio and display type.
        /// </summary>
        public void GetReferenceProperties(BoardId id, string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision, ref bool inverseRatio, ref ReferenceDisplayType showShowMode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            this.GetReferenceProperties(id, referenceName, ref minGraphLimit, ref maxGraphLimit, ref minValue, ref maxValue, ref checkLimits, ref valMultiplier, ref valOffset, ref valPrecision, ref inverseRatio, ref showShowMode, true);
        }

        /// <summary>
        /// Board-specific set that also stores the inverse ratio and the display type.
        /// </summary>
        public void SetReferenceProperties(BoardId id, string referenceName, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, float valMultiplier, float valOffset, int valPrecision, bool inverseRatio, ReferenceDisplayType showShowMode)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            this.SetReferenceProperties(id, referenceName, minGraphLimit, maxGraphLimit, minValue, maxValue, checkLimits, valMultiplier, valOffset, valPrecision, inverseRatio, showShowMode, true);
        }

        /// <summary>
        /// Like the first-board lookup, but it reads the symbol table of the named board. That
        /// board must be connected, because Find returns null otherwise.
        /// </summary>
        public int GetFirmwareVariableAddress(BoardId board, string Name)
        {
            int address = 0;
            ConnectedBoard connectedBoard = Program.protocol.ConnectedBoards.Find(item => item.Id == board);
            Dictionary<string, Variable> variables = connectedBoard.SymbolVariables.Variables;

            if (variables.ContainsKey(Name))
            {
                address = (int)variables[Name].PhysicalAddress;
                return address;
            }
            else
            {
                throw new HostInterfaceException(Resources.hostImplementation_VariableNameNotFound + Environment.NewLine + Name);
            }
        }

        /// <summary>
        /// After making the variables visible, it resets the list bindings so bound views pick up
        /// the change. HideReference does not do this.
        /// </summary>
        public void ShowReference(string referenceName, BoardId? board)
        {
            this.VisibleReference(referenceName, board, true);
            Program.VariablesToMonitored.ResetBindings();
        }

        public void HideReference(string referenceName, BoardId? board)
        {
            this.VisibleReference(referenceName, board, false);
        }

        /// <summary>
        /// Exposes Program.DetectionReport directly, with no protocol guard.
        /// </summary>
        public IHostInterface.DetectionReport MACS_BoardsReport
        {
            get { return Program.DetectionReport; }
        }

        #endregion

        /// <summary>
        /// Creates a calculated MonitoredVariable and appends it to VariablesToMonitored, unless
        /// one with the same BRName, Name and Id already exists, in which case the call does
        /// nothing. ServiceData is set before the engineering value, display value and description
        /// are derived, because the description lookup below passes PMR.ServiceData.
        /// </summary>
        private void AddVariable(string referenceName, ReferenceType reftype, double initialValue, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, int valPrecision, ShowMode showMode, string units, string description, string enumerationName, string referenceSymbol, int memoryOffset, uint physicalAddress, DataType type, int items, int acquisitionPeriod, double valMultiplier, double valOffSet, string displayName, bool inverseRatio, string brName, int parentIndex, int numOfBits, VariableType varType, BoardId? board, OriginType origin, ProductLine productLine, string displayValue)
        {
            Program.Diagnostic.SetCulture();
            var variable = this.GetVariable(var => var.BRName == brName && var.Name == referenceName && var.Id == board);

            // The variable was not added before			
            if (variable.Count() == 0)
            {
                MonitoredVariable PMR = new MonitoredVariable();
                PMR.IsCalculated = true;
                PMR.Name = referenceName;
                PMR.Value = initialValue;
                PMR.Code = string.Empty;
                PMR.RefType = reftype;
                PMR.ReferenceSymbol = referenceSymbol;
                PMR.MemoryOffSet = memoryOffset;
                PMR.PhysicalAddress = physicalAddress;
                PMR.Type = type;
                PMR.Units = units;
                PMR.Items = items; // Items
                // Size is derived from the data type and the item count rather than passed in.
                PMR.Size = cCustomTypes.GetVariableSize(type, items);
                PMR.ShowMode = showMode;
                PMR.MinGraphLimit = minGraphLimit;
                PMR.MaxGraphLimit = maxGraphLimit;
                PMR.MinValue = minValue;
                PMR.MaxValue = maxValue;
                PMR.CheckThreshold = checkLimits;
                PMR.AcquisitionPeriod = acquisitionPeriod;
                PMR.EnumerationName = enumerationName;
                PMR.ValPrecision = valPrecision;
                PMR.ValMultiplier = valMultiplier;
                PMR.ValOffSet = valOffSet;
                PMR.DisplayName = displayName;
                PMR.InverseRatio = inverseRatio;
                PMR.BRName = brName;
                PMR.ParentIndex = parentIndex;
                PMR.NumberOfBits = numOfBits;
                PMR.OrderNumber = 0;
                PMR.VariableReferenceType = varType;
                PMR.Origin = origin;
                // Falls back to formatting initialValue when no display value is supplied.
                PMR.DisplayValue = displayValue == null ? PMRVariableFormatter.DisplayValue(PMR, initialValue) : displayValue;
                PMR.IsVisible = true;
                PMR.ProductLine = productLine;
                PMR.Id = board;

                // FabricCare variables take their service data from their board's identification,
                // with the Alarm-Enum fallback. Every other product line uses the current
                // Program.serviceDataName.
                if (productLine == ProductLine.FabricCare)
                {
                    PMR.ServiceData = this.IsAlarmEnumSpecialCase(enumerationName, board);
                }
                else
                {
                    PMR.ServiceData = Program.serviceDataName;
                }

                PMR.EngUnitValue = PMRVariableFormatter.getEngValue(PMR, initialValue);
                PMR.DisplayValue = PMRVariableFormatter.DisplayValue(PMR, initialValue);

                if (string.IsNullOrEmpty(enumerationName))
                {
                    PMR.Description = description;
                }
                else
                {
                    // With an enumeration, the description is the enumeration item's description
                    // for the initial value in this service data, and the description argument is
                    // not used.
                    PMR.Description = PMRVariableFormatter.getEnumItemDescription(enumerationName, PMR.ServiceData, initialValue);
                }

                Program.VariablesToMonitored.Add(PMR);

                // A chart series keyed by UniqueName is added only when the series list exists.
                if (Program.seriesList != null)
                {
                    Program.seriesList.AddSerie(PMR.UniqueName);
                }
            }
        }

        /// <summary>
        /// Returns the service data of the given board. For the "Alarm-Enum" enumeration only, when
        /// that service data is empty or "Unknown", it takes the first detected board that has a
        /// known service data. Because MACS_GetBoardIdentification refuses the DAAS adapter, this
        /// path throws under DAAS.
        /// </summary>
        private string IsAlarmEnumSpecialCase(string enumerationName, BoardId? board)
        {
            string serviceData = this.MACS_GetBoardIdentification(board).ServiceData;

            if (enumerationName == "Alarm-Enum")
            {
                if (serviceData == string.Empty || serviceData == "Unknown")
                {
                    // Only boards whose detection state is Detected are considered, in the order
                    // the report enumerates them.
                    var lastDetection = Program.DetectionReport.Detection.Where(d => d.Value == BoardDetectionState.Detected);

                    foreach (KeyValuePair<BoardId, BoardDetectionState> item in lastDetection)
                    {
                        BoardId tempId = item.Key;
                        string tempServiceData = this.MACS_GetBoardIdentification(tempId).ServiceData;

                        if (tempServiceData != string.Empty && tempServiceData != "Unknown")
                        {
                            serviceData = tempServiceData;
                            // Stops at the first usable board. If none qualifies, the original
                            // empty or "Unknown" value is returned.
                            break;
                        }
                    }
                }
            }

            return serviceData;
        }

        /// <summary>
        /// Sets IsVisible on every variable whose UniqueName or Name equals the name, after an
        /// optional "board-name" prefix, and whose Id matches the board. A plain name such as Temp
        /// therefore also reaches bit-field entries that share the Name Temp. It throws when
        /// nothing matches.
        /// </summary>
        private void VisibleReference(string referenceName, BoardId? board, bool visible)
        {
            Program.Diagnostic.SetCulture();
            if (board != null)
            {
                referenceName = string.Format("{0}-{1}", board, referenceName);
            }

            var variables = this.GetVariable(var => (var.UniqueName == referenceName || var.Name == referenceName) && var.Id == board);

            if (variables.Count() > 0)
            {
                foreach (MonitoredVariable item in variables)
                {
                    // Finds the position of this exact entry so the change goes through the list
                    // indexer.
                    int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(var => var == item);
                    Program.VariablesToMonitored[pmrIndex].IsVisible = visible;
                }
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// An empty or null enumeration name passes. Any other name must appear in the enumeration
        /// table's default view, for any service data, or a HostInterfaceException is thrown.
        /// </summary>
        private static void CheckEnumeration(string enumerationName)
        {
            if (!string.IsNullOrEmpty(enumerationName))
            {
                EnumerationService enumService = new EnumerationService();
                IEnumerable<EnumerationItem> enumItem = enumService.GetEnumerationItems(Program.dtEnumeration.DefaultView).Where(ENUM => ENUM.Name == enumerationName);

                if (enumItem.Count() == 0)
                {
                    throw new HostInterfaceException(enumerationName + ": " + Resources.Global_Enumeration_Does_Not_Exist);
                }
            }
        }

        /// <summary>
        /// Changes the visibility of the first test with this name, whatever its service data.
        /// Reserved names return without change, and an unknown name throws "Test not found".
        /// </summary>
        private void VisibleTest(string testName, bool visible)
        {
            Program.Diagnostic.SetCulture();
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnPreConnect, Resources.hostImplementation_NotDuringOnPreConnect);
            this.ThrowIf(Program.currentAssemblyEvent == EventType.OnConnectionLost, Resources.hostImplementation_NotDuringOnConnectionLost);
            if (this.TestIsReserved(testName))
            {
                return;
            }

            int index = Program.Tests.ToList().FindIndex(test => test.Name == testName);
            if (index > -1)
            {
                Program.Tests[index].Visible = visible;
            }
            else
            {
                throw new HostInterfaceException("Test not found");
            }
        }

        /// <summary>
        /// Trims the name and compares it, ignoring case, with four fixed names. For example, "
        /// _reset_alarm " counts as reserved, and a null name throws on Trim.
        /// </summary>
        private bool TestIsReserved(string testName)
        {
            testName = testName.Trim();

            if ((string.Compare(testName, "_DEVICE_ATTACH_DETACH", StringComparison.OrdinalIgnoreCase) == 0)
                || (string.Compare(testName, "_SAVE_RESTORE_HISTORY", StringComparison.OrdinalIgnoreCase) == 0)
                || (string.Compare(testName, "_RESET_ALARM", StringComparison.OrdinalIgnoreCase) == 0)
                || (string.Compare(testName, "_REMOTE_IO_CONTROL", StringComparison.OrdinalIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the ref slots from the variable with this UniqueName and Id, prefixing the name
        /// when a board is given. The inverse ratio and display type are written only when getAll
        /// is true, and their slots otherwise keep the caller's values.
        /// </summary>
        private void GetReferenceProperties(BoardId? id, string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision, ref bool inverseRatio, ref ReferenceDisplayType showShowMode, bool getAll)
        {
            if (id != null)
            {
                referenceName = string.Format("{0}-{1}", id, referenceName);
            }

            MonitoredVariable monitoredVariable = Program.VariablesToMonitored.ToList().Find(pmr => pmr.UniqueName == referenceName && pmr.Id == id);

            if (monitoredVariable != null)
            {
                // The stored doubles are narrowed to float here, so values beyond float precision
                // come back rounded.
                minGraphLimit = (float)monitoredVariable.MinGraphLimit;
                maxGraphLimit = (float)monitoredVariable.MaxGraphLimit;
                minValue = (float)monitoredVariable.MinValue;
                maxValue = (float)monitoredVariable.MaxValue;
                checkLimits = monitoredVariable.CheckThreshold;
                valMultiplier = (float)monitoredVariable.ValMultiplier;
                valOffset = (float)monitoredVariable.ValOffSet;
                valPrecision = monitoredVariable.ValPrecision;

                if (getAll)
                {
                    inverseRatio = monitoredVariable.InverseRatio;
                    showShowMode = this.GetReferenceDisplayType(monitoredVariable.ShowMode);
                }
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// Stores limits and scaling on the variable with this UniqueName and Id, prefixing the
        /// name when a board is given. The inverse ratio and show mode are written only when
        /// assignAll is true, and a missing variable throws.
        /// </summary>
        private void SetReferenceProperties(BoardId? id, string referenceName,
                                           float minGraphLimit,
                                           float maxGraphLimit,
                                           float minValue,
                                           float maxValue,
                                           bool checkLimits,
                                           float valMultiplier,
                                           float valOffset,
                                           int valPrecision,
                                           bool inverseRatio,
                                           ReferenceDisplayType showShowMode,
                                           bool assignAll)
        {
            if (id != null)
            {
                referenceName = string.Format("{0}-{1}", id, referenceName);
            }

            int pmrIndex = Program.VariablesToMonitored.ToList().FindIndex(var => var.UniqueName == referenceName && var.Id == id);

            if (pmrIndex != -1)
            {
                Program.VariablesToMonitored[pmrIndex].MinGraphLimit = minGraphLimit;
                Program.VariablesToMonitored[pmrIndex].MaxGraphLimit = maxGraphLimit;
                Program.VariablesToMonitored[pmrIndex].MinValue = minValue;
                Program.VariablesToMonitored[pmrIndex].MaxValue = maxValue;
                Program.VariablesToMonitored[pmrIndex].CheckThreshold = checkLimits;
                Program.VariablesToMonitored[pmrIndex].ValMultiplier = valMultiplier;
                Program.VariablesToMonitored[pmrIndex].ValOffSet = valOffset;
                Program.VariablesToMonitored[pmrIndex].ValPrecision = valPrecision;

                if (assignAll)
                {
                    Program.VariablesToMonitored[pmrIndex].InverseRatio = inverseRatio;
                    Program.VariablesToMonitored[pmrIndex].ShowMode = this.GetShowModeType(showShowMode);
                }
            }
            else
            {
                string message = "referenceName: " + referenceName;
                throw new HostInterfaceException(message + ": " + Resources.hostImplementation_ReferenceNotFound);
            }
        }

        /// <summary>
        /// Maps the stored show mode to the interface's display type. ValOffSet and any unlisted
        /// mode both give rdtDefault.
        /// </summary>
        private ReferenceDisplayType GetReferenceDisplayType(ShowMode showMode)
        {
            ReferenceDisplayType referenceDisplay = ReferenceDisplayType.rdtDefault;

            switch (showMode)
            {
                case ShowMode.AlarmEnum:
                    referenceDisplay = ReferenceDisplayType.rdtAlarmEnum;
                    break;

                case ShowMode.ValOffSet:
                    referenceDisplay = ReferenceDisplayType.rdtDefault;
                    break;

                case ShowMode.BitField:
                    referenceDisplay = ReferenceDisplayType.rdtBitField;
                    break;

                case ShowMode.DateTime:
                    referenceDisplay = ReferenceDisplayType.rdtTimeDate;
                    break;

                case ShowMode.ASCII:
                    referenceDisplay = ReferenceDisplayType.rdtAscii;
                    break;
            }

            return referenceDisplay;
        }

        /// <summary>
        /// Reverse of the mapping above. rdtDefault and any unlisted display type both give
        /// ValOffSet, so rdtDefault and ValOffSet map onto each other in both directions.
        /// </summary>
        private ShowMode GetShowModeType(ReferenceDisplayType refDisplayType)
        {
            ShowMode showMode = ShowMode.ValOffSet;

            switch (refDisplayType)
            {
                case ReferenceDisplayType.rdtAlarmEnum:
                    showMode = ShowMode.AlarmEnum;
                    break;

                case ReferenceDisplayType.rdtDefault:
                    showMode = ShowMode.ValOffSet;
                    break;

                case ReferenceDisplayType.rdtBitField:
                    showMode = ShowMode.BitField;
                    break;

                case ReferenceDisplayType.rdtTimeDate:
                    showMode = ShowMode.DateTime;
                    break;

                case ReferenceDisplayType.rdtAscii:
                    showMode = ShowMode.ASCII;
                    break;
            }
            return showMode;
        }

        /// <summary>
        /// Returns a lazy filter over the live list. Each Count or ElementAt on the result runs the
        /// predicate again against whatever the list holds at that moment.
        /// </summary>
        private IEnumerable<MonitoredVariable> GetVariable(Func<MonitoredVariable, bool> predicate)
        {
            var variable = Program.VariablesToMonitored.Where(predicate);
            return variable;
        }

        /// <summary>
        /// Sends a command with a payload through the table processor, used as a
        /// DaasTableProcessor. The length is cast to ushort, so 70000 becomes 4464. The result byte
        /// count comes back through resBytes, and the processor's result is mapped to
        /// CommandResult.
        /// </summary>
        private CommandResult SendCommandByDAAS(CommandCode command, int extraDataLength, ref byte[] extraData, ref int resBytes)
        {
            ushort dataLength = (ushort)extraDataLength;
            ushort resultBytes = 0;
            DaasTableProcessor processor = Program.protocol.TableProcessor as DaasTableProcessor;
            GeneralResult result = processor.SendCommand(command, dataLength, ref extraData, ref resultBytes);
            resBytes = resultBytes;
            return GetCommandResult(result);
        }

        /// <summary>
        /// Maps the processor result to the interface result. Any value not listed in the switch,
        /// including a reset result, comes back as cdrColdReset.
        /// </summary>
        private CommandResult GetCommandResult(GeneralResult commres)
        {
            CommandResult result = CommandResult.cdrColdReset;

            switch (commres)
            {
                case GeneralResult.DAAS_OK:
                    result = CommandResult.cdrOK;
                    break;

                case GeneralResult.NOT_COMPLETE:
                    result = CommandResult.cdrNoResponse;
                    break;

                case GeneralResult.NOT_SUPPORTED:
                    result = CommandResult.cdrNotImplemented;
                    break;

                case GeneralResult.DAAS_FAILURE:
                    result = CommandResult.cdrError;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Throws when the condition holds, prefixing the message with the name of the method that
        /// called ThrowIf. Frame 1 of the new stack trace is that caller, so a refusal in
        /// ConnectDevice reads "ConnectDevice : " followed by the resource text.
        /// </summary>
        private void ThrowIf(bool condition, string message)
        {
            if (condition)
            {
                StackTrace trace = new StackTrace();
                string methodName = trace.GetFrame(1).GetMethod().Name;
                throw new HostInterfaceException(string.Format("{0} : {1}", methodName, message));
            }
        }
    }
}
