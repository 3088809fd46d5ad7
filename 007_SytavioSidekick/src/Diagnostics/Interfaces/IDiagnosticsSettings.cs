/*
 * Groups settable diagnostics configuration: TimeSpan timeouts and polling periods paired per
 * activity, reading and writing buffer sizes, MACS send attempts and sleep time, a product line
 * and an alarm-history index limit.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System;

    using CTI.Sidekick.SidekickPC.IHostInterface;

    public interface IDiagnosticsSettings
    {
        TimeSpan MacsBusPollingPeriod { get; set; }
        TimeSpan GenericPollingPeriod { get; set; }
        TimeSpan GenericTimeout { get; set; }
        TimeSpan BoardDetectionTimeoOut { get; set; }
        TimeSpan BoardDetectionPollingPeriod { get; set; }
        TimeSpan ConfigurationRetrievalTimeoOut { get; set; }
        TimeSpan ConfigurationRetrievalPollingPeriod { get; set; }
        TimeSpan ReadingTimeOut { get; set; }
        TimeSpan ReadingPollingPeriod { get; set; }
        TimeSpan AlarmRetrieveTimeOut { get; set; }
        TimeSpan AlarmRetrieveTimeOutFirstItem { get; set; }
        TimeSpan AlarmHistoryResetTimeOut { get; set; }
        TimeSpan ReadAncTimeout { get; set; }
        uint ReadingBufferSize { get; set; }
        uint WritingBufferSize { get; set; }
        ushort MacsSendAttempts { get; set; }
        /// <summary>
        /// Unlike the TimeSpan settings, this is a plain ushort, so its unit is set by the code
        /// that reads it.
        /// </summary>
        ushort MacsGetMessageSleepTime { get; set; }
        ProductLine ProductLine { get; set; }
        /// <summary>
        /// Being a byte, the index can only range from 0 to 255.
        /// </summary>
        byte AlarmHistoryMaximumIndex { get; set; }
    }
}
