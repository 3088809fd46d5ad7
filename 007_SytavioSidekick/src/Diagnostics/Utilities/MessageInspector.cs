/*
 * Sends one MACS request through a reply processor and hands the first reply of type R to an
 * action supplied by the caller. Inspect stores the action, takes the polling period and timeout
 * from settings, and starts processing. The processor calls back into WaitAnswer, which registers
 * a notifier listener for R. When a reply arrives, that listener runs the stored action and then
 * completes the processor. Executor is a single instance field, so a second Inspect on the same
 * instance replaces the action that a pending listener will call.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using System;
using System.Collections.Generic;
using Unity;
using Sytavio.Sidekick.Diagnostics.Protocols;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    class MessageInspector<R> : IMessageInspector<R> where R : MacsMessage
    {
        #region Dependencies

        [Dependency]
        public IObjectFactory Factory { get; set; }
        
        [Dependency]
        public IDiagnosticsSettings Settings { get; set; }
        
        [Dependency]
        public IMessageNotifier Notifier { get; set; }

        #endregion

        #region Members

        private byte[] Result { get; set; }
        
        private Action<R> Executor { get; set; }

        #endregion

        #region IMessageInspector Implementation
    
        public void Inspect(MacsMessage request, Action<R> inspectionExecutor)
        {
            // This must be set before Process runs, because the listener reads Executor only when
            // a reply arrives.
            Executor = inspectionExecutor;

            var processor = Factory.GetInstance<IReplyProcessor<MacsMessage>>();
            processor.PollingPeriod = Settings.GenericPollingPeriod;
            processor.Timeout = Settings.GenericTimeout;

            processor.Setup(new List<MacsMessage> { request }, r => WaitAnswer(processor), null);
            processor.Process();
        }

        #endregion

        #region Operations

        private IEnumerable<RegistrationToken> WaitAnswer(IReplyProcessor<MacsMessage> processor)
        {
            RegistrationToken token = Notifier
                .GetToken()
                .Listen<R>((m, t) =>
                {
                    Executor(m);
                    // Completion comes after the action has run, so processing ends only once the
                    // reply has been handled.
                    processor.Complete();
                })
                .Activate();

            return new List<RegistrationToken> { token };
        }

        #endregion
    }
}
