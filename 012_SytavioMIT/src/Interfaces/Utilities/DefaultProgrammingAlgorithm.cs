/*
 * Marker attribute, allowed once per class, that flags a programming algorithm class as a default;
 * it holds no data.
 */
using System;
using Sytavio.MIT.Algorithms;

namespace Sytavio.MIT.Interfaces.Utilities
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DefaultProgrammingAlgorithm : Attribute
    {
        public DefaultProgrammingAlgorithm()
        {
        }
    }
}
