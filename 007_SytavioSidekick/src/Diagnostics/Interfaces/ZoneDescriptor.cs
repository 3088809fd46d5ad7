/*
 * Pairs a radiant zone with its zone type as a mutable value.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
	public struct ZoneDescriptor
	{
		public RadiantZone Zone { get; set; }
		public RadiantZoneType Type { get; set; }
	}
}
