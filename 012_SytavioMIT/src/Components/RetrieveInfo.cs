/*
 * Reads identification data from the device after uploading the read plugin: hardware id, firmware
 * id and board id. Execute writes into the settings object it receives. On success it replaces the
 * hardware-id address with the one reported by the device and sets the hardware-id size from the
 * product line. Only after that does it read each id whose address is defined. Ids are read
 * through IRetrieveContents as a single memory area each. The two string ids are built from the
 * raw bytes, and the board id is the first byte read. Ids that are skipped keep their earlier
 * values, which are empty strings for the two string ids on a new instance.
 */
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using System.Diagnostics;
using System.Text;

namespace Sytavio.MIT.Components
{
    internal class RetrieveInfo : IRetrieveInfo
    {
        private readonly ILogger logger;
        private readonly IRetrieveContents retrieve_contents;
        private IDaasLibAdapter daas_lib;
        private IPluginUploader uploader;

        public RetrieveInfo(IRetrieveContents retrieve_contents, ILogger logger,
            IDaasLibAdapter daasLib, IPluginUploader uploader)
        {
            this.retrieve_contents = retrieve_contents;
            this.logger = logger;

            this.daas_lib = daasLib;
            this.uploader = uploader;

            HardwareId = string.Empty;
            FirmwareId = string.Empty;
        }

        public void Execute(ISettings settings)
        {
            uploader.Upload(settings.Plugin_Read);

            uint address = 0;
            ushort size = 0;

            // When GetUserData succeeds, the device-reported address replaces the configured one.
            // The board-id address is also cleared, so no separate board-id read happens later.
            // When it fails, both addresses stay as configured.
            var result = daas_lib.GetUserData(settings.Mcu_HighByteFirst, out address, out size);
            if (result == GeneralResult.DAAS_OK)
            {
                settings.Mcu_HardwareIdAddress = address;
                // the Board ID is part of the HW ID
                settings.Mcu_BoardIdAddress = null;
            }

            // Only these three product lines set the size: 2 bytes for FoodPreservation, 3 for
            // FoodPreparation and FabricCare. Any other product line keeps the Mcu_HardwareIdSize
            // already present in settings.
            switch (settings.General_ProductLine)
            {
                case ProductLine.FoodPreservation:
                    // read only part of the HW ID area
                    settings.Mcu_HardwareIdSize = 2;
                    break;
                case ProductLine.FoodPreparation:
                case ProductLine.FabricCare:
                    // read until the Board ID (included)
                    settings.Mcu_HardwareIdSize = 3;
                    break;
            }

            if (settings.Mcu_HardwareIdAddress != null)
            {
                logger.Log("Retrieving Hardware Id...");
                HardwareId = RetrieveString(settings.Mcu_HardwareIdAddress,
                    settings.Mcu_HardwareIdSize,
                    "hardware-id");
                logger.Log("Retrieved Hardware Id: {0}", HardwareId);
            }
            else logger.Log("Skipping Hardware Id retrieval because its address is not defined.");

            if (settings.Mcu_FirmwareIdAddress != null)
            {
                logger.Log("Retrieving Firmware Id...");
                FirmwareId = RetrieveString(settings.Mcu_FirmwareIdAddress,
                    settings.Mcu_FirmwareIdSize,
                    "firmware-id");
                logger.Log("Retrieved Firmware Id: {0}", FirmwareId);
            }
            else logger.Log("Skipping Firmware Id retrieval because its address is not defined.");

            if (settings.Mcu_BoardIdAddress != null)
            {
                logger.Log("Retrieving Board Id...");
                var buffer = ReadContents(settings.Mcu_BoardIdAddress, settings.Mcu_BoardIdSize);
                // Only the first byte read becomes BoardId, whatever Mcu_BoardIdSize asks for.
                BoardId = buffer[0];
                logger.Log("Retrieved Board Id: {0}", BoardId);
            }
            else logger.Log("Skipping Board Id retrieval because its address is not defined.");
        }

        public string HardwareId 
        { get; private set; }

        public byte BoardId 
        { get; private set; }

        public string FirmwareId 
        { get; private set; }

        private string RetrieveString(uint? address, ushort size, string id_for_error_message)
        {
            var buffer = ReadContents(address, size);

            StringBuilder sb = new StringBuilder();
            // Each byte becomes the char with the same code (0 to 255), with no text encoding
            // applied.
            foreach (var item in buffer)
                sb.Append((char)item);

            return sb.ToString();
        }

        private byte[] ReadContents(uint? address, ushort size)
        {
            var area_to_retrieve = CreateArea(address, size);
            var content = retrieve_contents.Execute(area_to_retrieve);

            // The retrieval is expected to return exactly one chunk, starting at the requested
            // address.
            Trace.Assert(content.Length == 1);
            Trace.Assert(content[0].StartAddress == address);

            var chunk = content[0].Contents;

            return chunk;
        }

        private static MemoryArea[] CreateArea(uint? address, ushort size)
        {
            // Callers pass only non-null addresses, since Value would throw on null. The area is
            // inclusive at both ends, so address 0x100 with size 3 covers 0x100 to 0x102.
            return new[] { new MemoryArea(address.Value, address.Value + size - 1) };
        }
    }
}
