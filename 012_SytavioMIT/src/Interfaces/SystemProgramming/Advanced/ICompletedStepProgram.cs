/*
 * Adds to ICompletedStep a settable Exception for the programming stage.
 */
using System;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.SystemProgramming.Advanced {

    public interface ICompletedStepProgram : ICompletedStep {

        Exception CurrentProgrammingException { get; set; }
    }
}
