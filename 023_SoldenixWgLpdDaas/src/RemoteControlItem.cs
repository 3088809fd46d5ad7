/*
 * Describes one board value addressed by bank, address and offsets, in byte mode (ByteLen above 0,
 * up to 50 bytes) or bitfield mode (ByteLen 0, a BitLen-wide field at BitOffset). ValueLen is the
 * byte count exchanged with the board; SetValue decodes received bytes little-endian into Value,
 * and ValueArray or BitFieldArrays encode Value for writing, depending on mode.
 */
using System;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Soldenix.Wg.Lpd.Daas
{
public class RemoteControlItem : IComparable
{
public const int MaxByteLen = 50;
public const int MaxByteLenForNumValue = 4;
public const int MaxBitLen = 32;
public const int MaxBank = 4;

private string _id;
private int _seqPos;
private int _address;
private int _byteOffset;
private int _bitOffset;
private int _bitLen;
private int _bank;

private int _byteLen = 1;
private int _valueLen = 1;
private int _parentValueLen = 1;

private int _deltaMS = 1000;

private long _bit_mask;

private long _int_value;
private byte[] _value_array;

public BoardId? BoardId { get; set; }

public bool IsInFlashMemory { get; set; }

public string Id
{
get { return _id; }
set { _id = value; }
}
public int SeqPos
{
get { return _seqPos; }
set { _seqPos = value; }
}
public int Address
{
get { return _address; }
set { _address = value; }
}
public int ByteOffset
{
get { return _byteOffset; }
set { _byteOffset = value; }
}
public int BitOffset
{
get { return _bitOffset; }
set
{
// Only offsets above 0 that keep the field within 32 bits are accepted; this switches to bitfield
// mode and forces BitLen to at least 1.
if (value > 0 && _bitLen + value <= MaxBitLen)
{
_int_value = 0;
_bitOffset = value;
_byteLen = 0;
if (_bitLen == 0)
{
_bitLen = 1;
}
int len = ((_bitLen + _bitOffset - 1) / 8) + 1;
if (len > _parentValueLen)
{
_valueLen = len;
}
else
{
_valueLen = _parentValueLen;
}
InitBitfieldMask();
}
}
}
public int ByteLen
{
get { return _byteLen; }
set
{
// Accepts 1 to 50, returns to byte mode and sets ValueLen and ParentValueLen to that length.
if (value > 0 && value <= MaxByteLen)
{
_int_value = 0;
_valueLen = _byteLen = _parentValueLen = value;
_bitLen = 0;
_bitOffset = 0;
_bit_mask = 0;
}
}
}
public int BitLen
{
get { return _bitLen; }
set
{
// Accepted only while ByteLen is at most 4. ValueLen covers the bytes the field spans but never
// less than ParentValueLen: BitLen 3 at BitOffset 6 gives (3+6-1)/8+1 = 2.
if (value > 0 && _bitOffset + value <= MaxBitLen && _byteLen <= MaxByteLenForNumValue)
{
_int_value = 0;
_bitLen = value;
_byteLen = 0;
int len = ((_bitLen + _bitOffset - 1) / 8) + 1;
if (len > _parentValueLen)
{
_valueLen = len;
}
else
{
_valueLen = _parentValueLen;
}
InitBitfieldMask();
}
}
}
public int Bank
{
get { return _bank; }
set
{
// Accepts 0 through MaxBank (4) inclusive and, like the length and offset setters, resets the
// stored value to 0.
if (value >= 0 && value <= MaxBank)
{
_bank = value;
_int_value = 0;
}
}
}
public int DeltaMS
{
get { return _deltaMS; }
set { _deltaMS = value; }
}
public int ValueLen
{
get { return _valueLen; }
}
public int ParentValueLen
{
get { return _parentValueLen; }
set
{
// Ignored in byte mode, and a new item starts in byte mode with ByteLen 1.
if (_byteLen == 0)
{
_parentValueLen = value;
int len = ((_bitLen + _bitOffset - 1) / 8) + 1;
if (len > _parentValueLen)
{
_valueLen = len;
}
else
{
_valueLen = _parentValueLen;
}
}
}
}
public int BitFieldMask
{
get { return (int)_bit_mask; }
}
public int Value
{
get { return (int)_int_value; }
set
{
// In bitfield mode the value is cut to the field width: BitLen 3 turns 13 into 5.
int tmp = value;
if (_bitLen > 0)
{
tmp &= (int)_bit_mask;
}
_int_value = tmp;
}
}

public byte[] InternalValueArray
{
get { return _value_array; }
}

public void SetValue(byte[] valueBytes)
{
// Null or too-short arrays are ignored; above four bytes only the first four form Value. Example:
// bytes C0 01, BitOffset 6, BitLen 3 give 0x1C0 >> 6 = 7.
if (valueBytes != null && valueBytes.Length >= _valueLen)
{
int tmp;
if (_valueLen == 1)
{
tmp = (int)valueBytes[0];
}
else if (_valueLen == 2)
{
tmp = (int)(valueBytes[1] << 8 | valueBytes[0]);
}
else if (_valueLen == 3)
{
tmp = (int)(valueBytes[2] << 16 | valueBytes[1] << 8 | valueBytes[0]);
}
else
{
tmp = (int)(valueBytes[3] << 24 | valueBytes[2] << 16 | valueBytes[1] << 8 | valueBytes[0]);
}
if (_bitLen > 0)
{
tmp >>= _bitOffset;
tmp &= (int)_bit_mask;
}
_int_value = tmp;
_value_array = valueBytes;
}
}

public void ValueArray(out byte[] valueArray)
{
// Byte mode only; bytes past the fourth stay zero, and bitfield mode yields null.
if (_byteLen > 0)
{
valueArray = new byte[_valueLen];
valueArray[0] = (byte)(_int_value);
if (_valueLen > 1)
{
valueArray[1] = (byte)(_int_value >> 8);
}
if (_valueLen > 2)
{
valueArray[2] = (byte)(_int_value >> 16);
}
if (_valueLen > 3)
{
valueArray[3] = (byte)(_int_value >> 24);
}
}
else
{
valueArray = null;
}
}

public void BitFieldArrays(out byte[] valueArray, out byte[] maskArray)
{
// Value and mask are shifted to BitOffset: value 5, BitLen 3, offset 6 give value bytes 40 01 and
// mask bytes C0 01.
if (_bitLen > 0)
{
int val = (int)(_int_value & _bit_mask);
val <<= _bitOffset;
int msk = (int)_bit_mask;
msk <<= _bitOffset;
valueArray = new byte[_valueLen];
maskArray = new byte[_valueLen];
valueArray[0] = (byte)(val);
maskArray[0] = (byte)(msk);
if (_valueLen > 1)
{
valueArray[1] = (byte)(val >> 8);
maskArray[1] = (byte)(msk >> 8);
}
if (_valueLen > 2)
{
valueArray[2] = (byte)(val >> 16);
maskArray[2] = (byte)(msk >> 16);
}
if (_valueLen > 3)
{
valueArray[3] = (byte)(val >> 24);
maskArray[3] = (byte)(msk >> 24);
}
}
else
{
valueArray = null;
maskArray = null;
}
}

public override string ToString()
{
return Id;
}

public int CompareTo(object obj)
{
RemoteControlItem otherRci = obj as RemoteControlItem;
if (otherRci == null)
{
throw new ArgumentException("Argument is not RemoteControlItem", "obj");
}

return SeqPos.CompareTo(otherRci.SeqPos);
}

/// <summary>
/// Sets the lowest BitLen bits, so BitLen 3 gives 0b111.
/// </summary>
private void InitBitfieldMask()
{
_bit_mask = 0;
for (int i = 0; i < _bitLen; i++)
{
	_bit_mask |= (uint)(1 << i);
}
}
}
}
