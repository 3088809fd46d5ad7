using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;


namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// ITableProcessor over the MACS bus. Every bus access goes through an IDataWriter or
    /// IMemoryInspector taken from Factory on each call. The connection members do nothing and
    /// return fixed values.
    /// </summary>
    public class MacsTableProcessor : ITableProcessor
    {
        private bool _is32bitMicrocontroler;
       public MacsTableProcessor( Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory factory )
        {
            this.Factory = factory;
        }

       public Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory Factory { get; set; }
        public bool Is32bitMicrocontroller
        {
            get { return _is32bitMicrocontroler; }
            set { _is32bitMicrocontroler = value; }
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Write(RciCollection items)
        {
            foreach (RemoteControlItem rci in items)
            {
                Write(rci);
            }
        }
        public void Write(RemoteControlItem item)
        {
            WriteMacs(item);
        }
        public void Read(RciCollection items)
        {
            // Only parent items, whose Ids have no '|', are read from the board. Each "parent|..."
            // item is then filled from its parent's bytes, so bit fields cost no bus traffic.
            IEnumerable<RemoteControlItem> pmrItems = GetPmrItems(items);

            foreach (RemoteControlItem pmr in pmrItems)
            {
                Read(pmr);
                IEnumerable<RemoteControlItem> bitFieldItems = GetBitFieldItems(pmr,items);
                foreach(RemoteControlItem bitField in bitFieldItems)
                {
                    UpdateBitField(bitField, pmr);
                }
            }
        }

        public void Read(RemoteControlItem item)
        {
            ReadMacs(item);
        }

        public void SetConnectionSpeed(BaudRate rate) 
        { 
            return; 
        }
        public void Connect(int port) 
        { 
            return; 
        }
        public void Disconnect() 
        { 
            return; 
        }
        public void SendCommand(CommandCode command) 
        { 
            return; 
        }
        public void Reset() 
        { 
            return; 
        }
        public int ConnectionPort
        {
            get { return 0; }
        }
        public string ConnectionID
        {
            get { return "N/A"; }
        }
        public string ConnectionID1
        {
            get { return "N/A"; }
        }
        public BaudRate ConnectionSpeed 
        {
            get
            {
                return BaudRate.Baud9600;
            }
        }

        #region Auxiliary methods

        private void UpdateBitField(RemoteControlItem bitField, RemoteControlItem pmr)
        {
            byte[] bytes = new byte[]{};
            pmr.ValueArray(out bytes);
        

            // A bit field is updated only when the parent's value array is exactly ByteLen long.
            // Otherwise it keeps its old value.
            if (pmr.ByteLen == bytes.Length)
            {
               bitField.SetValue(bytes);
            }
        }
        private IEnumerable<RemoteControlItem> GetBitFieldItems(RemoteControlItem item,RciCollection items)
        {
            List<RemoteControlItem> answer = GetList(items);
            // The "|" in the prefix means parent "A" matches "A|b" and "A|b|c" but not "AB|c".
            return answer.Where(i => i.Id.StartsWith(item.Id + "|"));
        }
        private static IEnumerable<RemoteControlItem> GetPmrItems(RciCollection items)
        {
            List<RemoteControlItem> all = GetList(items);
            // Any Id containing '|' is left out of the bus read, however deep the nesting.
            IEnumerable<RemoteControlItem> pmrItems = all.Where(i => !i.Id.Contains("|"));
            return pmrItems;
        }

        /// <summary>
        /// The items are copied into a generic list so the LINQ filters can run on them.
        /// GetBitFieldItems copies the whole collection again for each parent.
        /// </summary>
        private static List<RemoteControlItem> GetList(RciCollection items)
        {
            List<RemoteControlItem> answer = new List<RemoteControlItem>();
            foreach (RemoteControlItem rci in items)
            {
                answer.Add(rci);
            }            
            return answer;
        }

        static Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId GetBoardId(RemoteControlItem item)
        {
            // Without a board id the item cannot be addressed on the bus. It fails with
            // ReadWriteException before any bus access.
            if (item.BoardId == null)
            {
                string error = string.Format("{0} is a remote control item without BoardId. Using MACS bus, BoardId MUST be specified",item.Id);
                throw new ReadWriteException(error);
            }
            return item.BoardId.Value;
        }

        private void WriteMacs(RemoteControlItem item)
        {
            BoardId boardId = GetBoardId(item);
            uint address = (uint)item.Address;
            byte[] rawData = null;

            item.ValueArray(out rawData);

            // The item stays locked for the whole bus write, so other code that locks the same
            // item waits until it ends.
            lock (item)
            {
                IDataWriter writer = Factory.GetInstance<IDataWriter>();
                writer.Setup(boardId, address, rawData);
                ((ILongOperation)writer).Execute(null);
            }
        }
        private void ReadMacs(RemoteControlItem item)
        {
            BoardId boardId = GetBoardId(item);
            uint address = (uint)item.Address;
            uint byteCount = (uint)item.ByteLen;

            lock (item)
            {
                IMemoryInspector memoryInspector = Factory.GetInstance<IMemoryInspector>();
                byte[] buffer = memoryInspector.Inspect(boardId, address, byteCount);
                // The board's bytes replace the item's value under the same lock that covered the
                // bus read.
                item.SetValue(buffer);
            }
        }
        #endregion
    }
    ///<summary>
    /// Converter between a byte[] and its hexadecimal string representation.
    ///</summary>
    public class ByteArrayTypeConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">A Type that represents the type you want to convert from.</param>
        /// <returns></returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns></returns>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Converts the given value to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context"> An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture"> A CultureInfo. If null is passed, the current culture is assumed.</param>
        /// <param name="value"> The object to convert.</param>
        /// <returns></returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string strValue = value as string;
            if (strValue != null)
            {
                #region Obtain bytes from value as string: "0xFEAA00B90127" = {0x27, 0x01, 0xB9, 0x00, 0xAA, 0xFE}
                ArrayList al = new ArrayList();
                {
                    // Everything up to and including the first 'x' or 'X' is dropped, so "0xFEAA"
                    // becomes "FEAA". With no X, IndexOf returns -1 and the whole string is kept.
                    int index = strValue.ToUpper().IndexOf("X");
                    strValue = strValue.Substring(index + 1);
                }
                // An empty string, or one with nothing after the X, converts to an empty array.
                if (strValue.Length > 0)
                {
                    // Odd lengths get a leading zero: "ABC" becomes "0ABC", giving {0xBC, 0x0A}.
                    if ((strValue.Length % 2) != 0)
                        strValue = "0" + strValue;
                    // Pairs are read from the end, so the last two hex digits become byte 0,
                    // giving little-endian order.
                    for (int i = strValue.Length - 1; i >= 0; i -= 2)
                    {
                        // A character that is not a hex digit makes byte.Parse throw
                        // FormatException.
                        byte n1 = (byte)(byte.Parse(strValue[i - 1].ToString(), System.Globalization.NumberStyles.HexNumber) << 4);
                        byte n2 = byte.Parse(strValue[i].ToString(), System.Globalization.NumberStyles.HexNumber);
                        byte n = (byte)(n1 | n2);
                        al.Add(n);
                    }
                }
                #endregion
                return (byte[])al.ToArray(typeof(byte));
            }
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture"> A CultureInfo. If null is passed, the current culture is assumed.</param>
        /// <param name="value"> The Object to convert.</param>
        /// <param name="destinationType"> The Type to convert the value parameter to.</param>
        /// <returns></returns>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            byte[] bytes = value as byte[];
            if (destinationType == typeof(string) && bytes != null)
            {
                #region Obtain byte value as string: {0x27, 0x01, 0xB9, 0x00, 0xAA, 0xFE} = "0xFEAA00B90127"
                string strValue = "0x";
                // The highest index is written first, the reverse of ConvertFrom, so the two
                // round-trip.
                for (int i = bytes.Length - 1; i >= 0; i--)
                {
                    // Single-digit bytes are padded so every byte takes exactly two characters:
                    // 0x0A becomes "0A".
                    string sb = bytes[i].ToString("X");
                    if (sb.Length == 1)
                    {
                        sb = "0" + sb;
                    }
                    strValue += sb;
                }
                #endregion
                return strValue;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
