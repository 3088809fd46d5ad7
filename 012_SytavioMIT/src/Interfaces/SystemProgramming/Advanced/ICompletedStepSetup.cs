/*
 * Adds a setup-stage Exception and SkipProgramming, whose message defaults to null like Abort's.
 */
using System;

namespace Sytavio.MIT.Interfaces.SystemProgramming.Advanced {

    public interface ICompletedStepSetup : ICompletedStep {

        Exception CurrentSetupException { get; set; }

        void SkipProgramming (string message = null);
    }
}
