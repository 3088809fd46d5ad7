/*
 * Names two decoding variants that an instantiator can be switched between.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public enum Interpretation
    {
        Normal,
        Tiger
    }
}
