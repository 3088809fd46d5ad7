/*
 * Builds an ISystemDescriptor from a bus access mode and added boards. AddBoardGateway defaults to
 * ProgrammingMode.Default with optional contents, while AddBoard defaults to ProgrammingMode.Page
 * and gives contents no default.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public interface ISystemDescriptorPreparer {

        void Setup (BusAccess access);

        void AddBoardGateway (string platform, ContentAndType[] contents = null, ProgrammingMode mode = ProgrammingMode.Default);

        void AddBoard (string platform, byte boardId, ContentAndType[] contents, ProgrammingMode mode = ProgrammingMode.Page);

        ISystemDescriptor CreateDescriptor ();

        void Reset ();
    }
}
