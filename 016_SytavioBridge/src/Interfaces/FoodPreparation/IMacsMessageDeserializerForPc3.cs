/*
 * Turns string contents into a MacsMessageDescr through a single Deserialize method.
 */
namespace Sytavio.Bridge.Interfaces.FoodPreparation
{
    public interface IMacsMessageDeserializerForPc3
	{
        MacsMessageDescr Deserialize(string contents);
	}
}
