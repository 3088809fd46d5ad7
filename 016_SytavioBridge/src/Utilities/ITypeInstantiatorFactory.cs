namespace Sytavio.Bridge.Utilities
{
    using Sytavio.MIT.Components.DynamicLoading;

    /// <summary>
    /// Defines an instantiator factory.
    /// </summary>
    public interface ITypeInstantiatorFactory
	{
        /// <summary>
        /// Gets or sets whether to enable the system programming.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable system programming]; otherwise, <c>false</c>.
        /// </value>
        bool SystemProgrammingEnabled { get; set; }

        /// <summary>
        /// Gets a type instantiator.
        /// </summary>
        ITypeInstantiator GetInstance();
	}
}
