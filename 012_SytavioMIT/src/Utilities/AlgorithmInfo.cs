/*
 * An attribute usable only on classes that carries a ProgrammingMode; Mode can also be set later
 * through its public setter.
 */
using System;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AlgorithmInfo : Attribute
    {
        public AlgorithmInfo( ProgrammingMode mode )
        {
            Mode = mode;
        }

        public ProgrammingMode Mode
        {
            get;
            set;
        }
    }
}
