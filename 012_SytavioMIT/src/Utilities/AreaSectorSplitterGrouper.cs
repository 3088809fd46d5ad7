/*
 * Groups memory areas by flash sector. Each area is cut by the injected splitter into per-sector
 * pieces, the pieces are collected by sector index, and one SectorAreaSet per sector is returned
 * in ascending index order. Within a set, pieces keep the order of the input areas. Example: A
 * spanning sectors 2 and 3 and B inside sector 2 give sector 2 [A's piece, B] and sector 3 [A's
 * piece].
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
  class AreaSectorSplitterGrouper : IAreaSectorSplitterGrouper
  {
    private IAreaSectorSplitter splitter;

    public AreaSectorSplitterGrouper(IAreaSectorSplitter splitter)
    {
      this.splitter = splitter;
    }

    public SectorAreaSet[] Group(MemoryArea[] areas)
    {
      // All areas must share one memory type; otherwise the method throws before any splitting.
      if (!AreasBelongToTheSameBank(areas))
        throw new AreaSectorSplitterGrouperException(
          "Impossible to group areas belonging to different memory banks.");

      // The data structure that is used for groupping areas:
      Dictionary<ushort, List<MemoryArea>> area_collections = new Dictionary<ushort, List<MemoryArea>>();

      // Splitting areas ...
      foreach (MemoryArea area in areas)
      {
        SectorAreaPair[] idx_area_pairs = splitter.SplitBySector(area);

        foreach (SectorAreaPair idx_area_pair in idx_area_pairs)
        {
          if (!area_collections.ContainsKey(idx_area_pair.sector_idx))
          {
            area_collections[idx_area_pair.sector_idx] = new List<MemoryArea>();
          }

          List<MemoryArea> list = area_collections[idx_area_pair.sector_idx];
          list.Add(idx_area_pair.area);
        }
      }

      List<SectorAreaSet> sector_area_sets = new List<SectorAreaSet>();

      // Sorting sectors by ascending sector index.
      ushort[] keys = new ushort[area_collections.Keys.Count];
      area_collections.Keys.CopyTo(keys, 0);
      Array.Sort(keys);

      // Grouping areas by ascending sector indexes
      foreach (ushort key in keys)
      {
        List<MemoryArea> value = area_collections[key];

        SectorAreaSet sector_area_set = new SectorAreaSet();

        sector_area_set.sector_idx = key;
        sector_area_set.areas = value.ToArray();

        sector_area_sets.Add(sector_area_set);
      }

      return sector_area_sets.ToArray();
    }

    private bool AreasBelongToTheSameBank(MemoryArea[] areas)
    {
      // An empty array counts as one bank, so Group then returns an empty array.
      if (areas.Length > 0)
      {
        MemoryType mem_type = areas[0].Type;

        foreach (MemoryArea mem_area in areas)
        {
          if (mem_type != mem_area.Type)
            return false;
        }
        return true;
      }

      return true;
    }
  }

}
