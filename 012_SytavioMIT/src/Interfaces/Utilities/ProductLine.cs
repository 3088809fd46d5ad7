/*
 * Lists four product lines; values follow declaration order starting at zero.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public enum ProductLine
    {
        FoodPreparation,
        FoodPreservation,
        FabricCare,
        DishCare
    }
}
