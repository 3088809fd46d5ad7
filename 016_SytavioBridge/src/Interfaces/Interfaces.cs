using System.Collections.Generic;
using Sytavio.Bridge.Protocols;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Interfaces
{
    /// <summary>
    /// Provides and manages the bridge services
    /// </summary>
    public interface IBridgeFactory
    {
        /// <summary>
        /// T must be a reference type.
        /// </summary>
        T GetService<T>() where T : class;
        void Reset();

        /// <summary>
        /// Returns the types of the services the factory can provide.
        /// </summary>
        IEnumerable<System.Type> GetServices();

        /// <summary>
        /// Lets clients provide a service to the factory
        /// </summary>
        void InjectService<T>(T service);
    }

    ///<summary>
    ///Every algorithm needs a logger to do its own logging
    ///</summary>
    public interface IBridgeLogger
    {        
        /// <summary>
        /// The logger is tied to a protocol before Log is called.
        /// </summary>
        void Setup(AbstractProtocol protocol);

        /// <summary>
        /// primary log method
        /// </summary>
        void Log(int percentage, string format, params object[] pars);

        void Log(string format, params object[] pars);
    }

    /// <summary>
    /// The IAbstractAlgorithm impl's need access to the datafactory so they can provide them with progress reports, cancelling and various identifying services (ports)
    /// </summary>
    public interface IDataSetFactory
    {
        /// <summary>
        /// load from files
        /// </summary>
        BridgeDataSet Instantiate(string iniFilePath, string firmwarePath, string platform);
        
        /// <summary>
        /// load from files, including the configuration files
        /// </summary>
        BridgeDataSet Instantiate(string iniFilePath, string firmwarePath, string mcfPath, string ccfPath, string platform);
        
        /// <summary>
        /// load from contents already in memory
        /// </summary>
        BridgeDataSet Instantiate(string iniFileContents, ISRecord firmware, ISRecord mcf, ISRecord ccf, string firmwareCode, string platform = null);
    }

    /// <summary>
    /// This one is used for a Cooking/FoodPrepartion speciffic step on getting board data
    /// </summary>
    public interface IFirmwareCodeRetriever
    {
        /// <summary>
        /// retrieves the firmware code from the record
        /// </summary>
        string Execute(ProductLine line, ISRecord srec);
    }

    /// <summary>
    /// This one is used for all product lines and knows how to calculate a platform from stuff contained in a record
    /// </summary>
    public interface IDataSetPlatformRetriever
    {
        /// <summary>
        /// retrieves the platform from the recognition report
        /// </summary>
        string Execute(ProductLine line, RecognitionReport report);
    }
}
