/*
 * Holds the timing, buffer-size and retry values used by the diagnostics services, read once from
 * the application's Settings.Default when an instance is built. Each property is copied straight
 * from the settings entry of matching name, except ProductLine, which is parsed from a string.
 * Later changes to the properties stay in the instance and are not written back.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
    using Sytavio.Sidekick.Diagnostics.Interfaces;
    using Sytavio.Sidekick.Diagnostics.Properties;
    public class DiagnosticsSettings : IDiagnosticsSettings
    {
        /// <summary>
        /// Settings are read only here, so a settings change after construction is not seen by an
        /// existing instance.
        /// </summary>
        public DiagnosticsSettings()
        {
            this.MacsBusPollingPeriod = Settings.Default.MacsBusPollingPeriod;
            this.GenericPollingPeriod = Settings.Default.GenericPollingPeriod;
            this.GenericTimeout = Settings.Default.GenericTimeout;
            this.BoardDetectionPollingPeriod = Settings.Default.BoardDetectionPollingPeriod;
            this.ConfigurationRetrievalPollingPeriod = Settings.Default.ConfigurationRetrievalPollingPeriod;
            this.ReadingPollingPeriod = Settings.Default.ReadingPollingPeriod;
            this.ReadAncTimeout = Settings.Default.ReadAncTimeout;
            // The property spelled TimeoOut takes the setting spelled TimeOut, and
            // ConfigurationRetrievalTimeoOut below does the same. A rename on either side must
            // keep this pairing.
            this.BoardDetectionTimeoOut = Settings.Default.BoardDetectionTimeOut;
            this.ConfigurationRetrievalTimeoOut = Settings.Default.ConfigurationRetrievalTimeOut;
            this.ReadingTimeOut = Settings.Default.ReadingTimeOut;
            this.AlarmRetrieveTimeOut = Settings.Default.AlarmRetrieveTimeOut;
            this.AlarmRetrieveTimeOutFirstItem = Settings.Default.AlarmRetrieveTimeOutFirstItem;
            this.AlarmHistoryResetTimeOut = Settings.Default.AlarmHistoryResetTimeOut;
            this.MacsSendAttempts = Settings.Default.MacsSendAttempts;
            // The stored string is matched to a ProductLine member name ignoring case, so
            // upper-case and lower-case spellings give the same member. A string that names no
            // member and is not numeric makes Enum.Parse throw, and construction fails.
            this.ProductLine = (ProductLine)Enum.Parse(typeof(ProductLine), Settings.Default.ProductLine,true);
            this.ReadingBufferSize = Settings.Default.ReadingBufferSize;
            this.AlarmHistoryMaximumIndex = Settings.Default.AlarmHistoryMaximumIndex;
            this.MacsGetMessageSleepTime = Settings.Default.MacsGetMessageSleepTime;
            this.WritingBufferSize = Settings.Default.WritingBufferSize;
        }
        /// <summary>
        /// MacsBusController sleeps for this period between passes of its bus polling loop, so it
        /// sets how often outgoing and incoming messages are handled.
        /// </summary>
        public TimeSpan MacsBusPollingPeriod
        {
            get;
            set;
        }

        public TimeSpan BoardDetectionTimeoOut
        {
            get;
            set;
        }

        public TimeSpan BoardDetectionPollingPeriod
        {
            get;
            set;
        }

        public uint WritingBufferSize
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to the MACS library's SendMacsMessage as the attempt count for each message sent.
        /// </summary>
        public ushort MacsSendAttempts
        {
            get;
            set;
        }

        public ushort MacsGetMessageSleepTime
        {
            get;
            set;
        }


        public ProductLine ProductLine
        {
            get;
            set;
        }

        public TimeSpan ReadingTimeOut
        {
            get;
            set;
        }

        public TimeSpan ReadingPollingPeriod
        {
            get;
            set;
        }


        public TimeSpan ConfigurationRetrievalTimeoOut
        {
            get;
            set;
        }

        public TimeSpan ConfigurationRetrievalPollingPeriod
        {
            get;
            set;
        }

        public uint ReadingBufferSize
        {
            get;
            set;
        }


        public TimeSpan AlarmRetrieveTimeOut
        {
            get;
            set;
        }

        public TimeSpan AlarmRetrieveTimeOutFirstItem
        {
            get;
            set;
        }

        public TimeSpan AlarmHistoryResetTimeOut
        {
            get;
            set;
        }


        public TimeSpan GenericPollingPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// This is a byte, so the highest index it can hold is 255.
        /// </summary>
        public byte AlarmHistoryMaximumIndex
        {
            get;
            set;
        }

        public TimeSpan ReadAncTimeout
        {
            get;
            set;
        }

        public TimeSpan GenericTimeout
        {
            get;
            set;
        }
    }
}
