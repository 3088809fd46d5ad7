/*
 * Reads flash contents from the device over DAAS. Execute uploads the read plugin for the
 * configured memory type once, then reads each requested area in chunks of Mcu_ReadingBufferSize
 * bytes and returns one SRecordChunk per area, starting at the area's first address. Each chunk is
 * tried up to Reading_ReadAttempts times with a sleep between attempts, and its byte count goes to
 * the notifier once it succeeds. The same plugin is handed out for sector selection. Memory types
 * other than internal and external flash throw RetrieveContentsException.
 */
using System.Collections;
using System.Diagnostics;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Components.Commands
{
    [Sytavio.MIT.Interfaces.Utilities.Command]
    class RetrieveContents : IRetrieveContents, IDependOnSelectSector
    {
        public IProcedureProgressNotifier Notifier { get; set; }
        public IDaasLibAdapter Daaslib { get; private set; }
        public ILogger Logger { get; private set; }
        public MemoryType MemType { get; private set; }
        public ISettings Settings { get; private set; }
        public ITimeService TimeService { get; private set; }
        public IPluginUploader Uploader { get; private set; }

        public RetrieveContents(ISettings settings, 
                                ILogger logger,
                                IDaasLibAdapter daaslib,
                                IPluginUploader uploader,
                                ITimeService timeService,
                                MemoryType memType,
                                IProcedureProgressNotifier notifier)
        {
            Notifier    = notifier;
            Settings    = settings;
            Logger      = logger;
            Daaslib     = daaslib;
            Uploader    = uploader;
            TimeService = timeService;
            MemType        = memType;
        }

        /// <summary>
        /// Sector selection uses the same plugin as reading, chosen by MemType.
        /// </summary>
        public IPluginDescriptor GetSelectSectorPlugin()
        {
            return GetReadPlugin();
        }

        public SRecordChunk[] Execute(MemoryArea[] areasToRead)
        {
            Uploader.Upload(GetReadPlugin());
            ArrayList rec_contents_list = new ArrayList();
            foreach (var sector in areasToRead)
            {
                var rec_chunk = Read(sector);
                if (rec_chunk != null) rec_contents_list.Add(rec_chunk);
            }
            return rec_contents_list.ToArray(typeof(SRecordChunk)) as SRecordChunk[];
        }

        /// <summary>
        /// Reads whole buffers while they fit, then one shorter tail. With a buffer of 0x100 and an
        /// area 0x1000–0x1250, the loop reads 0x1000–0x10FF and 0x1100–0x11FF and stops when last
        /// reaches 0x12FF. The tail then reads 0x1200–0x1250 (0x51 bytes). An area smaller than the
        /// buffer skips the loop and is read whole by the tail.
        /// </summary>
        private SRecordChunk Read(MemoryArea area)
        {
            uint first = area.FirstAddress;
            uint last = first + Settings.Mcu_ReadingBufferSize - 1;
            // A buffer size of 0 makes last one below first, which this assertion catches unless
            // first is 0.
            Trace.Assert(first <= last);
            ArrayList byte_array = new ArrayList();

            while (last <= area.LastAddress)
            {
                byte_array.AddRange(ReadRawContentsWithAttempts(first, last));
                first += Settings.Mcu_ReadingBufferSize;
                last += Settings.Mcu_ReadingBufferSize;
            }

            if (first <= area.LastAddress)
                byte_array.AddRange(ReadRawContentsWithAttempts(first, area.LastAddress));

            byte[] contents = byte_array.ToArray(typeof(byte)) as byte[];

            return new SRecordChunk(area.FirstAddress, contents);
        }

        /// <summary>
        /// Makes Reading_ReadAttempts attempts in total: with 3, one read, then up to two retries
        /// logged as attempts #2 and #3, each after a sleep. A final failure throws with the last
        /// result code; success reports the byte count to Notifier.
        /// </summary>
        private byte[] ReadRawContentsWithAttempts(uint firstAddress, uint lastAddress)
        {
            Trace.Assert(Settings.Reading_ReadAttempts != 0);
            Logger.Log("Reading contents of locations between 0x{0:X} and 0x{1:X}", firstAddress, lastAddress);
            SendReadResult result = ReadRowContents(firstAddress, lastAddress);
            for (uint i = 1; (result.Result != GeneralResult.DAAS_OK) && (i) < Settings.Reading_ReadAttempts; i++)
            {
                TimeService.Sleep(Settings.Reading_SleepTimeBetweenReadAttempts);
                Logger.Log("Reading attempt #{0}", i + 1);
                result = ReadRowContents(firstAddress, lastAddress);
            }
            if(result.Result != GeneralResult.DAAS_OK)
                throw new RetrieveContentsException(string.Format("FAILURE: procedure for reading contents has returned the code: {0}", result.Result));
            Notifier.NotifyAmount((uint)result.ReadBytes.Length);
            return result.ReadBytes;
        }

        private SendReadResult ReadRowContents(uint firstAddress, uint lastAddress)
        {
            switch (MemType)
            {
                case MemoryType.FlashInternal:
                    // The length is cast to ushort, so a chunk keeps its true length only up to
                    // 65535 bytes; Mcu_ReadingBufferSize must stay within that.
                    return Daaslib.SendRead(firstAddress, (ushort)(lastAddress - firstAddress + 1), Settings.Mcu_HighByteFirst);
                case MemoryType.FlashExternal:
                    // External flash reads always target CommandCode.BANK_1.
                    return Daaslib.SendExternalRead(firstAddress, (ushort)(lastAddress - firstAddress + 1), Settings.Mcu_HighByteFirst, CommandCode.BANK_1);
                default:
                    throw new RetrieveContentsException(string.Format("Not supported memory type: {0}", MemType));
            }   
        }

        private IPluginDescriptor GetReadPlugin()
        {
            switch (this.MemType)
            {
                case MemoryType.FlashInternal:
                    return this.Settings.Plugin_Read;
                case MemoryType.FlashExternal:
                    return this.Settings.Plugin_FlashExternalRead;
                default:
                    throw new RetrieveContentsException(string.Format("Not supported memory type: {0}", this.MemType));
            }
        }
    }
}
