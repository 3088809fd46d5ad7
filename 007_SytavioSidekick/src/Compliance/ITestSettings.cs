/*
 * Extends the shared settings with values for a compliance run: contents to program, log file,
 * platform, duration limits, silence timing, MACS addressing and attempt settings. Incorporate
 * folds another settings object into this one.
 */
using System;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Sidekick.Compliance
{
	public interface ITestSettings : MIT.Interfaces.ISettings
    {
        byte SilenceCheckingOtherBoard { get; set; }

        ContentAndType[] ContentsToProgram { get; set; }

        string LogFile { get; set; }

        string Platform { get; }

        TimeSpan MaximumTestDuration { get; }

        TimeSpan MaximumTestSuiteDuration { get; }

        TimeSpan SilenceTime { get; }

        TimeSpan SilenceCheckPeriod { get; }

        byte MacsUnitCode { get; }
        byte MacsDistCode { get; }
        UInt16 MacsSendAttempts { get; set; }
        byte MacsAlarmMaximumIndex { get; }
        UInt32 MacsOperationAttempts { get; set; }
        int MacsSleepTimeBetweenAttempts { get; }

        void Incorporate(Sytavio.MIT.Interfaces.ISettings settings);
    }
}
