/*
 * Dispatches incoming MACS messages to registered tokens. ActivateToken and DeactivateToken only
 * queue tokens under locks. Notify first applies those queues, stamping each added token with the
 * current time, then drains IncomingQueue. For each message it invokes the action of every active
 * token whose expected type matches, passing a clone. The tokens dictionary changes only inside
 * Notify, before its loop.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    internal class MessageNotifier : IMessageNotifier
    {
        private readonly Dictionary<RegistrationToken, DateTime?> tokens = new Dictionary<RegistrationToken, DateTime?>();
        private readonly Queue<RegistrationToken> tokensToAdd = new Queue<RegistrationToken>();
        private readonly Queue<RegistrationToken> tokensToRemove = new Queue<RegistrationToken>();

        #region IMessageNotifier Interface

        [Dependency]
        public IIncomingQueue IncomingQueue { get; set; }
        [Dependency]
        public IObjectFactory Factory { get; set; }
        [Dependency]
        public ITimeService TimeService { get; set; }
        [Dependency]
        public IInstantiator Instantiator { get; set; }

        public RegistrationToken GetToken()
        {
            return Factory.GetInstance<RegistrationToken>();
        }

        public void ActivateToken(RegistrationToken token)
        {
            // Only Listening tokens can be activated. Queuing them means the tokens dictionary is
            // never changed while Notify iterates over it.
            if (token.State != TokenState.Listening)
            {
                throw new DiagnosticsException("Cannot activate a token that is in state {0}", token.State);
            }

            lock(tokensToAdd)
            {
                tokensToAdd.Enqueue(token);
            }
        }

        public void DeactivateToken(RegistrationToken token)
        {
            // Only tokens already moved into the active set are queued, so a token still waiting
            // in tokensToAdd is not removed by this call.
            if (tokens.ContainsKey(token))
            {
                lock(tokensToRemove)
                {
                    tokensToRemove.Enqueue(token);
                }
            }
        }

        public void Notify()
        {
            MacsMessage originalMessage = null;

            ManageTokensAdditionAndRemoval();

            while ((originalMessage = IncomingQueue.Dequeue()) != null)
            {
                foreach (RegistrationToken token in tokens.Keys)
                {
                    // Every added entry is stamped with a time, so a null value means the token
                    // reached the dictionary without activation.
                    if (!tokens[token].HasValue)
                    {
                        throw new DiagnosticsException("ERROR: found a token which has not been activated");
                    }

                    if (null != originalMessage && ToBeNotified(token, originalMessage))
                    {
                        // Each matching token receives its own Clone result rather than the
                        // dequeued message.
                        MacsMessage clonedMessage = Instantiator.Clone(originalMessage);
                        token.CurrentMessageAction.Action.DynamicInvoke(clonedMessage, token);
                    }
                }
            }

        }

        #endregion

        #region Private Methods

        private bool ToBeNotified(RegistrationToken token, MacsMessage message)
        {
            // Matches the exact type or any subclass, so a token whose type is MacsMessage
            // receives every message.
            return (message.GetType() == token.CurrentMessageAction.MessageType || (message.GetType().IsSubclassOf(token.CurrentMessageAction.MessageType)));
        }

        private void ManageTokensAdditionAndRemoval()
        {
            // add tokens
            lock(tokensToAdd)
            {
                while (tokensToAdd.Count > 0)
                {
                    RegistrationToken token = tokensToAdd.Dequeue();

                    // Activating the same token twice before Notify moves it fails this assert.
                    Trace.Assert(!tokens.ContainsKey(token));
                    tokens[token] = TimeService.Now();

                }
            }

            // remove tokens
            lock(tokensToRemove)
            {
                while (tokensToRemove.Count > 0)
                {
                    RegistrationToken token = tokensToRemove.Dequeue();
                    tokens.Remove(token);
                }
            }
        }

        #endregion
    }
}
