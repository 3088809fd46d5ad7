/*
 * Non-generic comparer that orders RemoteControlItem objects by delegating to their CompareTo,
 * which compares SeqPos; any argument that is not a RemoteControlItem, null included, raises
 * ArgumentException.
 */
using System;
using System.Collections;
using Soldenix.Wg.Lpd.Daas;

namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Compares rci_p items
/// </summary>
/// <returns>int</returns>
internal class RCIComparer : IComparer
{
public int Compare(Object x, Object y)
{
RemoteControlItem _x = x as RemoteControlItem;
RemoteControlItem _y = y as RemoteControlItem;

if (_x == null)
{
	throw new ArgumentException("Argument is not RemoteControlItem", "x");
}
if (_y == null)
{
	throw new ArgumentException("Argument is not RemoteControlItem", "y");
}

return _x.CompareTo(_y);
}
}
}
