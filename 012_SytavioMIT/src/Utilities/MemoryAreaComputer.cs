/*
 * Computes the set difference of address ranges. Each minuend area has every subtrahend area cut
 * out of it in turn, and the remaining pieces are collected in minuend order. Each of the two
 * arrays must hold a single memory type, otherwise an MITException is thrown.
 */
using System;
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
	public class MemoryAreaComputer : IMemoryAreaComputer
	{
		public MemoryArea[] Subtract(MemoryArea[] minuend, MemoryArea[] subtrahend)
		{
			ThrowIfEterogeneousMemoryTypes(minuend);
			ThrowIfEterogeneousMemoryTypes(subtrahend);

			List<MemoryArea> result = new List<MemoryArea>();
			foreach (MemoryArea minu in minuend)
			{
				List<MemoryArea> intermediate_result = new List<MemoryArea>();
				intermediate_result.Add(minu);
				foreach (MemoryArea subtr in subtrahend)
				{
					intermediate_result = Subtract(intermediate_result, subtr);
				}
				result.AddRange(intermediate_result);
			}
			return result.ToArray();
		}

		private void ThrowIfEterogeneousMemoryTypes(MemoryArea[] minuend)
		{
			if (minuend.Length > 0)
			{
				MemoryType first_type = minuend[0].Type;
				foreach (MemoryArea area in minuend)
				{
					if (area.Type != first_type)
					{
						throw new MITException("Subtraction is not possible when areas have etherogeneous types");
					}
				}
			}
		}
		
		/// <summary>
		/// Keeps the part of each area below subtr and the part above it, so one area can become
		/// zero, one or two areas. Subtracting 0x20–0x2F from 0x10–0x3F leaves 0x10–0x1F and
		/// 0x30–0x3F, while an area fully inside subtr disappears.
		/// </summary>
		private List<MemoryArea> Subtract(List<MemoryArea> areas, MemoryArea subtr)
		{
			List<MemoryArea> result = new List<MemoryArea>();
			foreach (var area in areas)
			{
				uint? remaining_min = null;
				uint? remaining_max = null;
				if (area.FirstAddress < subtr.FirstAddress)
				{
					remaining_min = area.FirstAddress;
					// subtr.FirstAddress is above area.FirstAddress here, so it is nonzero and
					// subtracting 1 cannot wrap.
					System.Diagnostics.Trace.Assert(subtr.FirstAddress != 0);
					// Clamping to LastAddress keeps an area lying entirely below subtr whole.
					remaining_max = area.LastAddress < subtr.FirstAddress ? area.LastAddress : subtr.FirstAddress - 1;
				}
				if (remaining_min != null)
				{
					System.Diagnostics.Trace.Assert(remaining_max != null);
					result.Add(new MemoryArea((uint)remaining_min, (uint)remaining_max));
				}
				remaining_min = null;
				remaining_max = null;
				if (area.LastAddress > subtr.LastAddress)
				{
					remaining_max = area.LastAddress;
					System.Diagnostics.Trace.Assert(subtr.LastAddress < uint.MaxValue);
					remaining_min = area.FirstAddress > subtr.LastAddress ? area.FirstAddress : subtr.LastAddress + 1;
				}
				if (remaining_max != null)
				{
					System.Diagnostics.Trace.Assert(remaining_min != null);
					result.Add(new MemoryArea((uint)remaining_min, (uint)remaining_max));
				}
			}
			return result;
		}
	}
}
