/*
 * Turns a database record's Sdf text into one or more loaded SDFManager objects and wraps every
 * failure in a BridgeException tied to that record. LoadPIFFiles treats XML text as a list,
 * loading each text field separately, and otherwise loads the whole text as one. Each text is
 * loaded for the record's platform, corrected by SettingsFixer, and rejected on any nonzero return
 * code.
 */
using System;
using System.Collections.Generic;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.ServiceData
{
    /// <summary>
    /// BCComm.SDFManager throws an exception if something goes wrong. 
    /// This wraps that exception in a container to make handling them simpler at 
    /// a higher level
    /// </summary>
    public class IniFileException : System.ApplicationException
    {
        public IniFileException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Builds the programming information managers for a database record
    /// </summary>
    public class SDFFactory : ISDFFactory
    {
        private static SDFManager LoadPIFInformation(string pifText, string platform, BridgeDataSet.BridgeDataTableRow DBRecord)
        {
            SDFManager sdfManager = new SDFManager();
            SDFReturnCodes returnCode = SDFReturnCodes.MEM_MAP_OK;

            try
            {
                returnCode = sdfManager.LoadData(pifText, platform);
                // The correction runs before the return code is checked, so it also runs on text
                // that LoadData reported as failing.
                new SettingsFixer().FixWrongValuesInSdfFile(sdfManager, pifText);
            }
            catch (Exception ex)
            {
                throw new BridgeException(DBRecord, "Failure while loading the programming information.", ex);
            }

            // This check sits outside the try, so a nonzero code reports its name directly instead
            // of being wrapped by the catch above.
            if (returnCode != 0)
                throw new BridgeException(DBRecord, "Error loading the programming information: " + returnCode.ToString());

            return sdfManager;
        }

        public List<SDFManager> LoadPIFFiles(BridgeDataSet.BridgeDataTableRow DBRecord)
        {
            List<SDFManager> managers = new List<SDFManager>();
            string sdfText = DBRecord.Sdf;
            string platform = DBRecord.Platform;

            if (XmlTextField.IsTextXML(sdfText))
            {
                // The record holds a list of PIF files
                XmlTextField textField = null;
                try
                {
                    textField = new XmlTextField(sdfText);
                }
                catch (Exception ex)
                {
                    throw new BridgeException(DBRecord, "The XML structure for the PIF file list is not valid.", ex);
                }

                // An XML list with no fields is rejected rather than producing an empty result.
                if (textField.TextFields.Length <= 0)
                    throw new BridgeException(DBRecord, "The XML structure for the PIF file list does not contain any items.");

                // Managers keep the order of TextFields, and the first failing entry throws and
                // discards those already loaded.
                foreach (string pifText in textField.TextFields)
                    managers.Add(LoadPIFInformation(pifText, platform, DBRecord));
            }
            else
            {
                managers.Add(LoadPIFInformation(sdfText, platform, DBRecord));
            }

            return managers;
        }
    }
}
