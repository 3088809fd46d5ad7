/*
 * Reads and writes remote control items on a device over a serial port through DaasAPI, and
 * manages that link. Connect must run first: it resets the port, finds a baud rate at which both
 * machine connection checks pass, measures the block size limits, moves to the requested speed and
 * asks the device for its byte order. The endianness flags and Is32bitMicrocontroller set there
 * then steer every Read and Write. When Is32bitMicrocontroller is set, items are read one at a
 * time; otherwise they are read in one batched call, and ReadDaas and WriteDaas reverse byte order
 * to match the device. Each item is locked while its value is set or written.
 */
using System;
using System.Collections;
using Sytavio.RENBETIX.Daas;

namespace Soldenix.Wg.Lpd.Daas {

    public class DaasTableProcessor : ITableProcessor {
        /// <summary>
        /// Chooses how bit fields are written in WriteDaas. True uses the masked bit write calls.
        /// False, the default, reads the current bytes, merges them with the new bits and writes
        /// the full bytes back.
        /// </summary>
        private readonly bool _bitWriteFeature;
        /// <summary>
        /// Public and settable. Connect sets it to true when the device reports its byte order and
        /// accepts sector address 0. It selects per-item reads in Read and the flash byte order
        /// rule in ReadDaas.
        /// </summary>
        public bool Is32bitMicrocontroller { get; set; }

        /// <summary>
        /// Both flags start true and are passed by ref to GetEndianness during Connect, so the
        /// device's answer can replace the constructor value. _bigEndian drives byte reversal for
        /// targets that are not 32-bit, and _dataEndianess set to false reverses flash items on
        /// 32-bit targets.
        /// </summary>
        private bool _bigEndian = true;
        private bool _dataEndianess = true;

        /// <summary>
        /// When true, Connect tries every BaudRate value after the attempts at 9600 and at the
        /// requested speed have failed.
        /// </summary>
        private readonly bool _scanSpeed = true;
        /// <summary>
        /// Connect aims for this speed. SetConnectionSpeed updates it once the device accepts the
        /// baud command, before the host port is changed.
        /// </summary>
        private BaudRate _connectionSpeed = BaudRate.Baud9600;

        /// <summary>
        /// These are filled by the two machine connection checks in Connect, the second one with
        /// index 1, and are exposed through ConnectionID and ConnectionID1.
        /// </summary>
        private string _connectionId;
        private string _connectionId1;

        private short _connectionPort;
        /// <summary>
        /// Both are zero until Connect's block size detection writes them by ref. _maxReadBlockSize
        /// is passed straight into the batched reads.
        /// </summary>
        private ushort _maxReadBlockSize;
        private ushort _maxWriteBlockSize;

        public DaasTableProcessor() {}

        public DaasTableProcessor(bool scanSpeed) {
            _scanSpeed = scanSpeed;
        }

        public DaasTableProcessor(bool scanSpeed, bool bigEndian) {
            _scanSpeed = scanSpeed;
            _bigEndian = bigEndian;
        }

        public DaasTableProcessor(bool scanSpeed, bool bigEndian, bool bitWriteFeature) {
            _scanSpeed = scanSpeed;
            _bigEndian = bigEndian;
            _bitWriteFeature = bitWriteFeature;
        }

        /// <summary>
        /// Reports the value found by Connect, widened to int. It is 0 before a successful Connect.
        /// </summary>
        public int MaxReadSize {
            get { 
                return _maxReadBlockSize;
            }
        }

        public int MaxWriteSize {
            get { 
                return _maxWriteBlockSize;
            }
        }

        /// <summary>
        /// Start and Stop do nothing; Connect opens the link and Disconnect closes it.
        /// </summary>
        public void Start() {}

        public void Stop() {}

        /// <summary>
        /// Writes items one by one in collection order. An exception from one item stops the rest,
        /// and earlier writes stay in place.
        /// </summary>
        public void Write(RciCollection items) {
            foreach (RemoteControlItem item in items) {
                Write(item);
            }
        }

        public void Write(RemoteControlItem item) {
            // Locking the item keeps its value from changing between taking its bytes and sending
            // them, for any other code that locks the same object.
            lock(item) {
                WriteDaas(item);
            }
        }

        public void Read(RciCollection items) {
            // Per-item path: each item gets its own SendRead of ValueLen bytes at Address +
            // ByteOffset. The first failure throws before later items are read.
            if (Is32bitMicrocontroller) {
                foreach (RemoteControlItem item in items) {
                    var data = new byte[item.ValueLen];
                    GeneralResult res = DaasAPI.SendRead(_connectionPort, (uint) (item.Address + item.ByteOffset), (ushort) item.ValueLen, ref data, _bigEndian);

                    if (res == GeneralResult.DAAS_FAILURE) {
                        throw new ReadWriteException("MultipleMemoryRead at port COM" + _connectionPort + " failed");
                    }

                    // The lock covers only the copy into the item, not the serial transfer.
                    lock (item) {
                        ReadDaas(item, data, 0);
                    }
                }
            }
            else {
                // Batched path: the three lists are filled in parallel, so index n of each
                // describes the n-th item. Values are cast before Add because
                // ArrayList.ToArray(typeof(uint)) needs elements of exactly that type.
                var addressList = new ArrayList();
                var valueLenList = new ArrayList();
                var bankList = new ArrayList();

                ushort countItems = 0;
                foreach (RemoteControlItem item in items) {
                    addressList.Add((uint)(item.Address + item.ByteOffset));
                    bankList.Add((byte)item.Bank);
                    valueLenList.Add((ushort)item.ValueLen);
                    countItems++;
                }

                var paiAddrConfig = (uint[])addressList.ToArray(typeof(uint));
                var pusValuesSizes = (ushort[])valueLenList.ToArray(typeof(ushort));
                var paiBankMemory = (byte[])bankList.ToArray(typeof(byte));
                uint i;
                GeneralResult res;

                bool externalMemory = false;

                // A single non-zero bank switches the whole batch to the extended call, which
                // takes the bank array; if every bank is 0 the plain call is used. For example,
                // banks {0, 2, 0} use MultipleMemoryReadExt.
                if (!Is32bitMicrocontroller) {
                    foreach (byte b in paiBankMemory) {
                        if (b != 0) {
                            externalMemory = true;
                            break;
                        }
                    }
                }

                // Rows of the returned buffer line up with the items in the order they were
                // enumerated above, so the loop below must walk the collection in the same order.
                byte[,] ppui8Buffers = null;
                if (externalMemory) {
                    res = DaasAPI.MultipleMemoryReadExt(_connectionPort, countItems, _maxReadBlockSize, paiAddrConfig, paiBankMemory, pusValuesSizes,  out ppui8Buffers, _bigEndian);
                    if (res == GeneralResult.DAAS_FAILURE) {
                        throw new ReadWriteException("MultipleMemoryReadExt at port COM" + _connectionPort + " failed");
                    }
                }
                else {
                    res = DaasAPI.MultipleMemoryRead(_connectionPort, countItems, _maxReadBlockSize, paiAddrConfig, pusValuesSizes, out ppui8Buffers, _bigEndian);
                    if (res == GeneralResult.DAAS_FAILURE) {
                        throw new ReadWriteException("MultipleMemoryRead at port COM" + _connectionPort + " failed");
                    }
                }

                i = 0;
                // Row i goes to the i-th item, and ReadDaas copies ValueLen bytes from that row.
                foreach (RemoteControlItem item in items) {
                    lock (item) {
                        ReadDaas(item, ppui8Buffers, (int)i);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Wraps the single item in a new collection so it takes the same path, and raises the same
        /// errors, as a batch read.
        /// </summary>
        public void Read(RemoteControlItem item) {
            var items = new RciCollection();
            items.Add(item);
            Read(items);
        }

        public void SetConnectionSpeed(BaudRate rate) {
            GeneralResult res;

            // The device is told the new rate first. Any value not listed falls back to the 9600
            // command.
            switch (rate) {
                case BaudRate.Baud1200:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_1200);
                    break;
                case BaudRate.Baud2400:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_2400);
                    break;
                case BaudRate.Baud4800:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_4800);
                    break;
                case BaudRate.Baud9600:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_9600);
                    break;
                case BaudRate.Baud19200:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_19200);
                    break;
                case BaudRate.Baud38400:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_38400);
                    break;
                case BaudRate.Baud57600:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_57600);
                    break;
                case BaudRate.Baud76800:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_76800);
                    break;
                case BaudRate.Baud115200:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_115200);
                    break;
                case BaudRate.Baud230400:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_230400);
                    break;
                case BaudRate.Baud460800:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_460800);
                    break;
                case BaudRate.Baud921600:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_921600);
                    break;
                case BaudRate.Baud1843200:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_1843200);
                    break;
                default:
                    res = DaasAPI.SendCommand(_connectionPort, Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_BAUD_9600);
                    break;
            }

            // Any result other than DAAS_OK from the device command throws, and the host port
            // stays at its old speed.
            if (res != GeneralResult.DAAS_OK) {
                throw new ConnectionException("SendCommand on Port COM" + _connectionPort + " failed");
            }

            // The field is set before ChangeComSpeed, so it holds the new rate even if that call
            // then fails. The enum's numeric value is passed as the port speed, and only
            // DAAS_FAILURE throws here.
            _connectionSpeed = rate;
            res = DaasAPI.ChangeComSpeed(_connectionPort, (uint)rate);

            if (res == GeneralResult.DAAS_FAILURE) {
                throw new ConnectionException("ChangeComSpeed on Port COM" + _connectionPort + " failed");
            }
        }

        public void Connect(int port) {
            // The speed is captured before Disconnect, because Disconnect's switch to 9600 can
            // overwrite _connectionSpeed.
            BaudRate expectedSpeed = _connectionSpeed;
            // The port must be stored first, because Disconnect and every later call address
            // _connectionPort. An int above short.MaxValue wraps in an unchecked context.
            _connectionPort = (short)port;
            Disconnect();

            Sytavio.RENBETIX.Daas.PortTestResult[] portScanArray;
            DaasAPI.GetAvailableCOMPorts(out portScanArray);

            // Only PORT_NOT_AVAILABLE stops the connection here; any other test result goes on to
            // the connection attempts.
            Sytavio.RENBETIX.Daas.PortTestResult res = DaasAPI.DaasSetupTest(_connectionPort);

            if (res == Sytavio.RENBETIX.Daas.PortTestResult.PORT_NOT_AVAILABLE) {
                throw new ConnectionException("PORT" + _connectionPort + " NOT_AVAILABLE");
            }

            // The first attempt always uses 9600 with the timeout argument 200. It counts as a
            // success only if setup and both machine connection checks return OK.
            uint stdConSpeed = (uint)BaudRate.Baud9600;
            GeneralResult gRes = DaasAPI.SetupCom(_connectionPort, stdConSpeed, 200);
            ConnectionTestResult connection = DaasAPI.MachineConnection(_connectionPort, out _connectionId);
            ConnectionTestResult connection1 = DaasAPI.MachineConnectionIdx(_connectionPort, out _connectionId1, 1);

            bool result = gRes == GeneralResult.DAAS_OK && connection == ConnectionTestResult.CONNECTION_OK && connection1 == ConnectionTestResult.CONNECTION_OK;

            if (result == false) {
                // The second attempt uses the requested speed and is skipped when that speed is
                // 9600, since 9600 was just tried. ResetCom runs before each new SetupCom.
                if (stdConSpeed != (uint)expectedSpeed) {
                    stdConSpeed = (uint)expectedSpeed;
                    gRes = DaasAPI.ResetCom(_connectionPort);
                    gRes = DaasAPI.SetupCom(_connectionPort, stdConSpeed, 200);
                    connection = DaasAPI.MachineConnection(_connectionPort, out _connectionId);
                    connection1 = DaasAPI.MachineConnectionIdx(_connectionPort, out _connectionId1, 1);
                    result = gRes == GeneralResult.DAAS_OK && connection == ConnectionTestResult.CONNECTION_OK && connection1 == ConnectionTestResult.CONNECTION_OK;
                }

                // Last resort: each BaudRate value is tried in Enum.GetValues order, which is
                // ascending by underlying value, until one passes. stdConSpeed is left at the
                // speed that worked, or at the last speed tried.
                if (result == false && _scanSpeed) {
                    foreach (BaudRate rate in Enum.GetValues(typeof(BaudRate))) {
                        stdConSpeed = (uint)rate;
                        gRes = DaasAPI.ResetCom(_connectionPort);
                        gRes = DaasAPI.SetupCom(_connectionPort, stdConSpeed, 200);
                        connection = DaasAPI.MachineConnection(_connectionPort, out _connectionId);
                        connection1 = DaasAPI.MachineConnectionIdx(_connectionPort, out _connectionId1, 1);
                        result = gRes == GeneralResult.DAAS_OK && connection == ConnectionTestResult.CONNECTION_OK && connection1 == ConnectionTestResult.CONNECTION_OK;

                        if (result == true) {
                            break;
                        }
                    }
                }

                // Result is still false here only when every attempt made has failed, including
                // the case where scanning is turned off.
                if (result == false) {
                    throw new ConnectionException("PORT" + _connectionPort + " Connection Failed");
                }
            }

            // Block sizes are measured at the speed that connected, before any switch to the
            // requested speed.
            gRes = DaasAPI.DetectMaxReadBlockSize(_connectionPort, 2, ref _maxReadBlockSize, _bigEndian);
            GeneralResult resW = DaasAPI.DetectMaxWriteBlockSize(_connectionPort, 2, ref _maxWriteBlockSize, _bigEndian);

            if ((gRes != GeneralResult.DAAS_OK) || (resW != GeneralResult.DAAS_OK)) {
                throw new ConnectionException("PORT" + _connectionPort + " Error detection the maximum read/write sizes");
            }

            // Example: the requested speed is 115200 but the device answered at 9600, so
            // SetConnectionSpeed moves both ends to 115200. If the requested speed itself
            // connected, nothing changes.
            if ((uint)expectedSpeed != stdConSpeed) {
                SetConnectionSpeed(expectedSpeed);
            }

            // GetEndianness can rewrite both byte order flags. If it does not return DAAS_OK, the
            // sector check below is skipped and Is32bitMicrocontroller keeps its current value.
            var mcuEndianRes = DaasAPI.GetEndianness(_connectionPort, ref _bigEndian, ref _dataEndianess);

            // Check if the extended memory is available by selecting sector address 0  
            if ((mcuEndianRes == GeneralResult.DAAS_OK) && (DaasAPI.SelectSectorAddress(_connectionPort, 0, Convert.ToByte(_bigEndian)) == GeneralResult.DAAS_OK)) {
                // Only the two calls in the condition decide the 32-bit flag; the result of the
                // selection mode call does not affect it.
                DaasAPI.SetSectorSelectionMode(_connectionPort, SectorSelectionMode.AutomaticSectorSelectionOn, 300);
                Is32bitMicrocontroller = true;
            }
        }

        /// <summary>
        /// Best effort: tries to return the device to 9600, ignores a ConnectionException from that
        /// attempt, and resets the COM port in every case. Other exception types still propagate
        /// after the reset.
        /// </summary>
        public void Disconnect() {
            try {
                SetConnectionSpeed(BaudRate.Baud9600);
            }
            catch (ConnectionException) {
                // No problem, max speed cannot be reached 
            }
            finally {
                DaasAPI.ResetCom(_connectionPort);
            }
        }

        /// <summary>
        /// The local CommandCode is cast to the library enum by numeric value, so both enums must
        /// number their commands alike. Any result other than OK throws BoardCommandException.
        /// </summary>
        public void SendCommand(CommandCode command) {
            Sytavio.RENBETIX.Daas.CommandCode daasCommand = (Sytavio.RENBETIX.Daas.CommandCode)command;

            GeneralResult res = DaasAPI.SendCommand(_connectionPort, daasCommand);

            if (res != GeneralResult.DAAS_OK) {
                throw new BoardCommandException("SendCommand at port COM" + _connectionPort + " failed " + command);
            }
        }

        /// <summary>
        /// Goes through SendCommand, so a failed restart throws BoardCommandException.
        /// </summary>
        public void Reset() {
            SendCommand(CommandCode.DAAS_CMD_RESTART);
        }

        public int ConnectionPort {
            get {
                return _connectionPort;
            }
        }

        public string ConnectionID {
            get { 
                return _connectionId;
            }
        }

        public string ConnectionID1 {
            get { 
                return _connectionId1;
            }
        }

        public BaudRate ConnectionSpeed {
            get { 
                return _connectionSpeed;
            }
        }

        /// <summary>
        /// Runs the routine at the given address and returns its one-byte result widened to int, in
        /// the range 0 to 255.
        /// </summary>
        public int ExecuteFirmwareRoutine(int routineAddress) {
            GeneralResult res;
            byte byResRoutine = 0;

            res = DaasAPI.SendExecuteRoutine(_connectionPort, (uint)routineAddress, ref byResRoutine, _bigEndian);

            if (res != GeneralResult.DAAS_OK) {
                throw new BoardCommandException("ExecuteFirmwareRoutine at port COM" + _connectionPort + " failed.");
            }

            return byResRoutine;
        }

        public int ExecuteFirmwareRoutine(int routineAddress, int paramValue) {
            GeneralResult res;
            byte byResRoutine = 0;
            // Only the low byte of paramValue is sent; for example, 300 becomes 44 in an unchecked
            // context.
            byte paramVal = (byte)paramValue;

            res = DaasAPI.SendExecuteRoutine(_connectionPort, (uint)routineAddress, ref paramVal, ref byResRoutine, _bigEndian);

            if (res != GeneralResult.DAAS_OK) {
                throw new BoardCommandException("ExecuteFirmwareRoutine at port COM" + _connectionPort + " failed.");
            }

            return byResRoutine;
        }

        /// <summary>
        /// Unlike the other SendCommand, this overload returns the library result without throwing.
        /// extraData and resBytes are passed by ref so the call can update them.
        /// </summary>
        public GeneralResult SendCommand(  CommandCode command,
                                            ushort extraDataLength,
                                            ref byte[] extraData,
                                            ref ushort resBytes) {
            GeneralResult res;
            Sytavio.RENBETIX.Daas.CommandCode daasCommand = (Sytavio.RENBETIX.Daas.CommandCode)command;

            res = DaasAPI.SendCommand(_connectionPort, daasCommand, extraDataLength, ref extraData, false, ref resBytes);

            return res;
        }

        /// <summary>
        /// Banks 1 to 3 map to EEPROM sectors. Every other value, including 0, means internal
        /// memory, and DAAS_CMD_NONE marks that case.
        /// </summary>
        private static Sytavio.RENBETIX.Daas.CommandCode GetDaasMemoryBank(int itemBank) {
            if (itemBank == 1) {
                return Sytavio.RENBETIX.Daas.CommandCode.BANK_1;
            }
            if (itemBank == 2) {
                return Sytavio.RENBETIX.Daas.CommandCode.BANK_2;
            }
            if (itemBank == 3) {
                return Sytavio.RENBETIX.Daas.CommandCode.BANK_3;
            }
            return Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_NONE;
        }

        /// <summary>
        /// The address is Address + ByteOffset, and the bank decides between the external sector
        /// calls and the internal memory calls in every branch below. An item with neither ByteLen
        /// nor BitLen above 0 writes nothing.
        /// </summary>
        private void WriteDaas(RemoteControlItem item) {
            Sytavio.RENBETIX.Daas.CommandCode extMemBank = GetDaasMemoryBank(item.Bank);
            uint address = (uint)(item.Address + item.ByteOffset);
            Sytavio.RENBETIX.Daas.GeneralResult res;

            if (item.ByteLen > 0) {     
                byte[] aux = null;
                item.ValueArray(out aux);

                // Big-endian targets get the value bytes reversed, so [0x11, 0x22, 0x33] is sent
                // as [0x33, 0x22, 0x11]. A single byte needs no swap.
                if (_bigEndian && item.ValueLen > 1) {
                    byte[] auxChange = new byte[item.ValueLen];
                    for (int i = 0; i < item.ValueLen; i++) {
                        auxChange[i] = aux[item.ValueLen - i - 1];
                    }
                    aux = auxChange;
                }

                if (extMemBank != Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_NONE) {
                    res = DaasAPI.SendExternalWrite(_connectionPort, address, (ushort)item.ValueLen, aux, _bigEndian, extMemBank);
                    if (res != GeneralResult.DAAS_OK) {
                        throw new ReadWriteException("SendExternalWrite failed");
                    }
                }
                else {
                    res = DaasAPI.SendWrite(_connectionPort, address, (ushort)item.ValueLen, aux, _bigEndian);
                    if (res != GeneralResult.DAAS_OK) {
                        throw new ReadWriteException("SendWrite failed");
                    }
                }
            } 
            else if (item.BitLen > 0) {
                byte[] paiValue = null;
                byte[] paiMask = null;

                item.BitFieldArrays(out paiValue, out paiMask);

                // Both arrays end up reversed with their roles kept. The reversed mask is built
                // into paiValueChange and the reversed value into paiMaskChange, then each is
                // assigned back to its own name.
                if (_bigEndian && item.ValueLen > 1) { 
                    //Fill arrays in opposite direction: first bit, first byte
                    var paiValueChange = new byte[item.ValueLen];
                    var paiMaskChange = new byte[item.ValueLen];
                    for (int i = 0; i < item.ValueLen; i++) {
                        paiValueChange[i] = paiMask[item.ValueLen - i - 1];
                        paiMaskChange[i] = paiValue[item.ValueLen - i - 1];
                    }
                    paiMask = paiValueChange;
                    paiValue = paiMaskChange;
                }

                if (_bitWriteFeature) {
                    if (extMemBank != Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_NONE) {
                        res = DaasAPI.SendExternalWriteBits(_connectionPort, address, (ushort)item.ValueLen, paiValue, paiMask, _bigEndian, extMemBank);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendExternalWriteBits failed");
                        }
                    } else { 
                        res = DaasAPI.SendWriteBits(_connectionPort, address, (ushort)item.ValueLen, paiValue, paiMask, _bigEndian);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendWriteBits failed");
                        }
                    }
                }
                else {
                    // Read-modify-write: the current bytes are read first so that bits outside the
                    // mask survive the full write.
                    var aux = new byte[item.ValueLen];

                    if (extMemBank != Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_NONE) {
                        res = DaasAPI.SendExternalRead(_connectionPort, address, (ushort)item.ValueLen, ref aux, _bigEndian, extMemBank);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendExternalRead failed");
                        }
                    } 
                    else {
                        res = DaasAPI.SendRead(_connectionPort, address, (ushort)item.ValueLen, ref aux, _bigEndian);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendRead failed");
                        }
                    }

                    for (int i = 0; i < item.ValueLen; i++) {
                        // Masked bits come from the new value and the rest from the device. For
                        // example, value 0x0A, mask 0x03 and current 0xC5 give 0x02 | 0xC4 = 0xC6.
                        int newValue = paiValue[i] & paiMask[i] | aux[i] & ~paiMask[i];
                        paiValue[i] = (byte)newValue;
                    }

                    if (extMemBank != Sytavio.RENBETIX.Daas.CommandCode.DAAS_CMD_NONE) {
                        res = DaasAPI.SendExternalWrite(_connectionPort, address, (ushort)item.ValueLen, paiValue, _bigEndian, extMemBank);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendExternalWrite failed");
                        }
                    } else {
                        res = DaasAPI.SendWrite(_connectionPort, address, (ushort)item.ValueLen, paiValue, _bigEndian);
                        if (res != GeneralResult.DAAS_OK) {
                            throw new ReadWriteException("SendWrite failed");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-buffer variant used by the per-item read path. Byte i of the buffer becomes
        /// either byte i or byte ValueLen-1-i of the value.
        /// </summary>
        private void ReadDaas(RemoteControlItem item, byte[] ppui8Buffers, int counter) {
            var deviceVal = new byte[item.ValueLen];

            // On a 32-bit target, flash items are reversed only when _dataEndianess is false; on
            // other targets, big-endian devices are reversed. Example with ValueLen 2 and
            // reversal: the buffer [0x12, 0x34] gives [0x34, 0x12].
            for (var i = 0; i < item.ValueLen; i++) {
                if (Is32bitMicrocontroller) {
                    if (_dataEndianess == false && item.IsInFlashMemory) {
                        deviceVal[item.ValueLen - 1 - i] = ppui8Buffers[i];
                    }
                    else {
                        deviceVal[i] = ppui8Buffers[i];
                    }
                } 
                else if (_bigEndian) {
                    deviceVal[item.ValueLen - 1 - i] = ppui8Buffers[i];
                } 
                else {
                    deviceVal[i] = ppui8Buffers[i];
                }
            }

            item.SetValue(deviceVal);
        }

        /// <summary>
        /// Same byte order rules as the single-buffer overload, but reads row counter of the
        /// batched two-dimensional buffer.
        /// </summary>
        private void ReadDaas(RemoteControlItem item, byte[,] ppui8Buffers, int counter) {
            var deviceVal = new byte[item.ValueLen];

            for (var i = 0; i < item.ValueLen; i++) {
                if (Is32bitMicrocontroller) {
                    if (_dataEndianess == false && item.IsInFlashMemory) { 
                        deviceVal[item.ValueLen - 1 - i] = ppui8Buffers[counter, i];
                    }
                    else {
                        deviceVal[i] = ppui8Buffers[counter, i];
                    }
                }
                else if (_bigEndian) {
                    deviceVal[item.ValueLen - 1 - i] = ppui8Buffers[counter, i];
                }
                else {
                    deviceVal[i] = ppui8Buffers[counter, i];
                }
            }

            item.SetValue(deviceVal);
        }

        /// <summary>
        /// Copies the library's port list into the local PortTestResult type by numeric value and
        /// returns the library's int result.
        /// </summary>
        public static int GetAvailableCOMports(out PortTestResult[] AvailablePorts) {
            Sytavio.RENBETIX.Daas.PortTestResult[] PortsArray;
            int res = DaasAPI.GetAvailableCOMPorts(out PortsArray);
            // The array is fixed at 255 entries. The library array must have at least that many,
            // or the indexer throws IndexOutOfRangeException.
            AvailablePorts = new PortTestResult[255];
            for (var i = 0; i < AvailablePorts.Length; i++) {
                AvailablePorts[i] = (PortTestResult)PortsArray[i];
            }
            return res;
        }
    }
}
