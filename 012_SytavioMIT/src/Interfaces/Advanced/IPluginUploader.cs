/*
 * The same two-member plugin uploader contract, with Upload taking a descriptor and Reset.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IPluginUploader {

        void Upload (IPluginDescriptor plugin);

        void Reset ();
    }
}
