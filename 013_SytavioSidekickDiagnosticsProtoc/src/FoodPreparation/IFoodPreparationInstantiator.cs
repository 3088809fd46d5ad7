/*
 * Adds a way to switch food-preparation message creation to a chosen Interpretation.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public interface IFoodPreparationInstantiator : IInstantiator
    {
        void ApplyIntepretation(Interpretation interpretation);
    }
}
