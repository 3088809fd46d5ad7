/*
 * Declares a configurator set up with an AbstractProtocol, then configured from a message string.
 */
using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge.Interfaces.FoodPreparation
{
    public interface IConfiguratorPc3
	{
        void Setup(AbstractProtocol protocol);

        void ConfigureWithMacsMessage(string message);
	}
}
