/*
 * Describes a plugin: executable ISRecord, uint entry point and name are settable, while both
 * string representations are read-only.
 */
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IPluginDescriptor {

        ISRecord Executable {get;set;}

        uint EntryPoint {get;set;}

        string Name {get;set;}

        string ShortRepresentation {get;}

        string LongRepresentation {get;}
    }
}
