/*
 * Declares parsing of an ISRecord firmware, starting at a given address, into a string-keyed
 * dictionary of objects.
 */
using System.Collections.Generic;

namespace Sytavio.Bridge.Interfaces.FoodPreservation
{
    using global::Sytavio.RENBETIX.SRec;

    public interface IDescriptorBlockParser
    {
        Dictionary<string, object> Parse(ISRecord firmware, uint descriptorBlockStartAddress);
    }
}
