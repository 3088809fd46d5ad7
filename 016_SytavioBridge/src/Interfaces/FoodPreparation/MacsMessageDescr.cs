/*
 * Plain holder for a message: a source byte, a destination byte and a byte body.
 */
namespace Sytavio.Bridge.Interfaces.FoodPreparation
{
    public class MacsMessageDescr
    {
        public byte Source { get; set; }
        public byte Destination { get; set; }
        public byte[] Body { get; set; }
    }
}
