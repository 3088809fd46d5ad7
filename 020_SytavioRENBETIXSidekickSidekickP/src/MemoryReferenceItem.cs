using System;
using System.IO.Ports;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;

using Sytavio.Sidekick.Diagnostics.Protocols;
using System.Data.OleDb;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region  Bit-Field Display Structures

	/// <summary>
	/// Item member for bit-field memory reference list class
	/// </summary>
	public class MemoryReferenceItem
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MemoryReferenceItem(	string id,
									int address,
									int byteOffset,
									int bitOffset,
									int byteLen,
									int valueLen,		// include this and below values (to handle 32-bit integer conversion)
									int parentValueLen,
									int bitLen,
									int bank,
									int deltaMS,
									long bitMask,
									long intValue,
									byte[] valueArray,
									string units,
									ReferenceDisplayType showMode,
									double minGraphLimit,
									double maxGraphLimit,
									double minValue,
									double maxValue,
									double valMultiplier,
									double valOffset,
									int valPrecision,
									bool inverseRatio)
		{
			_id		= id;
			_address = address;
			_byteOffset	= byteOffset;
			_bitOffset	= bitOffset;
			_byteLen		= byteLen;
			_valueLen = valueLen;
			_parentValueLen = parentValueLen;
			_bitLen		= bitLen;
			_bank		= bank;
			_deltaMS	= deltaMS;
			_bit_mask	= bitMask;
			_int_value	= intValue;
			_value_array = valueArray;
			_units		= units;
			_showMode	= showMode;
			_minGraphLimit	= minGraphLimit;
			_maxGraphLimit	= maxGraphLimit;
			_minValue	= minValue;
			_maxValue	= maxValue;
			_valMultiplier = valMultiplier;
			_valOffset	= valOffset;
			_valPrecision = valPrecision;
			_inverseRatio = inverseRatio;
		}

		/// <summary>
		/// Item Id
		/// </summary>
		public string Id
		{
			get { return _id; }
		}
		/// <summary>
		/// Memory address
		/// </summary>
		public int Address
		{
			get { return _address; }
		}
		/// <summary>
		/// Byte offset
		/// </summary>
		public int ByteOffset
		{
			get { return _byteOffset; }
		}
		/// <summary>
		/// Bit offset
		/// </summary>
		public int BitOffset
		{
			get { return _bitOffset; }
		}
		/// <summary>
		/// Byte length
		/// </summary>
		public int ByteLen
		{
			get { return _byteLen; }
		}
		/// <summary>
		/// Bit length
		/// </summary>
		public int BitLen
		{
			get { return _bitLen; }
		}
		/// <summary>
		/// Bank number
		/// </summary>
		public int Bank
		{
			get { return _bank; }
		}
		/// <summary>
		/// Item refresh interval
		/// </summary>
		public int DeltaMS
		{
			get { return _deltaMS; }
		}
		/// <summary>
		/// Value length
		/// </summary>
		public int ValueLen
		{
			get { return _valueLen; }
		}
		/// <summary>
		/// Parent value length
		/// </summary>
		public int ParentValueLen
		{
			get { return _parentValueLen; }
		}
		/// <summary>
		/// Bit mask
		/// </summary>
		public int BitFieldMask
		{
			// The mask is stored as a long but returned as int, so bits above 31 are lost.
			get { return (int)_bit_mask; }
		}
		/// <summary>
		/// Short integer value
		/// </summary>
		public int Value
		{
			// Stored as a long but returned as int, so values beyond the 32-bit range wrap around.
			get { return (int)_int_value; }
		}
		/// <summary>
		/// Full value array
		/// </summary>
		public byte[] InternalValueArray
		{
			// Returns the stored array itself, not a copy, so changes made through it affect this
			// item.
			get { return _value_array; }
		}
		/// <summary>
		/// String rep. of object
		/// </summary>
		public override string ToString()
		{
			return Id;
		}
		/// <summary>
		/// Values units
		/// </summary>
		public string Units
		{
			get { return _units; }
		}
		public ReferenceDisplayType ShowMode
		{
			get { return _showMode; }
		}
		public double MinGraphLimit
		{
			get { return _minGraphLimit; }
		}
		public double MaxGraphLimit
		{
			get { return _maxGraphLimit; }
		}
        public double MinValue
        {
            get { return _minValue; }
        }
        public double MaxValue
        {
            get { return _maxValue; }
        }
		public double ValMultiplier
		{
			get { return _valMultiplier; }
		}
		public double ValOffset
		{
			get { return _valOffset; }
		}
		public int ValPrecision
		{
			get { return _valPrecision; }
		}
		public bool InverseRatio
		{
			get { return _inverseRatio; }
		}
		#region Private members
		// item id in module's memory map
		private string _id;
		// item absolute address in memory
		private int _address;
		// byte offset
		private int _byteOffset;
		// bit offset
		private int _bitOffset;
		// number of bytes (normally 1)
		private int _byteLen;
		// number of bytes (normally 1)
		private int _valueLen;
		// number of bytes (normally 1)
		private int _parentValueLen;
		// number of bits (normally 8)
		private int _bitLen;
		// memory bank number
		private int _bank;
		// refresh interval ms
		private int _deltaMS;
		// bit-field bit mask
		private long _bit_mask;
		// short-integer (32 bit) value
		private long _int_value;
		// value byte array
		private byte[] _value_array;
		// units
		private string _units;
		//display value of a bit field converted to a ratio value 
		private ReferenceDisplayType _showMode;
		// minimum graph limit
		private double _minGraphLimit;
		// maximum graph limit
		private double _maxGraphLimit;
        // minimum value limit
        private double _minValue;
        // maximum value limit
        private double _maxValue;
        // v = m * x + b, where m is multiplier and b is an offset
		private double _valMultiplier;
		// v = m * x + b, where m is multiplier and b is an offset
		private double _valOffset;
		// v = round(m*x+b, valPrecision)
		private int _valPrecision;
		// inverse ratio calc: 1 - ratioValue, to (maxRange-minRange) of VR
		private bool _inverseRatio;
		#endregion
	}
	#endregion
}
