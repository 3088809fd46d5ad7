/*
 * Decides whether a firmware fits a food preservation board. The firmware code is first replaced
 * by the InternalName from the firmware's S-record header, when the content loads and the header
 * has that key. Its first two characters are then compared with the board hardware ID, and a
 * hardware ID of exactly two 0xFF characters is accepted for any firmware.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.Bridge.Interfaces.FoodPreservation;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.Bridge.Services.FoodPreservation
{
    internal class FoodPreservationCompatibilityRuler : IFoodPreservationCompatibilityRuler
    {
        private readonly ISRecordHeaderInspector _inspector;

        public FoodPreservationCompatibilityRuler(ISRecordHeaderInspector inspector)
        {
            _inspector = inspector;
        }

        public bool IsCompatibleFirmware(string firmwareIdBeforeProgramming, string firmwareIdAfterProgramming,
            string boardHardwareId, string firmware)
        {
            bool retVal = false;

            // Prefers the code from the firmware header, so the check does not rest only on the
            // code reported after programming.
            string actualFirmwareCode = RetrieveActualFirmwareCode(firmwareIdAfterProgramming, firmware);
            var hardware0xFFList = new List<byte>();

            // Each char is converted to a byte, so the list can be compared with the two 0xFF
            // bytes below.
            foreach (byte c in boardHardwareId)
            {
                hardware0xFFList.Add(c);
            }

            // Only an ID of exactly two 0xFF characters matches here; otherwise the first two
            // characters must agree, e.g. ID "A7x" and code "A7B" match, while any ID or code
            // shorter than two characters never does.
            if (hardware0xFFList.SequenceEqual(new byte[] { 0xFF, 0xFF }))
            {
                retVal = true;
            }
            else
                retVal = actualFirmwareCode.Length >= 2 && boardHardwareId.Length >= 2 &&
                         boardHardwareId[0] == actualFirmwareCode[0] && boardHardwareId[1] == actualFirmwareCode[1];

            return retVal;
        }

        public string RetrieveActualFirmwareCode(string fwCode, string fwContent)
        {
            string actualFirmwareCode = fwCode;
            SimpleSRecord record = new SimpleSRecord();

            // A LoadData result of 0 is taken as success; on any other result, or when
            // InternalName is absent, fwCode is returned unchanged.
            if (record.LoadData(fwContent) == 0)
            {
                Dictionary<string, object> headerProperties = _inspector.Inspect(record, ProductLine.FoodPreservation);

                if (headerProperties.ContainsKey("InternalName"))
                {
                    actualFirmwareCode = headerProperties["InternalName"].ToString();
                }
            }

            return actualFirmwareCode;
        }
    }
}
