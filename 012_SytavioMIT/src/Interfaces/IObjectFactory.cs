/*
 * Creates loggers, platform settings, programming algorithms and arbitrary services. Setup's
 * logger defaults to null and InstantiateAlgorithm's mode to ProgrammingMode.Default, while the
 * class constraint limits generic Instantiate to reference types.
 */
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface IObjectFactory {

        void Setup (ILogger logger = null);

        ILogger InstantiateSimpleLogger ();
    
        ISettings InstantiateSettings (string platform);

        IProgrammingAlgorithm InstantiateAlgorithm (ISettings settings, ProgrammingMode mode = ProgrammingMode.Default);

        T Instantiate<T>() where T : class;

        IEnumerable<System.Type> GetServices();

        object Instantiate (System.Type serviceType);
    }
}
