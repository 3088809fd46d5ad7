/*
 * One parameterless method returning an IPluginDescriptor; IBurstProgram returns this type and
 * ISelectSector.Execute takes it.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IDependOnSelectSector {

        IPluginDescriptor GetSelectSectorPlugin ();
    }
}
