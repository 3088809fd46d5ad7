/*
 * Checks the WS-Security header of each incoming message on the client side and throws the same
 * generic exception if it falls short. The message must carry a signature and an encrypted-data
 * element that both use the client token, and it must hold a UsernameToken. The client token comes
 * from the RequestState that CustomClientOutputFilter stores in the session, so an outgoing call
 * must have run first.
 */
using System;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter.Properties;

namespace Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter
{
    public class CustomClientInputFilter : ReceiveSecurityFilter
    {

        public CustomClientInputFilter(CustomClientPolicyAssertion parentAssertion)
            : base(parentAssertion.ServiceActor, true)
        {
        }

        public override void ValidateMessageSecurity(SoapEnvelope envelope, Security security)
        {
            // With no security header at all, none of the later checks can run, so the message is
            // rejected at once.
            if (security == null)
            {
                throw new Exception(Resources.SecurityRequirementsError);
            }

            // This is the RequestState saved by the output filter when the session's first request
            // was sent.
            RequestState requestState = envelope.Context.SessionState.Get<RequestState>();

            // validate message signature
            //
            bool messageSignedUsingClientToken = false;
            MessageSignature messageSignature;
            foreach (ISecurityElement elt in security.Elements)
            {
                if (elt is MessageSignature)
                {
                    messageSignature = (MessageSignature)elt;
                    // One signature made with the stored client token is enough; signatures made
                    // with other tokens are ignored rather than rejected.
                    if (messageSignature.SigningToken.Equals(requestState.ClientToken))
                    {
                        messageSignedUsingClientToken = true;
                    }
                }
            }
            if (!messageSignedUsingClientToken)
            {
                throw new Exception(Resources.SecurityRequirementsError);
            }

            // validate body encryption
            //
            bool messageEncryptedUsingClientToken = false;
            EncryptedData encryptedData;
            foreach (ISecurityElement elt in security.Elements)
            {
                if (elt is EncryptedData)
                {
                    encryptedData = (EncryptedData)elt;
                    // The same rule holds for encryption: at least one EncryptedData element must
                    // use the stored client token.
                    if (encryptedData.SecurityToken.Equals(requestState.ClientToken))
                    {
                        messageEncryptedUsingClientToken = true;
                    }
                }
            }
            if (!messageEncryptedUsingClientToken)
            {
                throw new Exception(Resources.SecurityRequirementsError);
            }

            // claim must exist
            //
            UsernameToken username = null;
            // If several UsernameTokens are present, the last one wins; only its presence is
            // required, not its contents.
            foreach (SecurityToken tkn in security.Tokens)
            {
                if (tkn is UsernameToken)
                {
                    username = (UsernameToken)tkn;
                }
            }
            if (null == username)
            {
                throw new Exception(Resources.SecurityRequirementsError);
            }
        }
    }
}
