/*
 * Drives a target board over a serial port through the static DaasAPI calls: opening and resetting
 * the port, finding a baud rate the device answers on, identifying the device, and reading,
 * writing, page-programming and verifying its memory. Connecting starts by walking m_iTestBR
 * through TestForConnection, which reopens the host port at each rate and probes the device there.
 * Once a rate answers, the BoardConnect overloads may ask the device to move to a target rate and
 * then move the host after it. m_ProgrammingState records whether StartPAGEProgramming has been
 * issued, so BoardReset ends page mode instead of sending a restart. Write and verify passes split
 * a memory map into blocks, send or read only the span of each block that both the map and the
 * S-record mark, and report progress through the base class.
 */
using System;
using System.Linq;

using Sytavio.RENBETIX;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Utilities;

using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using System.Threading;

using PIFMemMap = Sytavio.Bridge.ServiceData.SDFManager.PIFMemMap;

namespace Sytavio.Bridge.Protocols
{
    /// <summary>
    /// Port number, current baud rate and timeout live in m_i16PortNr, m_ui32BaudRate and
    /// m_ui32Timeout, which are not declared in this class. m_ui32BaudRate is updated after every
    /// successful open or speed change, so later calls to Open() reuse the last rate that worked.
    /// </summary>
    public class DaasProtocol : AbstractProtocol
    {
        /// <summary>
        /// Records whether a page-programming session is open and whether it targets main memory
        /// (no bank flags) or a flagged bank. BoardConnect and SwitchBank set it, and BoardReset
        /// clears it.
        /// </summary>
        enum ProgrState
        {
            PROGR_STATE_NONE,
            PROGR_STATE_FLASH,
            PROGR_STATE_EEPROM,
        };

        /// <summary>
        /// Used only by ReadWithAttempts when sector selection is enabled. Only the three-argument
        /// constructor creates it.
        /// </summary>
        private McuMemoryReader memory_reader;

        /// <summary>
        /// Milliseconds that BoardConnect sleeps right after StartPAGEProgramming succeeds.
        /// SwitchBank does not wait.
        /// </summary>
        private const int DELAY_AFTER_START_PAGE = 20;

        /// <summary>
        /// Rates are tried in this order when scanning for the device, and the first that
        /// TestForConnection accepts wins. BR_230400_BPS is listed twice in a row, so a miss at
        /// that rate is tried once more before 115200. DefineConnectionTestBaudRates can replace
        /// the whole list.
        /// </summary>
        private uint[] m_iTestBR = new uint[8] {
            (uint)BaudRateCode.BR_9600_BPS,  (uint)BaudRateCode.BR_38400_BPS,  (uint)BaudRateCode.BR_230400_BPS, 
            (uint)BaudRateCode.BR_230400_BPS,(uint)BaudRateCode.BR_115200_BPS, (uint)BaudRateCode.BR_19200_BPS,  
            (uint)BaudRateCode.BR_57600_BPS, (uint)BaudRateCode.BR_76800_BPS };
        
        
        /// <summary>
        /// Starts as PROGR_STATE_NONE, the enum's first member, even when the parameterless
        /// constructor runs.
        /// </summary>
        private ProgrState m_ProgrammingState;

        /// <summary>
        /// Runs once, before the first instance or static member of this class is used.
        /// </summary>
        static DaasProtocol()
        {
            
            // COM_RELAXING_TIME is a static DaasAPI setting, so zeroing it here applies to every
            // DaasAPI user in the process, not just this instance.
            DaasAPI.COM_RELAXING_TIME = 0;
        }
        
        /// <summary>
        /// Port, rate and timeout keep their default values, and memory_reader stays null.
        /// </summary>
        public DaasProtocol()
        {
            
        }

        /// <summary>
        /// Only stores the settings; the port is not touched until Open or a BoardConnect overload
        /// runs.
        /// </summary>
        public DaasProtocol(short i16Port, uint ui32BaudRate, uint ui32Timeout)
        {
            m_i16PortNr = i16Port;
            m_ui32BaudRate = ui32BaudRate;
            m_ui32Timeout = ui32Timeout;
            m_ProgrammingState = ProgrState.PROGR_STATE_NONE;
            // The reader gets its own DaasLib instance and is called with this object's port
            // number on each read.
            this.memory_reader = new McuMemoryReader(
                new DaasLib());
        }

        
        /// <summary>
        /// Any status other than DAAS_SETUP is reported as COM_NOT_AVAILABLE, with no finer detail.
        /// </summary>
        public override ProtocolResult TestPort()
        {
            PortTestResult PortStatus;
            
            PortStatus = DaasAPI.DaasSetupTest(m_i16PortNr);
            if (PortStatus == PortTestResult.DAAS_SETUP)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.COM_NOT_AVAILABLE;
            }
        }
        
        public override ProtocolResult Open()
        {
            GeneralResult DRes;

            DaasAPI.ResetCom(m_i16PortNr);

            // ResetCom's result is not checked; only SetupCom decides the outcome. The stored
            // fields are not changed here.
            DRes = DaasAPI.SetupCom(m_i16PortNr, m_ui32BaudRate, m_ui32Timeout);
            if (DRes == GeneralResult.DAAS_OK)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.OPEN_ERROR;
            }
        }
        
        /// <summary>
        /// Unlike Open(), this stores the new rate in m_ui32BaudRate, but only on success, so a
        /// failed open keeps the last good rate. TestForConnection relies on this to record the
        /// rate it is probing.
        /// </summary>
        public virtual ProtocolResult Open( uint ui32BaudRate )
        {
            GeneralResult DRes;

            DaasAPI.ResetCom(m_i16PortNr);

            DRes = DaasAPI.SetupCom(m_i16PortNr, ui32BaudRate, m_ui32Timeout);
            if (DRes == GeneralResult.DAAS_OK)
            {
                m_ui32BaudRate = ui32BaudRate;
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.OPEN_ERROR;
            }
        }
        
        public virtual ProtocolResult Open( uint ui32BaudRate, uint tOut )
        {
            GeneralResult DRes;

            DaasAPI.ResetCom(m_i16PortNr);

            // A tOut of zero means the stored m_ui32Timeout is used. A nonzero tOut applies to
            // this setup only and is never saved.
            if (tOut == 0)
            {
                DRes = DaasAPI.SetupCom(m_i16PortNr, ui32BaudRate, m_ui32Timeout);
            }
            else
            {
                DRes = DaasAPI.SetupCom(m_i16PortNr, ui32BaudRate, tOut);
            }
            if (DRes == GeneralResult.DAAS_OK)
            {
                m_ui32BaudRate = ui32BaudRate;
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.OPEN_ERROR;
            }
        }
        
        /// <summary>
        /// Closing only resets the port through ResetCom, and any failure of that reset becomes
        /// CLOSE_ERROR.
        /// </summary>
        public override ProtocolResult Close()
        {
            GeneralResult DRes;
            
            DRes = DaasAPI.ResetCom(m_i16PortNr);
            if (DRes == GeneralResult.DAAS_OK)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.CLOSE_ERROR;
            }
        }
        
        /// <summary>
        /// Returns null when the query fails. Only the address flag decides the result; the
        /// data-endianness flag is read and discarded. Both flags start as true but are read only
        /// after DAAS_OK.
        /// </summary>
        public override Endiannes? GetAddressEndiannes()
        {
            Endiannes? retValue = null;
            bool bBigAd = true;
            bool bBigDa = true;

            if (DaasAPI.GetEndianness(m_i16PortNr, ref bBigAd, ref bBigDa) == GeneralResult.DAAS_OK)
            {
                retValue = bBigAd ? Endiannes.BigEndian : Endiannes.LittleEndian;
            }
            
            return retValue;
        }
        
        /// <summary>
        /// Connects without remote control, reading the ID with the given test algorithm index.
        /// </summary>
        public ProtocolResult BoardConnect(out String sIDString, byte ui8Index = 0)
        {
            // Remote control is off: the method scans the rates, stays at whichever rate answered,
            // then reads the ID.
            return BoardConnect(out sIDString, ui8Index, false);
        }

        /// <summary>
        /// Connects without remote control and then switches to the given rate.
        /// </summary>
        public ProtocolResult BoardConnect(uint ui32BaudRate, out String sIDString, byte ui8Index = 0)
        {
            // Remote control is off. The device and host move to ui32BaudRate only if the scan
            // found a different rate.
            return BoardConnect(ui32BaudRate, out sIDString, ui8Index, false);
        }

        /// <summary>
        /// Scans the rates and leaves the link at the first one that answered, then reads the
        /// identification string with the caller's test algorithm index. sIDString stays null if
        /// the scan fails; otherwise it holds whatever the last MachineConnectionIdx call returned.
        /// </summary>
        public virtual ProtocolResult BoardConnect(out String sIDString, byte ui8Index, bool bRemCtrl)
        {
            sIDString = null;

            // During the scan, TestForConnection already ran an ID read at index 0 unless remote
            // control succeeded. The read below uses the caller's index instead.
            uint ui32BaudRate = TryAllBaudRates(bRemCtrl);
            if (ui32BaudRate == (uint)BaudRateCode.BR_INVALID)
            {
                return ProtocolResult.NO_CONNECT_ERROR;
            }
            else
            {
                ConnectionTestResult Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);

                //daca s-a pierdut intrarea in bootstrap facem o ultima incercare
                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    // The retry uses the same index and overwrites sIDString.
                    Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);
                }

                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    return ProtocolResult.NO_CONNECT_ERROR;
                }
                else
                {
                    return ProtocolResult.OK;
                }
            }
        }
        
        /// <summary>
        /// Same flow as the overload above, except each scan step reopens the port with tOut and
        /// uses the timeout variant of TestForConnection. A tOut of zero keeps m_ui32Timeout.
        /// </summary>
        public virtual ProtocolResult BoardConnect(out String sIDString, byte ui8Index, bool bRemCtrl, uint tOut)
        {
            sIDString = null;

            uint ui32BaudRate = TryAllBaudRates(bRemCtrl, tOut);
            if (ui32BaudRate == (uint)BaudRateCode.BR_INVALID)
            {
                return ProtocolResult.NO_CONNECT_ERROR;
            }
            else
            {
                ConnectionTestResult Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);

                //daca s-a pierdut intrarea in bootstrap facem o ultima incercare
                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);
                }

                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    return ProtocolResult.NO_CONNECT_ERROR;
                }
                else
                {
                    return ProtocolResult.OK;
                }
            }
        }

        
        /// <summary>
        /// Any status other than DAAS_OK from SendExecuteRoutine becomes
        /// REMOTE_ROUTINE_EXECUTION_ERROR. pui8Result receives whatever byte the library writes
        /// back.
        /// </summary>
        public virtual ProtocolResult ExecuteRoutine(uint ui32Address, ref byte pui8Result)
        {
            if (DaasAPI.SendExecuteRoutine(m_i16PortNr, ui32Address, ref pui8Result, true) != GeneralResult.DAAS_OK)
            {
                return ProtocolResult.REMOTE_ROUTINE_EXECUTION_ERROR;
            }
            else
            {
                return ProtocolResult.OK;
            }
        }

        
        /// <summary>
        /// Plain read of the main memory, without bank flags.
        /// </summary>
        public ProtocolResult ReadWithAttempts(uint ui32Address, ushort ui16Size, ref byte[] pui8Buffer)
        {
            // DAAS_CMD_NONE selects the plain SendRead branch with no sector selection.
            return ReadWithAttempts(ui32Address, ui16Size, ref pui8Buffer, CommandCode.DAAS_CMD_NONE);
        }

        /// <summary>
        /// Plain write to the main memory, without bank flags.
        /// </summary>
        public ProtocolResult WriteWithAttempts(uint ui32Address, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex = 0)
        {
            // DAAS_CMD_NONE selects SendWrite. ui32BufferIndex is the offset in pui8Buffer where
            // the data to send starts.
            return WriteWithAttempts(ui32Address, ui16Size, pui8Buffer, ui32BufferIndex, CommandCode.DAAS_CMD_NONE);
        }

        public virtual ProtocolResult ReadWithAttempts(uint ui32Address,
                                                        ushort ui16Size,
                                                        ref byte[] pui8Buffer,
                                                        CommandCode BankAndFlags)
        {
            // Sector selection is off, so curr_sector_idx is never used, and dummy only fills the
            // ref parameter.
            ushort dummy = 0;
            return ReadWithAttempts(false, ui32Address, ui16Size, ref pui8Buffer, BankAndFlags, false, ref dummy);
        }

        
        /// <summary>
        /// Makes up to four attempts. Any BankAndFlags other than NONE always uses
        /// SendExternalRead, even when enable_sector_select is set. With NONE, sector selection
        /// goes through McuMemoryReader, which can update curr_sector_idx so the caller's next read
        /// starts from the sector now selected; otherwise SendRead is used. Four failures give
        /// READ_ERROR.
        /// </summary>
        public virtual ProtocolResult ReadWithAttempts(bool high_byte_first,
                                                        uint ui32Address,
                                                        ushort ui16Size,
                                                        ref byte[] pui8Buffer,
                                                        CommandCode BankAndFlags,
                                                        bool enable_sector_select,
                                                        ref ushort curr_sector_idx)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (BankAndFlags != CommandCode.DAAS_CMD_NONE)
                {
                    
                    if (DaasAPI.SendExternalRead(m_i16PortNr, ui32Address, ui16Size, ref pui8Buffer, BankAndFlags) != GeneralResult.DAAS_OK)
                    {
                        // A failed library call waits 70 ms before the next try, so four failures
                        // cost about 280 ms plus the time of the calls.
                        System.Threading.Thread.Sleep(70);
                    }
                    else
                    {
                        return ProtocolResult.OK;
                    }
                }
                else
                {
                    if (enable_sector_select)
                    {
                        // On failure this branch retries at once, without the 70 ms pause the
                        // other branches take.
                        if (this.memory_reader.Read(m_i16PortNr, ui32Address, ui16Size, ref pui8Buffer, ref curr_sector_idx, high_byte_first))
                        {
                            return ProtocolResult.OK;
                        }
                    }
                    else
                    {
                        if (DaasAPI.SendRead(m_i16PortNr, ui32Address, ui16Size, ref pui8Buffer) != GeneralResult.DAAS_OK)
                        {
                            System.Threading.Thread.Sleep(70);
                        }
                        else
                        {
                            return ProtocolResult.OK;
                        }
                    }
                }
            }

            return ProtocolResult.READ_ERROR;
        }

        
        /// <summary>
        /// Follows the same four-attempt pattern as ReadWithAttempts but has no sector-select
        /// branch. Flagged writes go through SendExternalWrite and unflagged ones through
        /// SendWrite; four failures give WRITE_ERROR.
        /// </summary>
        public virtual ProtocolResult WriteWithAttempts(uint ui32Address,
                                                        ushort ui16Size,
                                                        byte[] pui8Buffer,
                                                        uint ui32BufferIndex,
                                                        CommandCode BankAndFlags)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (BankAndFlags != CommandCode.DAAS_CMD_NONE)
                {
                    
                    if (DaasAPI.SendExternalWrite(m_i16PortNr, ui32Address, ui16Size, pui8Buffer, ui32BufferIndex, BankAndFlags) != GeneralResult.DAAS_OK)
                    {
                        System.Threading.Thread.Sleep(70);
                    }
                    else
                    {
                        return ProtocolResult.OK;
                    }
                }
                else
                {
                    if (DaasAPI.SendWrite(m_i16PortNr, ui32Address, ui16Size, pui8Buffer, ui32BufferIndex) != GeneralResult.DAAS_OK)
                    {
                        System.Threading.Thread.Sleep(70);
                    }
                    else
                    {
                        return ProtocolResult.OK;
                    }
                }
            }
            return ProtocolResult.WRITE_ERROR;
        }

       
        /// <summary>
        /// Sends a bare command with up to four tries and 70 ms between failures. BoardReset uses
        /// it for restart and TestForConnection for remote-control requests.
        /// </summary>
        private ProtocolResult CmdWithAttempts(CommandCode CmdCode)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (DaasAPI.SendCommand(m_i16PortNr, CmdCode) != GeneralResult.DAAS_OK)
                {
                    System.Threading.Thread.Sleep(70);
                }
                else
                {
                    return ProtocolResult.OK;
                }
            }
            return ProtocolResult.COMMAND_ERROR;
        }
        
        
        /// <summary>
        /// Makes a single try with no retries. The byte is cast straight to CommandCode, so any
        /// byte value is passed on. NOT_SUPPORTED and NOT_PERFORMED get their own results, which
        /// lets callers tell a refused command from other failures; pui16ResBytes is filled by the
        /// library.
        /// </summary>
        public virtual ProtocolResult Command(byte ui8CmdCode,
                                                ushort ui16ExtraDataLength,
                                                ref byte[] pui8ExtraData,
                                                ref ushort pui16ResBytes)
        {
            CommandCode Cmd = (CommandCode)ui8CmdCode;

            GeneralResult Res = DaasAPI.SendCommand(m_i16PortNr, Cmd, ui16ExtraDataLength, ref pui8ExtraData, false, ref pui16ResBytes);
            if (Res == GeneralResult.DAAS_OK)
            {
                return ProtocolResult.OK;
            }
            else if (Res == GeneralResult.NOT_SUPPORTED)
            {
                return ProtocolResult.COMMAND_NOT_SUPPORTED_ERROR;
            }
            else if (Res == GeneralResult.NOT_PERFORMED)
            {
                return ProtocolResult.COMMAND_NOT_PERFORMED_ERROR;
            }
            else
            {
                return ProtocolResult.COMMAND_ERROR;
            }
        }

        public virtual ProtocolResult BreakCommLine(int breakTimeMs)
        {
            // breakTimeMs is cast to uint, so a negative value becomes a very large number before
            // it reaches ChangeCommBreakState.
            GeneralResult DRes = DaasAPI.ChangeCommBreakState(m_i16PortNr, BreakStateCode.SET_COMM_BREAK_ONLY, (uint)breakTimeMs);

            if (DRes == GeneralResult.DAAS_OK)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.COMMAND_ERROR;
            }
        }        
        
        /// <summary>
        /// If a page-programming session is open, ending it takes the place of the restart command,
        /// and its result is not checked. Otherwise DAAS_CMD_RESTART is sent with up to four tries,
        /// and a failure returns RESET_ERROR before the state is touched. A delay of zero means no
        /// wait.
        /// </summary>
        public virtual ProtocolResult BoardReset(ushort ui16DelayAfterReset)
        {
            if (m_ProgrammingState != ProgrState.PROGR_STATE_NONE)
            {
                DaasAPI.EndPAGEProgramming(m_i16PortNr);
            }
            else
            {
                if (CmdWithAttempts(CommandCode.DAAS_CMD_RESTART) != ProtocolResult.OK)
                {
                    return ProtocolResult.RESET_ERROR;
                }
            }
            // Cleared on both paths that reach this point, so a later BoardReset sends a restart
            // again.
            m_ProgrammingState = ProgrState.PROGR_STATE_NONE;
            if (ui16DelayAfterReset > 0)
            {
                System.Threading.Thread.Sleep((int)ui16DelayAfterReset);
            }
            return ProtocolResult.OK;
        }

        /// <summary>
        /// Maps a BaudRateCode value to the device command that selects that rate. Any value not
        /// listed gives DAAS_CMD_NONE, which TestForConnection reports as BAD_PARAM_ERROR.
        /// </summary>
        private CommandCode GetRateCommand(uint ui32Rate)
        {
            CommandCode ComRateCmd = CommandCode.DAAS_CMD_NONE;
            switch (ui32Rate)
            {
                case (uint)BaudRateCode.BR_1200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_1200;
                        break;
                    }
                case (uint)BaudRateCode.BR_2400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_2400;
                        break;
                    }
                case (uint)BaudRateCode.BR_4800_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_4800;
                        break;
                    }
                case (uint)BaudRateCode.BR_9600_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_9600;
                        break;
                    }
                case (uint)BaudRateCode.BR_19200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_19200;
                        break;
                    }
                case (uint)BaudRateCode.BR_38400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_38400;
                        break;
                    }
                case (uint)BaudRateCode.BR_57600_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_57600;
                        break;
                    }
                case (uint)BaudRateCode.BR_76800_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_76800;
                        break;
                    }
                case (uint)BaudRateCode.BR_115200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_115200;
                        break;
                    }
                case (uint)BaudRateCode.BR_230400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_230400;
                        break;
                    }
            }
            return ComRateCmd;
        }

        /// <summary>
        /// Steps one rate down the fixed ladder 230400, 115200, 76800, 57600, 38400, 19200, 9600,
        /// 4800, 2400, 1200 and updates newBaudRate to match. 1200 and any unknown command return
        /// DAAS_CMD_NONE and leave newBaudRate unchanged, which ends the caller's fallback loop.
        /// </summary>
        private CommandCode GetLowerSpeedCommand(CommandCode thisCommand, ref uint newBaudRate)
        {
            switch (thisCommand)
            {
                case CommandCode.DAAS_CMD_BAUD_2400:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_1200;
                        newBaudRate = (uint)BaudRateCode.BR_1200_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_4800:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_2400;
                        newBaudRate = (uint)BaudRateCode.BR_2400_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_9600:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_4800;
                        newBaudRate = (uint)BaudRateCode.BR_4800_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_19200:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_9600;
                        newBaudRate = (uint)BaudRateCode.BR_9600_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_38400:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_19200;
                        newBaudRate = (uint)BaudRateCode.BR_19200_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_57600:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_38400;
                        newBaudRate = (uint)BaudRateCode.BR_38400_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_76800:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_57600;
                        newBaudRate = (uint)BaudRateCode.BR_57600_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_115200:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_76800;
                        newBaudRate = (uint)BaudRateCode.BR_76800_BPS;
                        break;
                    }
                case CommandCode.DAAS_CMD_BAUD_230400:
                    {
                        thisCommand = CommandCode.DAAS_CMD_BAUD_115200;
                        newBaudRate = (uint)BaudRateCode.BR_115200_BPS;
                        break;
                    }
                default:
                    {
                        thisCommand = CommandCode.DAAS_CMD_NONE;
                        break;
                    }
            }
            return thisCommand;
        }

        /// <summary>
        /// Works in two modes. With bSetDeviceSpeed the link is assumed live: the device is told to
        /// switch rate and the host follows. Without it, the host port is reopened at ui32Rate and
        /// the device is probed there.
        /// </summary>
        private ProtocolResult TestForConnection(uint ui32Rate, bool bSetDeviceSpeed, bool bRemCtrl)
        {
            ProtocolResult status;

            CommandCode ComRateCmd = GetRateCommand(ui32Rate);

            if (ComRateCmd == CommandCode.DAAS_CMD_NONE)
            {
                return ProtocolResult.BAD_PARAM_ERROR;
            }

            if (bSetDeviceSpeed)
            {
                GeneralResult cRes = GeneralResult.UNKNOWN;
                // Keeps stepping down while the device answers NOT_SUPPORTED. Example: asked for
                // 230400, a device that refuses 230400 and 115200 but accepts 76800 leaves
                // ui32Rate at 76800, and the host switches to that. Any other answer, failures
                // included, ends the loop, and the host still changes speed.
                do
                {
                    cRes = DaasAPI.SendCommand(m_i16PortNr, ComRateCmd);
                    if (cRes == GeneralResult.NOT_SUPPORTED)
                    {
                        ComRateCmd = GetLowerSpeedCommand(ComRateCmd, ref ui32Rate);
                        if (ComRateCmd == CommandCode.DAAS_CMD_NONE)
                        {
                            return ProtocolResult.SET_SPEED_ERROR;
                        }
                    }
                }
                while (cRes == GeneralResult.NOT_SUPPORTED);
                // The host changes speed only after the device command. m_ui32BaudRate then
                // records the rate actually reached, which can be lower than the one requested.
                if (DaasAPI.ChangeComSpeed(m_i16PortNr, ui32Rate) != GeneralResult.DAAS_OK)
                {
                    return ProtocolResult.SET_SPEED_ERROR;
                }
                m_ui32BaudRate = ui32Rate;
                return ProtocolResult.OK;
            }
            else
            {
                // Open resets and sets up the port again and stores ui32Rate on success.
                Close();
                if (Open(ui32Rate) == ProtocolResult.OK)
                {
                    // Starts as a failure so that, with remote control off, the ID probe below
                    // always runs.
                    status = ProtocolResult.NO_CONNECT_ERROR;
                    if (bRemCtrl)
                    {
                        status = CmdWithAttempts(CommandCode.DAAS_CMD_REMOTE_CTRL);


                    }
                    // Reached when remote control is off or its command failed four times. A
                    // successful identification at index 0 still counts as connected, and the ID
                    // string is discarded.
                    if (status != ProtocolResult.OK)
                    {
                        String sID;
                        ConnectionTestResult Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sID, 0);

                        if (Connected != ConnectionTestResult.CONNECTION_OK)
                        {
                            return ProtocolResult.NO_CONNECT_ERROR;
                        }
                    }
                    return ProtocolResult.OK;
                }
                else
                {
                    // Open already reset the port on entry; this Close resets it once more before
                    // OPEN_ERROR is returned.
                    Close();
                    return ProtocolResult.OPEN_ERROR;
                }

            }
        }

        /// <summary>
        /// Timeout variant. The rate table is written out here instead of calling GetRateCommand,
        /// and there is no lower-rate fallback. The rate command's own result is not examined, so
        /// only the host's ChangeComSpeed decides success.
        /// </summary>
        private ProtocolResult TestForConnection(uint ui32Rate, bool bSetDeviceSpeed, bool bRemCtrl, uint tOut)
        {
            CommandCode ComRateCmd;
            ProtocolResult status;
            String sID;

            switch (ui32Rate)
            {
                case (uint)BaudRateCode.BR_1200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_1200;
                        break;
                    }
                case (uint)BaudRateCode.BR_2400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_2400;
                        break;
                    }
                case (uint)BaudRateCode.BR_4800_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_4800;
                        break;
                    }
                case (uint)BaudRateCode.BR_9600_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_9600;
                        break;
                    }
                case (uint)BaudRateCode.BR_19200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_19200;
                        break;
                    }
                case (uint)BaudRateCode.BR_38400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_38400;
                        break;
                    }
                case (uint)BaudRateCode.BR_57600_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_57600;
                        break;
                    }
                case (uint)BaudRateCode.BR_76800_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_76800;
                        break;
                    }
                case (uint)BaudRateCode.BR_115200_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_115200;
                        break;
                    }
                case (uint)BaudRateCode.BR_230400_BPS:
                    {
                        ComRateCmd = CommandCode.DAAS_CMD_BAUD_230400;
                        break;
                    }
                default:
                    {
                        return ProtocolResult.BAD_PARAM_ERROR;
                    }
            }
            if (bSetDeviceSpeed)
            {
                DaasAPI.SendCommand(m_i16PortNr, ComRateCmd);
                if (DaasAPI.ChangeComSpeed(m_i16PortNr, ui32Rate) != GeneralResult.DAAS_OK)
                {
                    return ProtocolResult.SET_SPEED_ERROR;
                }
                m_ui32BaudRate = ui32Rate;
                return ProtocolResult.OK;
            }
            else
            {
                Close();
                if (Open(ui32Rate, tOut) == ProtocolResult.OK)
                {
                    // Remote control is tried first, with an ID probe at index 0 if it fails.
                    // Without remote control only the ID probe runs.
                    if (bRemCtrl)
                    {
                        status = CmdWithAttempts(CommandCode.DAAS_CMD_REMOTE_CTRL);


                        if (status != ProtocolResult.OK)
                        {
                            sID = String.Empty;
                            status = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sID, 0) == ConnectionTestResult.CONNECTION_OK ? ProtocolResult.OK : ProtocolResult.READ_ERROR;
                        }
                    }
                    else
                    {
                        sID = String.Empty;
                        status = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sID, 0) == ConnectionTestResult.CONNECTION_OK ? ProtocolResult.OK : ProtocolResult.READ_ERROR;
                    }
                    // A failed probe becomes READ_ERROR without remote control and REM_CTRL_ERROR
                    // with it. The other variant reports NO_CONNECT_ERROR for both.
                    if (status != ProtocolResult.OK)
                    {
                        if (bRemCtrl == false)
                        {
                            return ProtocolResult.READ_ERROR;
                        }
                        else
                        {
                            return ProtocolResult.REM_CTRL_ERROR;
                        }
                    }
                    return ProtocolResult.OK;
                }
                else
                {
                    Close();
                    return ProtocolResult.OPEN_ERROR;
                }

            }

        }

        /// <summary>
        /// Returns the first rate in m_iTestBR that connects and leaves the host port open at that
        /// rate, or BR_INVALID if every rate fails. A failure at one rate never stops the scan,
        /// including BAD_PARAM_ERROR for a rate GetRateCommand does not know; the next step's Close
        /// resets the port.
        /// </summary>
        private uint TryAllBaudRates(bool bRemCtrl)
        {
            for (int idx = 0; idx < m_iTestBR.Length; idx++)
            {
                if (TestForConnection(m_iTestBR[idx], false, bRemCtrl) == ProtocolResult.OK)
                {
                    return m_iTestBR[idx];
                }
            }
            return (uint)BaudRateCode.BR_INVALID;
        }

        /// <summary>
        /// Same scan, but each step opens the port with tOut through the timeout variant of
        /// TestForConnection.
        /// </summary>
        private uint TryAllBaudRates(bool bRemCtrl, uint tOut)
        {
            for (int idx = 0; idx < m_iTestBR.Length; idx++)
            {
                if (TestForConnection(m_iTestBR[idx], false, bRemCtrl, tOut) == ProtocolResult.OK)
                {
                    return m_iTestBR[idx];
                }
            }
            return (uint)BaudRateCode.BR_INVALID;
        }

        /// <summary>
        /// Connects and can start a page-programming session. The steps run in this order. First,
        /// scan the rates. Second, if the found rate differs from ui32BaudRate and
        /// bChangeSpeedAfterStartPage is false, switch speed now. Third, if bStartPageProg is set,
        /// set the mass-erase options, start page programming and wait DELAY_AFTER_START_PAGE ms.
        /// Last, if the speed switch was deferred, do it and return its result.
        /// </summary>
        public virtual ProtocolResult BoardConnect(uint ui32BaudRate, bool bChangeSpeedAfterStartPage,
                                                    bool bStartPageProg, uint ui32BaseAddress, uint ui32Size, uint ui32PageSize,
                                                    ushort ui16RowsInPage, CommandCode PageBankAndFlags,
                                                    ushort MassErCode, ushort MassErDelay, bool bRemCtrl)
        {
            // Every BoardConnect overload rescans from the start of m_iTestBR and reopens the port
            // at each rate.
            uint ui32TestBaudRate = TryAllBaudRates(bRemCtrl);
                
            if (ui32TestBaudRate == (uint)BaudRateCode.BR_INVALID)
            {
                return ProtocolResult.NO_CONNECT_ERROR;
            }
            else
            {
                if (ui32TestBaudRate != ui32BaudRate)
                {
                    if (!bChangeSpeedAfterStartPage)
                    {
                        ProtocolResult sRes = TestForConnection(ui32BaudRate, true, bRemCtrl);
                        if (sRes != ProtocolResult.OK)
                        {
                            return sRes;
                        }
                    }
                }
                if (bStartPageProg)
                {
                    GeneralResult DRes;
                    // A MassErCode of zero sends code 0 with delay 0. Any other code is cast to a
                    // byte, keeping only its low 8 bits, and the delay is passed as given.
                    if (MassErCode != 0)
                    {
                        DRes = DaasAPI.SetMassEraseCustomOptions(m_i16PortNr, (byte)MassErCode, MassErDelay);
                    }
                    else
                    {
                        DRes = DaasAPI.SetMassEraseCustomOptions(m_i16PortNr, 0, 0);
                    }
                    if (DRes != GeneralResult.DAAS_OK)
                    {
                        return ProtocolResult.MASS_ERASE_ERROR;
                    }
                    // The row count rounds up. Example: ui32Size 1000 and ui32PageSize 256 give 3
                    // full rows and a remainder of 232, so 4 rows are requested. The count is
                    // passed as a ushort.
                    uint ui32RowNumber = ui32Size / ui32PageSize;
                    if ((ui32Size % ui32PageSize) != 0)
                    {
                        ui32RowNumber++;
                    }
                    if (DaasAPI.StartPAGEProgramming(m_i16PortNr, ui32BaseAddress, (ushort)ui32RowNumber, ui32PageSize, ui16RowsInPage, PageBankAndFlags) != GeneralResult.DAAS_OK)
                    {
                        return ProtocolResult.START_PROGR_ERROR;
                    }
                    // No bank flags means main memory, recorded as FLASH, and any other flag value
                    // is recorded as EEPROM. BoardReset only checks that the state is not NONE.
                    if (PageBankAndFlags == CommandCode.DAAS_CMD_NONE)
                    {
                        m_ProgrammingState = ProgrState.PROGR_STATE_FLASH;
                    }
                    else
                    {
                        m_ProgrammingState = ProgrState.PROGR_STATE_EEPROM;
                    }
                    System.Threading.Thread.Sleep(DELAY_AFTER_START_PAGE);

                }
                if (ui32TestBaudRate != ui32BaudRate)
                {
                    if (bChangeSpeedAfterStartPage)
                    {
                        // The deferred switch runs only here, after page programming has started.
                        // Its result is returned directly and can include the lower-rate fallback.
                        return TestForConnection(ui32BaudRate, true, bRemCtrl);
                    }
                }
            }
            return ProtocolResult.OK;
        }

        /// <summary>
        /// Starts a page-programming session on another bank without reconnecting or changing
        /// speed. It uses the same mass-erase setup and rounded-up row count as BoardConnect but
        /// has no settling delay afterwards. It does not end a session that is already open.
        /// </summary>
        public virtual ProtocolResult SwitchBank(uint ui32BaseAddress, uint ui32Size, uint ui32PageSize,
                                        ushort ui16RowsInPage, CommandCode PageBankAndFlags, ushort MassErCode, ushort MassErDelay)
        {
            GeneralResult DRes;

            if (MassErCode != 0)
            {
                DRes = DaasAPI.SetMassEraseCustomOptions(m_i16PortNr, (byte)MassErCode, MassErDelay);
            }
            else
            {
                DRes = DaasAPI.SetMassEraseCustomOptions(m_i16PortNr, 0, 0);
            }
            if (DRes != GeneralResult.DAAS_OK)
            {
                return ProtocolResult.MASS_ERASE_ERROR;
            }

            uint ui32RowNumber = ui32Size / ui32PageSize;
            if ((ui32Size % ui32PageSize) != 0)
            {
                ui32RowNumber++;
            }
            if (DaasAPI.StartPAGEProgramming(m_i16PortNr, ui32BaseAddress, (ushort)ui32RowNumber, ui32PageSize, ui16RowsInPage, PageBankAndFlags) != GeneralResult.DAAS_OK)
            {
                return ProtocolResult.START_PROGR_ERROR;
            }
            if (PageBankAndFlags == CommandCode.DAAS_CMD_NONE)
            {
                m_ProgrammingState = ProgrState.PROGR_STATE_FLASH;
            }
            else
            {
                m_ProgrammingState = ProgrState.PROGR_STATE_EEPROM;
            }

            return ProtocolResult.OK;
        }
        
        /// <summary>
        /// Probes one rate by reopening the port at it, with no scan and no remote control. On
        /// success m_ui32BaudRate holds that rate.
        /// </summary>
        public virtual ProtocolResult BoardConnect(int baudRate)
        {
            return (TestForConnection((uint)baudRate, false, false));
        }

        /// <summary>
        /// Scans, reads the ID once with no retry, then changes device and host speed if the scan
        /// landed on a different rate. That change can fall back to a lower rate on NOT_SUPPORTED,
        /// so the final rate can differ from ui32BaudRate even when OK is returned.
        /// </summary>
        public virtual ProtocolResult BoardConnect(uint ui32BaudRate, out String sIDString, byte ui8Index, bool bRemCtrl)
        {
            sIDString = null;
            uint ui32TestBaudRate = TryAllBaudRates(bRemCtrl);

            if (ui32TestBaudRate == (uint)BaudRateCode.BR_INVALID)
            {
                return ProtocolResult.NO_CONNECT_ERROR;
            }
            else
            {
                ConnectionTestResult Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);
                
                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    return ProtocolResult.NO_CONNECT_ERROR;
                }
                else
                {
                    if (ui32TestBaudRate != ui32BaudRate)
                    {
                        return TestForConnection(ui32BaudRate, true, bRemCtrl);
                    }                    
                }
            }
            return ProtocolResult.OK;
        }

        /// <summary>
        /// The scan uses tOut, but the speed change afterwards uses the non-timeout
        /// TestForConnection, which has the lower-rate fallback.
        /// </summary>
        public virtual ProtocolResult BoardConnect(uint ui32BaudRate, out String sIDString, byte ui8Index, bool bRemCtrl, uint tOut)
        {
            sIDString = null;
            uint ui32TestBaudRate = TryAllBaudRates(bRemCtrl, tOut);

            if (ui32TestBaudRate == (uint)BaudRateCode.BR_INVALID)
            {
                return ProtocolResult.NO_CONNECT_ERROR;
            }
            else
            {
                ConnectionTestResult Connected = DaasAPI.MachineConnectionIdx(m_i16PortNr, out sIDString, ui8Index);

                if (Connected != ConnectionTestResult.CONNECTION_OK)
                {
                    return ProtocolResult.NO_CONNECT_ERROR;
                }
                else
                {
                    if (ui32TestBaudRate != ui32BaudRate)
                    {
                        return TestForConnection(ui32BaudRate, true, bRemCtrl);
                    }
                }
            }
            return ProtocolResult.OK;
        }
        
        /// <summary>
        /// Walks the map in rows of map.ui32PageSize, starting at map.ui32BaseAddress. In each row
        /// it finds the lowest and highest address that Layout and the S-record's FillBuffer both
        /// mark. It programs that whole span, gaps included, with one ProgramPage call, taking
        /// bytes from srecord.Buffer at the matching offset. Rows with no such address are skipped
        /// but still count toward progress, and the first failing ProgramPage stops the loop.
        /// </summary>
        private ProtocolResult WriteMemoryInPageMode(PIFMemMap map, ISRecord srecord, CommandCode BankAndFlags, ref int elapsedTime)
        {
            int iStart;
            iStart = GetMillisecondCount();
            uint iPage, i, iElementStart = 0, iElementStop = 0, PageSize, iAd;
            uint ui32ElapsedSize = 0;
            // Example: size 600 with page 256 gives 2 full rows and a remainder of 88, so 3 rows
            // with an 88-byte last row. Size 512 gives 2 rows, the last one a full 256 bytes.
            uint numberOfRows = (uint)map.ui32Size / map.ui32PageSize;
            uint sizeOfLastRow = (uint)map.ui32Size % map.ui32PageSize;
            if (sizeOfLastRow != 0)
            {
                numberOfRows++;
            }
            else
            {
                sizeOfLastRow = map.ui32PageSize;
            }
            ResetDisplayProgress();
            for (iPage = 0; iPage < numberOfRows; iPage++)
            {
                // Start begins above every address and stop at zero, so a row with no marked byte
                // leaves start above stop and is skipped.
                iElementStart = UInt32.MaxValue;
                iElementStop = 0;
                if (iPage == numberOfRows - 1)
                {
                    PageSize = sizeOfLastRow;
                }
                else
                {
                    PageSize = map.ui32PageSize;
                }
                for (i = 0; i < PageSize; i++)
                {
                    iAd = map.ui32BaseAddress + iPage * map.ui32PageSize + i;
                    // Layout is indexed from the map base and FillBuffer from the S-record's
                    // MinAddress. The range check keeps FillBuffer indexes between MinAddress and
                    // MaxAddress.
                    if (map.Layout[iAd - map.ui32BaseAddress] != 0)
                    {
                        if ((iAd >= srecord.MinAddress) && (iAd <= srecord.MaxAddress))
                        {
                            if (srecord.FillBuffer[iAd - srecord.MinAddress] != 0)
                            {
                                if (iElementStart > iAd)
                                {
                                    iElementStart = iAd;
                                }
                                if (iElementStop < iAd)
                                {
                                    iElementStop = iAd;
                                }
                            }
                        }
                    }
                }
                ui32ElapsedSize += PageSize;
                // Progress receives the bytes covered so far, the total size, the map's address
                // range and this row's last marked address, which is 0 for a skipped row.
                DisplayProgress(ui32ElapsedSize, (uint)map.ui32Size,
                    map.ui32BaseAddress, (uint)(map.ui32BaseAddress + map.ui32Size - 1), iElementStop);
                if (iElementStart <= iElementStop)
                {
                    // Example: marked bytes at 0x1010 to 0x1020 and at 0x1080 in one row give
                    // start 0x1010 and stop 0x1080. The result is a 113-byte write that also
                    // covers the unmarked bytes between them.
                    uint ui32WrSize = iElementStop - iElementStart + 1;

                    // ToArray builds a new array on every call. The offset iElementStart minus
                    // MinAddress selects the span inside it.
                    if (DaasAPI.ProgramPage(m_i16PortNr, iElementStart, ui32WrSize,
                                    srecord.Buffer.ToArray(),
                                    iElementStart - srecord.MinAddress, 
                                    (byte)BootCommandCode.PAGE_REP_IF_FLAT_PERS_VF, BankAndFlags) != GeneralResult.DAAS_OK)
                    {
                        break;
                    }
                }
            }
            elapsedTime = GetMillisecondCount() - iStart;
            // The loop counter equals numberOfRows only if no write broke out, so it serves as the
            // success test. elapsedTime is set either way.
            if (iPage == numberOfRows)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.WRITE_ERROR;
            }
        }

        /// <summary>
        /// Uses the same span search as page mode, but in blocks of the write size. Each block goes
        /// through WriteWithAttempts, so it gets up to four tries.
        /// </summary>
        private ProtocolResult WriteMemoryInNormalMode(PIFMemMap map, ISRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, ushort ui16WriteSize)
        {
            int iStart;
            iStart = GetMillisecondCount();
            uint iBlck, i, iElementStart = 0, iElementStop = 0, BlckSize, iAd;
            ushort maxWriteSize = 0;
            uint ui32ElapsedSize = 0;
            // ui16WriteSize is unsigned, so this test is true only for 0, which means the device
            // is asked for its maximum block size. If that query fails, WRITE_ERROR is returned
            // and elapsedTime is not set.
            if (ui16WriteSize <= 0)
            {
                if (DaasAPI.DetectMaxWriteBlockSize(m_i16PortNr, ref maxWriteSize) != GeneralResult.DAAS_OK)
                {
                    return ProtocolResult.WRITE_ERROR;
                }
            }
            else
            {
                maxWriteSize = ui16WriteSize;
            }
            // Example: map size 1000 with a 256-byte block gives 4 blocks, the last one 232 bytes.
            uint ui32ExpectedBlocks = (map.ui32Size / maxWriteSize);
            uint ui32ExpectedLastBlock = (map.ui32Size % maxWriteSize);
            if (ui32ExpectedLastBlock != 0)
            {
                ui32ExpectedBlocks++;
            }
            else
            {
                ui32ExpectedLastBlock = maxWriteSize;
            }
            ResetDisplayProgress();
            for (iBlck = 0; iBlck < ui32ExpectedBlocks; iBlck++)
            {
                iElementStart = UInt32.MaxValue;
                iElementStop = 0;
                if (iBlck == ui32ExpectedBlocks - 1)
                {
                    BlckSize = ui32ExpectedLastBlock;
                }
                else
                {
                    BlckSize = maxWriteSize;
                }
                for (i = 0; i < BlckSize; i++)
                {
                    iAd = map.ui32BaseAddress + iBlck * maxWriteSize + i;
                    if (map.Layout[iAd - map.ui32BaseAddress] != 0)
                    {
                        if ((iAd >= srecord.MinAddress) && (iAd <= srecord.MaxAddress))
                        {
                            if (srecord.FillBuffer[iAd - srecord.MinAddress] != 0)
                            {
                                if (iElementStart > iAd)
                                {
                                    iElementStart = iAd;
                                }
                                if (iElementStop < iAd)
                                {
                                    iElementStop = iAd;
                                }
                            }
                        }
                    }
                }
                ui32ElapsedSize += BlckSize;
                DisplayProgress(ui32ElapsedSize, (uint)map.ui32Size,
                    map.ui32BaseAddress, (uint)(map.ui32BaseAddress + map.ui32Size - 1), iElementStop);
                if (iElementStart <= iElementStop)
                {
                    uint ui32FillSize = iElementStop - iElementStart + 1;

                    // A span never exceeds one block, and a block is at most a ushort, so the cast
                    // keeps the full length.
                    if (WriteWithAttempts(iElementStart,
                        (ushort)ui32FillSize,
                        srecord.Buffer.ToArray(),
                        iElementStart - srecord.MinAddress, BankAndFlags) != ProtocolResult.OK)
                    {
                        break;
                    }
                }
            }
            elapsedTime = GetMillisecondCount() - iStart;
            // As in page mode, the counter reaching the block count is the success test.
            if (iBlck == ui32ExpectedBlocks)
            {
                return ProtocolResult.OK;
            }
            else
            {
                return ProtocolResult.WRITE_ERROR;
            }

        }

        
        public virtual ProtocolResult WriteMemory(bool bPageMode, PIFMemMap map, ISRecord srecord, CommandCode BankAndFlags, ref int elapsedTime)
        {
            // A write size of 0 lets normal mode ask the device for its maximum block size.
            return this.WriteMemory(bPageMode, map, srecord, BankAndFlags, ref elapsedTime, 0);
        }
               
        /// <summary>
        /// bPageMode chooses between ProgramPage rows sized by the map and block writes through
        /// WriteWithAttempts. ui16WriteSize only affects the block-write path.
        /// </summary>
        public virtual ProtocolResult WriteMemory(bool bPageMode, PIFMemMap map, ISRecord srecord,
                                                    CommandCode BankAndFlags, ref int elapsedTime, ushort ui16WriteSize)
        {
            ProtocolResult rslt= ProtocolResult.OK;
            if (bPageMode)
            {
                rslt = WriteMemoryInPageMode(map, srecord, BankAndFlags, ref elapsedTime);
            }
            else
            {
                rslt = WriteMemoryInNormalMode(map, srecord, BankAndFlags, ref elapsedTime, ui16WriteSize);
            }
            return rslt;
        }

        
        public virtual ProtocolResult VerifyFileContents(PIFMemMap map, SimpleSRecord srecord,
                                CommandCode BankAndFlags, ref int elapsedTime,
                                int i32Coverage, ref uint ui32FailAddress)
        {
            // Checks the whole address range, from 0 to UInt32.MaxValue. The skip region has start
            // 1 and end 0; start is above end, so the region is ignored and nothing is skipped.
            // Sector selection and high-byte-first are off.
            return this.VerifyFileContents(0, UInt32.MaxValue, map, srecord, BankAndFlags, 
                ref elapsedTime, i32Coverage, ref ui32FailAddress, 
                1, 0, false, false);
        }

        public virtual ProtocolResult VerifyFileContents(PIFMemMap map, SimpleSRecord srecord,
                                CommandCode BankAndFlags, ref int elapsedTime,
                                int i32Coverage, ref uint ui32FailAddress, uint ui32SkipRegionStart, uint ui32SkipRegionEnd)
        {
            // Whole address range, one skip region from the caller, no sector selection.
            return this.VerifyFileContents(0, UInt32.MaxValue, map, srecord, BankAndFlags, 
                ref elapsedTime, i32Coverage, ref ui32FailAddress, 
                ui32SkipRegionStart, ui32SkipRegionEnd, false, false);
        }


        public virtual ProtocolResult VerifyFileContents(PIFMemMap map, SimpleSRecord srecord,
                        CommandCode BankAndFlags, ref int elapsedTime,
                        int i32Coverage, ref uint ui32FailAddress, uint ui32SkipRegionStart, uint ui32SkipRegionEnd,
                        bool enable_sector_select, bool high_byte_first)
        {
            // Whole address range, one skip region, and the caller's sector-select settings.
            return this.VerifyFileContents(0, UInt32.MaxValue, map, srecord, BankAndFlags, ref elapsedTime,
                i32Coverage, ref ui32FailAddress,
                ui32SkipRegionStart, ui32SkipRegionEnd, enable_sector_select, high_byte_first);
        }
        
        
        public virtual ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress,
                                                        PIFMemMap map, SimpleSRecord srecord,
                                                        CommandCode BankAndFlags, 
                                                        ref int elapsedTime,
                                                        int i32Coverage, ref uint ui32FailAddress)
        {
            // The caller's address window with no effective skip region (start 1 is above end 0)
            // and no sector selection.
            return this.VerifyFileContents(ui32MinCheckAddress, ui32MaxCheckAddress, map, srecord,
                BankAndFlags, ref elapsedTime, i32Coverage, ref ui32FailAddress, 
                1, 0, false, false);
        }

        
        /// <summary>
        /// Replaces the list that TryAllBaudRates scans, while null or empty input keeps the
        /// current list. The caller's array is stored by reference, so later changes to it change
        /// the scan.
        /// </summary>
        public virtual void DefineConnectionTestBaudRates(uint[] ConnTestRates)
        {
            if ((ConnTestRates != null) && (ConnTestRates.Length > 0))
            {   
                m_iTestBR = ConnTestRates;
            }
        }

        
        /// <summary>
        /// Makes one erase call with no retry; any failure is reported as WRITE_ERROR.
        /// </summary>
        public virtual ProtocolResult ErasePageOrSector(ushort pageOrSector, CommandCode bankAndFlags)
        {
            GeneralResult bootRes;
            bootRes = DaasAPI.ErasePageOrSector(m_i16PortNr, pageOrSector, bankAndFlags);
            if (bootRes == GeneralResult.DAAS_OK)
                return ProtocolResult.OK;
            else
                return (ProtocolResult.WRITE_ERROR);
        }


        public virtual ProtocolResult VerifyFileContents(PIFMemMap memmap, SimpleSRecord FLASHData, 
                                                        CommandCode commandCode, ref int verifyTime, 
                                                        int i32ExtraVerifyCoverage, ref uint verifyErrorLocation,
                                                        DataRegion[] dataRegion, 
                                                        bool enable_sector_select, bool high_byte_first)
        {
            // Whole address range with the caller's list of skip regions. dataRegion must not be
            // null, because the loop below enumerates it.
            return this.VerifyFileContents(0, UInt32.MaxValue, memmap, FLASHData,
                commandCode, ref verifyTime, i32ExtraVerifyCoverage, ref verifyErrorLocation,
                dataRegion, enable_sector_select, high_byte_first);
        }

        public virtual ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress, 
                                    PIFMemMap map, SimpleSRecord srecord,
                                    CommandCode BankAndFlags, ref int elapsedTime,
                                    int i32Coverage, ref uint ui32FailAddress, uint ui32SkipRegionStart, 
                                    uint ui32SkipRegionEnd, bool enable_sector_select, bool high_byte_first)
        {
            // A single skip region is wrapped into an array. An inverted region, with start above
            // end, stays in the array but is ignored by the checks.
            DataRegion dr = new DataRegion() { 
                ui32StartAddress = ui32SkipRegionStart,
                ui32StopAddress = ui32SkipRegionEnd};
            return this.VerifyFileContents(ui32MinCheckAddress, ui32MaxCheckAddress,
                map, srecord, BankAndFlags, ref elapsedTime, i32Coverage, ref ui32FailAddress,
                new DataRegion[] { dr }, enable_sector_select, high_byte_first);
        }

        /// <summary>
        /// Reads memory back and compares it with the S-record, block by block, in units of the
        /// device's maximum read size. For each block it finds the span of addresses that lie in
        /// the check window, are marked in Layout and FillBuffer, and fall outside every skip
        /// region. It then reads that span and compares it byte by byte, stopping at the first
        /// mismatch. Only a random share of blocks, set by i32Coverage, is read at all.
        /// </summary>
        public virtual ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress, 
                                    PIFMemMap map, SimpleSRecord srecord,
                                    CommandCode BankAndFlags, ref int elapsedTime,
                                    int i32Coverage, ref uint ui32FailAddress,
                                    DataRegion[] dataRegion, 
                                    bool enable_sector_select, bool high_byte_first)
        {
            int iStart;
            iStart = GetMillisecondCount();

            // The fixed seed gives the same sequence of draws on every run, so the same blocks are
            // sampled each time for a given map and read size.
            Random RandomNr = new Random(10);
            uint i;
            uint ui32CheckAddress;
            uint iElementStart = 0;
            uint iElementStop = 0;
            ushort maxReadSize = 0;
            uint PageSize;
            uint ui32ElapsedSize = 0;
            uint ui32StartAddress;
            uint ui32StopAddress;

            // Coverage must be between 1 and 100. These early returns, and the read-size and
            // sector failures below, leave elapsedTime unchanged.
            if ((map == null) || (srecord == null) || (i32Coverage <= 0) || (i32Coverage > 100))
            {
                return ProtocolResult.BAD_PARAM_ERROR;
            }

            // The read size is asked from the device on every call.
            if (DaasAPI.DetectMaxReadBlockSize(m_i16PortNr, ref maxReadSize) != GeneralResult.DAAS_OK)
            {
                return ProtocolResult.READ_ERROR;
            }

            // Sized to one full block, and no span is ever longer.
            byte[] ReadData = new byte[maxReadSize];

            uint ui32NumberOfPages;            
            uint sizeOfLastPage;                        

            // Example: map size 1000 with read size 256 gives 4 blocks, the last one 232 bytes.
            ui32NumberOfPages = (uint)map.ui32Size / maxReadSize;
            sizeOfLastPage = (uint)map.ui32Size % maxReadSize;
            if (sizeOfLastPage != 0)
            {
                ui32NumberOfPages++;
            }
            else
            {
                sizeOfLastPage = maxReadSize;
            }
            ResetDisplayProgress();

            ushort curr_sector_idx = 0;

            // Selects sector 0 before any read, with high_byte_first sent as 1 or 0. After that,
            // curr_sector_idx is passed into every read so the reader can track and change the
            // selected sector.
            if (enable_sector_select)
            {
                /**
                 * Selecteaza sectorul curent
                 */
                GeneralResult OpRes = DaasAPI.SelectSectorAddress(m_i16PortNr, curr_sector_idx, high_byte_first ? (byte)0x1 : (byte)0x0);
                if (OpRes != GeneralResult.DAAS_OK)
                {
                    return ProtocolResult.READ_ERROR;
                }
            } 

            // ui32CheckAddress is a block index here. The block's first address is
            // map.ui32BaseAddress plus index times maxReadSize.
            for (ui32CheckAddress = 0; ui32CheckAddress < ui32NumberOfPages; ui32CheckAddress++)
            {
                iElementStart = UInt32.MaxValue;
                iElementStop=0;
                if (ui32CheckAddress == ui32NumberOfPages-1)
                {
                    PageSize = sizeOfLastPage;
                }
                else
                {
                    PageSize = maxReadSize;
                }
                for (i = 0; (i < PageSize); i++)
                {
                    uint iAd;
                    iAd = map.ui32BaseAddress + ui32CheckAddress * maxReadSize + i;
                    // The check window includes both of its ends.
                    if ((iAd >= ui32MinCheckAddress) && (iAd <= ui32MaxCheckAddress))
                    {
                        if (map.Layout[iAd - map.ui32BaseAddress] != 0)
                        {
                            if ((iAd >= srecord.MinAddress) && (iAd <= srecord.MaxAddress))
                            {
                                if (srecord.FillBuffer[iAd - srecord.MinAddress] != 0)
                                {
                                    // Skip regions with start above end are ignored. An address
                                    // inside any other region stays out of the span.
                                    bool checkFlag = true;
                                    foreach (DataRegion dr in dataRegion)
                                    {
                                        ui32StartAddress = dr.ui32StartAddress;
                                        ui32StopAddress = dr.ui32StopAddress;
                                        if (ui32StartAddress <= ui32StopAddress)
                                        {
                                            if ((iAd >= ui32StartAddress) && (iAd <= ui32StopAddress))
                                            {
                                                checkFlag = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (checkFlag)
                                    {
                                        if (iElementStart > iAd)
                                        {
                                            iElementStart = iAd;
                                        }
                                        if (iElementStop < iAd)
                                        {
                                            iElementStop = iAd;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                ui32ElapsedSize += PageSize;
                DisplayProgress(ui32ElapsedSize, (uint)map.ui32Size,
                    map.ui32BaseAddress, (uint)(map.ui32BaseAddress + map.ui32Size - 1), iElementStop);
                // Next(0, 100) yields 0 to 99, and the block is read when coverage is at least the
                // draw. Coverage 100 reads every block, while coverage 1 reads a block only on a
                // draw of 0 or 1, about 2 percent. A draw is taken even for empty blocks, so the
                // sequence stays tied to the block index.
                int checkOrNot = RandomNr.Next(0, 100);
                if ((iElementStart <= iElementStop) && (i32Coverage >=checkOrNot))
                {
                    uint ui32FillSize = iElementStop - iElementStart + 1;
                    // A read failure ends the verify at once with READ_ERROR, and elapsedTime
                    // covers the time up to that point.
                    if (ReadWithAttempts(high_byte_first, iElementStart, (ushort)ui32FillSize, ref ReadData, BankAndFlags, enable_sector_select, ref curr_sector_idx) != ProtocolResult.OK)
                    {
                        elapsedTime = GetMillisecondCount() - iStart;
                        return ProtocolResult.READ_ERROR;
                    }
                    for (i = 0; i < ui32FillSize; i++)
                    {
                        uint iAd;
                        iAd = iElementStart + i;
                        // Inside the span, a byte is compared only where FillBuffer marks data.
                        // Layout is not consulted again, so a byte between the span ends that the
                        // S-record fills but the map leaves unmarked is still compared. A mismatch
                        // inside a skip region is ignored.
                        if (ReadData[i] != srecord.Buffer[iAd - srecord.MinAddress] && srecord.FillBuffer[iAd - srecord.MinAddress] != 0)
                        {
                            bool checkFlag = true;
                            foreach (DataRegion dr in dataRegion)
                            {
                                ui32StartAddress = dr.ui32StartAddress;
                                ui32StopAddress = dr.ui32StopAddress;
                                if (ui32StartAddress <= ui32StopAddress)
                                {
                                    if ((iAd >= ui32StartAddress) && (iAd <= ui32StopAddress))
                                    {
                                        checkFlag = false;
                                        break;
                                    }
                                }
                            }
                            if (checkFlag)
                            {
                                // The first mismatching address is reported, and later blocks are
                                // not read.
                                ui32FailAddress = iAd;
                                elapsedTime = GetMillisecondCount() - iStart;
                                return ProtocolResult.VERIFY_ERROR;
                            }
                        }
                    }
                }
            }
            // Reaching here means every sampled block matched; blocks left out by the random draw
            // were never read.
            elapsedTime = GetMillisecondCount() - iStart;
            return ProtocolResult.OK;
        }
    }
}
