/*
 * Test settings that combine MIT platform settings, copied in by reflection, with fixed timing
 * limits and MACS values from the application's stored settings. Several MACS properties only read
 * the stored values and throw on set. Platform stays unset until Incorporate runs, since it is
 * taken from an attribute on the incoming settings type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components;
using System.Diagnostics;

namespace Sytavio.Sidekick.Compliance
{
    using DataSettings = Sytavio.Sidekick.Diagnostics.Properties.Settings;

    internal class TestSettings : Settings, ITestSettings
    {
        private string mLogFile = null;

        public TestSettings() : base()
        {
            // The attempt counts are copied once at construction and can be changed later on this
            // instance; the other MACS values are read from the stored settings on every get.
            MacsOperationAttempts = DataSettings.Default.MacsOperationAttempts;
            MacsSendAttempts = DataSettings.Default.MacsSendAttempts;
        }

        #region ITestSettings

        /// <summary>
        /// Explicit interface implementations: these fixed limits are reachable only through an
        /// ITestSettings reference.
        /// </summary>
        TimeSpan ITestSettings.MaximumTestDuration
        {
            get { return TimeSpan.FromMinutes(2); }
        }
        TimeSpan ITestSettings.MaximumTestSuiteDuration
        {
            get { return TimeSpan.FromMinutes(10); }
        }
        TimeSpan ITestSettings.SilenceTime
        {
            get { return TimeSpan.FromSeconds(20); }
        }
        TimeSpan ITestSettings.SilenceCheckPeriod
        {
            get { return TimeSpan.FromSeconds(1); }
        }
        byte ITestSettings.SilenceCheckingOtherBoard { get; set; }

        public Sytavio.MIT.Interfaces.Utilities.ContentAndType[] ContentsToProgram { get; set; }

        public new void Incorporate(ISettings settings)
        {
            // General_CustomSettings is skipped; every other public property of the incoming type
            // must exist by name on this class and accept a value, or GetProperty returns null or
            // SetValue throws.
            IEnumerable<PropertyInfo> infos = settings.GetType().GetProperties().Where((p) => p.Name != "General_CustomSettings");

            foreach (PropertyInfo pInfo in infos)
            {
                GetType().GetProperty(pInfo.Name).SetValue(this, pInfo.GetValue(settings, null), null);
            }

            RetrievePlatform(settings);
        }
        #endregion

        #region MACS

        public string Platform { get; set; }

        public byte MacsUnitCode
        {
            get { return DataSettings.Default.MacsUnitCode; }            
            set { throw new NotImplementedException(); }
        }

        public byte MacsDistCode
        {
            get { return DataSettings.Default.MacsDistCode; }
            set { throw new NotImplementedException(); }
        }

        public ushort MacsSendAttempts { get; set; }

        public byte MacsAlarmMaximumIndex
        {
            get { return DataSettings.Default.MacsAlarmMaximumIndex; }
            set { throw new NotImplementedException(); }
        }

        public int MacsSleepTimeBetweenAttempts
        {
            get { return DataSettings.Default.MacsSleepTimeBetweenAttempts; }
            set { throw new NotImplementedException(); }
        }

        public uint MacsOperationAttempts { get; set; }
        #endregion

        #region Outcome
        public string LogFile
        {
            // Null means unset, so the stored default applies; assigning null brings the default
            // back.
            get { return mLogFile == null?DataSettings.Default.LogFile: mLogFile; }
            set {  mLogFile = value; }
        }
        #endregion

        #region Private methods
        private void RetrievePlatform(ISettings settings)
        {
            // Passing true includes inherited attributes; the first Platform attribute found
            // supplies the name.
            object[] customAttributes = settings.GetType().GetCustomAttributes(true);
            Trace.Assert(customAttributes.Length > 1);

            foreach (object custom in customAttributes)
            {
                if(custom is Platform)
                {
                    Platform = (custom as Platform).Name;
                    return;
                }
            }

            // If here, an exception should be thrown because  we know that the platform has not been found
            throw new ApplicationException("Impossible to find the platform to which the passed MIT setting belong.");
        }
        #endregion
    }
}
