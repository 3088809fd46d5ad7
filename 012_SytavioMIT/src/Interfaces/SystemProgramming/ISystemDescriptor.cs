/*
 * Holds the settable bus access mode and boards, with Boards typed as any IEnumerable of
 * BoardDescr.
 */
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.SystemProgramming.Advanced;

namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public interface ISystemDescriptor {

        BusAccess Access { get; set; }

        IEnumerable<BoardDescr> Boards { get; set; }
    }
}
