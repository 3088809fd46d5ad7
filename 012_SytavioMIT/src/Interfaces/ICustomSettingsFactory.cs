/*
 * Instantiate builds a CustomSettingsDescriptor from a platform name and an options string.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface ICustomSettingsFactory {

        CustomSettingsDescriptor Instantiate (string platform, string customOptions);
    }
}
