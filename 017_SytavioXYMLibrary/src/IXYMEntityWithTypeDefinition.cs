/*
 * Contract for entities that carry a settable name and a variable definition.
 */
namespace Sytavio.XYMLibrary
{
    public interface IXYMEntityWithTypeDefinition
    {
        XYMVariableDefinition VariableDefinition
        {
            get;set;
        }

        string Name
        {
            get;set;
        }
    }
}
