/*
 * Pairs a platform name with an array of types, held in two public fields.
 */
using System;

namespace Sytavio.MIT.Components.DynamicLoading
{
    public class PlatformTypes
    {
        public string Platform;

        public Type[] Types;
    }
}
