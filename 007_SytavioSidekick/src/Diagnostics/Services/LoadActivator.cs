/*
 * Switches test loads on and off by queuing MACS messages, optionally repeating them on a timer.
 * Setup must be called first with the descriptor that lists the allowed loads and the per-board
 * setup and teardown messages. The first Set for a board queues that board's setup message once.
 * Teardown queues teardown messages only for initialized boards, then resets the flags and cancels
 * all repeating registrations. At most one load keeps a timer at a time, because each delivery
 * clears every registration first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;
using Sytavio.Sidekick.Diagnostics.Protocols;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    internal class LoadActivator : CTI.Sidekick.SidekickPC.IHostInterface.ILoadActivator
    {
        public LoadActivator()
        {
            // Flags start false for every BoardId value, so Set and Teardown can index them
            // without checking for the key.
            InitializationDone = new Dictionary<CTI.Sidekick.SidekickPC.IHostInterface.BoardId, bool>();
            Registrations = new Dictionary<CTI.Sidekick.SidekickPC.IHostInterface.LoadConfiguration, CTI.Sidekick.SidekickPC.IHostInterface.TimerRegistration>();
            SetupInitializationFlags();
        }

        #region ILoadActivator Interface

        [Dependency]
        public IOutgoingQueue OutgoingQueue { get; set; }
        [Dependency]
        public CTI.Sidekick.SidekickPC.IHostInterface.IActionRepeater ActionRepeater { get; set; }

        private LoadTestsDescriptor TestsDescriptor { get; set; }

        private Dictionary<CTI.Sidekick.SidekickPC.IHostInterface.BoardId, bool> InitializationDone { get; set; }
        public Dictionary<CTI.Sidekick.SidekickPC.IHostInterface.LoadConfiguration, CTI.Sidekick.SidekickPC.IHostInterface.TimerRegistration> Registrations { get; set; }

        public void Set(CTI.Sidekick.SidekickPC.IHostInterface.LoadConfiguration load, bool active)
        {
            if (null == TestsDescriptor)
            {
                throw new DiagnosticsException("Impossible to activate or deactivate loads if Setup method was not called before");
            }

            if (!TestsDescriptor.LoadConfigurations.Contains(load))
            {
                throw new DiagnosticsException("Impossible to manage loads that are not part of the list passed to the previously called Setup method");
            }

            // The setup message goes out at most once per board until Teardown resets the flag; a
            // missing or null entry sends nothing and leaves the flag false.
            if (null != TestsDescriptor.SetupMessages && TestsDescriptor.SetupMessages.ContainsKey(load.BoardId) && TestsDescriptor.SetupMessages[load.BoardId] != null && InitializationDone[load.BoardId] == false)
            {
                OutgoingQueue.Enqueue(TestsDescriptor.SetupMessages[load.BoardId]);
                InitializationDone[load.BoardId] = true;
            }

            if (active)
            {
                // Before switching on, queues switch-off for every load still repeating, so
                // activating load B while A repeats sends A off, then B on.
                foreach (KeyValuePair<LoadConfiguration, TimerRegistration> registration in Registrations)
                {
                    OutgoingQueue.Enqueue(registration.Key.MessageSwitchOff);
                }

                // The switch-off loop above runs before SetupMessageDelivery clears the
                // registrations, so it still sees which loads are repeating.
                SetupMessageDelivery(load, load.MessageSwitchOn);
            }
            else
            {
                SetupMessageDelivery(load, load.MessageSwitchOff);
            }
        }

        public void Setup(CTI.Sidekick.SidekickPC.IHostInterface.LoadTestsDescriptor tests)
        {
            TestsDescriptor = tests;
        }

        public void Teardown()
        {
            if (null == TestsDescriptor)
            {
                throw new DiagnosticsException("Impossible to tear down if Setup method was not called before");
            }

            if(null != TestsDescriptor.TeardownMessages)
            {
                foreach (KeyValuePair<CTI.Sidekick.SidekickPC.IHostInterface.BoardId, Boolean> initialization in InitializationDone)
                {
                    // Boards never initialized, or without a teardown message, get nothing.
                    if (initialization.Value && TestsDescriptor.TeardownMessages.ContainsKey(initialization.Key)
                        && TestsDescriptor.TeardownMessages[initialization.Key] != null)
                    {
                        OutgoingQueue.Enqueue(TestsDescriptor.TeardownMessages[initialization.Key]);
                    }
                }
            }

            // Resetting the flags lets a later Set resend setup messages; TestsDescriptor is kept,
            // so Set still works without another Setup call.
            SetupInitializationFlags();
            ClearRegistrations();
        }

        #endregion

        #region Private Methods

        private void SetupMessageDelivery(CTI.Sidekick.SidekickPC.IHostInterface.LoadConfiguration load, 
            Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.FACTORY_TEST_LOAD_set message)
        {
            ClearRegistrations();

            if (load.Period != null)
            {
                // The lambda captures message, so each tick queues that same object; a null Period
                // sends it once and registers nothing.
                TimerRegistration registration = ActionRepeater.DoEvery(() => OutgoingQueue.Enqueue(message), load.Period.Value);
                Registrations[load] = registration;
            }
            else
            {
                OutgoingQueue.Enqueue(message);
            }
        }

        private void ClearRegistrations()
        {
            foreach (KeyValuePair<LoadConfiguration, TimerRegistration> registration in Registrations)
            {
                ActionRepeater.Unregister(registration.Value);
            }

            Registrations.Clear();
        }

        private void SetupInitializationFlags()
        {
            // Covers every declared BoardId value and overwrites existing entries.
            foreach (BoardId board in Enum.GetValues(typeof(BoardId)))
            {
                InitializationDone[board] = false;
            }
        }

        #endregion
    }
}
