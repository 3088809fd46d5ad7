/*
 * Drives a FlashRunner programmer through FR_COMM_Wrapper: each operation builds a command object
 * and sends it with ExecuteCommand, which throws ProtocolResultException on any non-OK result.
 * HC08_Algorithm calls Open, SetDevice, SetFileToProgram, StartProgrammingBlock and
 * SetSecurityByte, then erase, blank-check, program or verify commands, and finally
 * EndProgrammingBlock. ProgramAndVerifyMemoryregions and EndProgrammingBlock catch that exception
 * and return the result instead, while Program turns it back into an exception. lastAddress, set
 * by SetFileToProgram and Program, is the top address used for progress display.
 */
using System;
using System.Collections.Generic;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.Bridge.Services;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Devices.FlashRunner;

namespace Sytavio.Bridge.Protocols
{
    public class FlashRunnerProtocol : AbstractProtocol
    {
        /// <summary>
        /// Public so that algorithms can append its GetLastError text to their messages.
        /// </summary>
        public FR_COMM_Wrapper FR_Wrapper;
        /// <summary>
        /// Starts at 0 and keeps the value from the last SetFileToProgram or Program call, so
        /// SetDevice and BlankCheckFlash show progress against that earlier top address.
        /// </summary>
        private uint lastAddress; 

        #region Constructor

        public FlashRunnerProtocol(short i16Port)
        {
            m_i16PortNr = i16Port;
            FR_Wrapper = new FR_COMM_Wrapper();
        }
        #endregion Constructor

        public override ProtocolResult TestPort()
        {
            return FR_Wrapper.TestPort(m_i16PortNr);
        }

        public override ProtocolResult Open()
        {
            return FR_Wrapper.Open(m_i16PortNr);
        }

        public override ProtocolResult Close()
        {
            return FR_Wrapper.Close();
        }

        public override Nullable<Sytavio.MIT.Utilities.Endiannes> GetAddressEndiannes()
        {
            return null;
        }

        public ProtocolResult ExecuteCommand(Command c)
        {
            ProtocolResult result = ProtocolResult.OK;
            // Commands whose text contains "NULL" are skipped without contacting the device. The
            // method returns OK whenever it returns at all; failures arrive only as
            // ProtocolResultException, and the device's answer is discarded.
            if (!c.ToString().Contains("NULL"))
            {

                string dummy;
                ThrowIfFailed(FR_Wrapper.SendCommandToFlashRunner(c, out dummy));
            }
            return result;
        }

        /// <summary>
        /// Does not throw; GetContent uses it because it needs the answer text.
        /// </summary>
        private ProtocolResult ExecuteCommand(Command c, out string ans)
        {
            return FR_Wrapper.SendCommandToFlashRunner(c, out ans);
        }

        private void ThrowIfFailed(ProtocolResult protocolResult)
        {
            if (protocolResult != ProtocolResult.OK)
                throw new ProtocolResultException(protocolResult);
        }
        
        public ProtocolResult SetFileToProgram(byte[] buffer, SDFManager.PIFMemMap map)
        {

            ProgressDescription = "Send file to program...";
            // Progress at 50 is shown against the previous lastAddress, before it is updated
            // below.
            DisplayProgressPercentage(50, map.ui32BaseAddress, lastAddress, map.ui32BaseAddress);
            FRBHeader fRBHeader = new FRBHeader();
            // Getting Flash Runner Binary which is has to be fed to flashrunner tool to program the Target MCU
            fRBHeader.GetFlashRunnerBinary(buffer);
            lastAddress = map.ui32BaseAddress + map.ui32Size - 1;


            FR_SDCard_Manager SDCard_Manager = new FR_SDCard_Manager(this);

            // A failed result throws before the source file is selected.
            ThrowIfFailed(SDCard_Manager.SendFRBFileIfNecessary(fRBHeader));

            ExecuteCommand(new TPSETSRC_FILE(fRBHeader.FRB_SRC_FILE_NAME));

            DisplayProgressPercentage(100, map.ui32BaseAddress, lastAddress, map.ui32BaseAddress);

            return ProtocolResult.OK;
        }

        public void SetDevice(Device device, List<Command> setparCommands)
        {
            // The device value only names the progress text; the commands carry the actual setup.
            ProgressDescription = "Initializing FlashRunner for " + device.ToString() + "...";
            ResetDisplayProgress();
            DisplayProgressPercentage(0, 0, lastAddress, 0);

            // Sent in list order; the first failure throws and the remaining commands are not
            // sent.
            foreach (Command c in setparCommands)
            {
                ExecuteCommand(c);
            }

        }

        public void Program(FRBHeader FRB, uint frbPhysicalOffset, SDFManager.PIFMemMap map, DataRegions dataRegions, ref int totalProgrammingTime, ref int writeTime, ref int verifyTime)
        {
            ProgressDescription = "Programming and Verifying FLASH Data...";
            ResetDisplayProgress();
            int startTicks = AbstractProtocol.GetMillisecondCount();

            uint FRBFileIndex = 0;
            lastAddress = map.ui32BaseAddress + map.ui32Size - 1;

            // Rethrows the result that the inner method caught, so on failure the block is not
            // ended here and the times keep their partial sums.
            ThrowIfFailed(ProgramAndVerifyMemoryregions(frbPhysicalOffset, map, dataRegions, ref writeTime, ref verifyTime, ref FRBFileIndex));
            EndProgrammingBlock();
            DisplayProgressPercentage(100, map.ui32BaseAddress, lastAddress, map.ui32BaseAddress + map.ui32Size - 1);

            // Adds to the caller's value rather than replacing it.
            totalProgrammingTime = totalProgrammingTime + (AbstractProtocol.GetMillisecondCount() - startTicks);
        }
        
        public void MassErase(MemType memoryType)
        {
            ProgressDescription = "Erasing FLASH Data...";
            ResetDisplayProgress();

            ExecuteCommand(new TPCMD_MASSERASE(memoryType));            
        }

        public ProtocolResult BlankCheckFlash(SDFManager.PIFMemMap map)
        {
            int size, current = 0;

            ProgressDescription = ("BlankCheck FLASH Data...");
            ResetDisplayProgress();

            foreach (SDFManager.PIFMemRegion region in map.Regions)
            {
                // Each map region is checked as one span; start 0x8000 and stop 0x87FF give a size
                // of 2048.
                size = (int)(region.ui32StopAddress - region.ui32StartAddress) + 1;
                DisplayProgressPercentage(current, map.ui32BaseAddress, lastAddress, region.ui32StartAddress);
                BlankCheck(MemType.F, region.ui32StartAddress, (UInt32)size); 

                // Integer step: three regions advance the bar by 33 each, so it stays below 100
                // here.
                current += 100 / map.Regions.Count;
            }

            // Failures throw from BlankCheck, so OK is the only value ever returned.
            return ProtocolResult.OK;
        }

        public void SetSecurityByte(string idCode)
        {
            ExecuteCommand(new TPCMD_SETPWD(FR_KeyWord.CONST, idCode));
        }

        public void SetIDCode(FR_KeyWord keyWord, object idCode)
        {
            ExecuteCommand(new TCSETPAR(FR_ParName.ID_CODE, keyWord, idCode));
        }

        public void BlankCheck(MemType memoryType, UInt32? startAddress, UInt32? size)
        {
            ExecuteCommand(new TPCMD_BLANKCHECK(memoryType, startAddress, size));
        }

        public void ChipErase()
        {
            ExecuteCommand(new TPCMD_CHIP_ERASE());
        }

        public void ReadRegistry(Registry reg)
        {
            ExecuteCommand(new TPCMD_READ(reg));
        }

        public void TrimInternalOscillator(UInt32? trim_Frequency, UInt32? trim_Address)
        {
            // Lifted comparison: a null or 0 frequency sends nothing.
            if (trim_Frequency > 0)
                ExecuteCommand(new TPCMD_TRIM(trim_Frequency, trim_Address));
        }

        private ProtocolResult ProgramAndVerifyMemoryregions(uint frbPhysicalOffset, SDFManager.PIFMemMap map, DataRegions dataRegions, ref int writeTime, ref int verifyTime, ref uint FRBFileIndex)
        {
            #region write And Verify

            int size, ticks, current = 0; ;
            ProtocolResult ret;
            try
            {
                foreach (DataRegion region in dataRegions)
                {

                    size = (int)(region.ui32StopAddress - region.ui32StartAddress) + 1;
                    DisplayProgressPercentage(current, map.ui32BaseAddress, lastAddress, region.ui32StartAddress);

                    ticks = AbstractProtocol.GetMillisecondCount();
                    // Offset of the region inside the image that starts at frbPhysicalOffset. For
                    // example, offset 0x8000 and region 0x8100-0x81FF give index 256, start 33024
                    // and size 256, all sent as decimal strings.
                    FRBFileIndex = (uint)(region.ui32StartAddress - frbPhysicalOffset);
                    ExecuteCommand(new TPCMD_PROGRAM(
                        MemType.F,
                        FRBFileIndex.ToString(),
                        region.ui32StartAddress.ToString(),
                        size.ToString()
                        ));

                    writeTime = writeTime + (AbstractProtocol.GetMillisecondCount() - ticks);
                    // Half of each region's share goes to the write and half to the verify; the
                    // division runs only inside the loop, so an empty region list never divides by
                    // zero.
                    current += 50 / dataRegions.Count;

                    DisplayProgressPercentage(current, map.ui32BaseAddress, lastAddress, region.ui32StartAddress);

                    ticks = AbstractProtocol.GetMillisecondCount();
                    ExecuteCommand(new TPCMD_VERIFY(
                        MemType.F, 
                        ReadType.R,  
                        FRBFileIndex.ToString(), 
                        region.ui32StartAddress.ToString(), 
                        size.ToString()
                        ));
                    verifyTime = verifyTime + (AbstractProtocol.GetMillisecondCount() - ticks);

                    current += 50 / dataRegions.Count;
                }

                DisplayProgressPercentage(100, map.ui32BaseAddress, lastAddress, map.ui32BaseAddress + map.ui32Size - 1);
                ret = ProtocolResult.OK;
            }
            catch (ProtocolResultException ex)
            {
                // Converts the failure to a return value; writeTime and verifyTime keep whatever
                // was added before it.
                ret = ex.Result;
            }

            return ret;

            #endregion
        }

        public void VerifyDataRegion(uint frbPhysicalOffset,SDFManager.PIFMemMap map, DataRegion dataRegion)
        {

            #region write And Verify
            uint FRBFileIndex = 0;
            int size;
            int current = 0;

            // Local top address used only for this progress call; lastAddress is left unchanged.
            uint maximumAdress = map.ui32BaseAddress + map.ui32Size - 1;
            size = (int)(dataRegion.ui32StopAddress - dataRegion.ui32StartAddress) + 1;
            DisplayProgressPercentage(current, map.ui32BaseAddress, maximumAdress, dataRegion.ui32StartAddress);

            // Same offset rule as in ProgramAndVerifyMemoryregions; a failing verify throws to the
            // caller.
            FRBFileIndex = (uint)(dataRegion.ui32StartAddress - frbPhysicalOffset);
            ExecuteCommand(new TPCMD_VERIFY(
                MemType.F,
                ReadType.R,
                FRBFileIndex.ToString(),
                dataRegion.ui32StartAddress.ToString(),
                size.ToString()
                ));
           
            #endregion
        }

        public void StartProgrammingBlock()
        {          
            ExecuteCommand(new TPSTART());
        }

        /// <summary>
        /// Reports failure as a return value instead of throwing, so it can run in finally blocks
        /// without replacing an exception already in flight.
        /// </summary>
        public ProtocolResult EndProgrammingBlock()
        {
            try
            {
                ExecuteCommand(new TPEND());
                return ProtocolResult.OK;
            }
            catch (ProtocolResultException ex)
            {
                return ex.Result;
            }
        }

        public void RemoveFile(SDCardDirectory directory, string fileName)
        {
            ExecuteCommand(new FSRF(directory, fileName));
        }

        public void ChangeDirectory(SDCardDirectory directory)
        {
            ExecuteCommand(new FSCD(directory));
        }

        /// <summary>
        /// Returns the listing text the device sends back, and throws on failure.
        /// </summary>
        public string GetContent()
        {
            string dirList;
            ThrowIfFailed(ExecuteCommand(new FSLS(), out dirList) );
            return dirList;
        }

        public void ResetDisplay()
        {
            ResetDisplayProgress();
        }
    }
}
