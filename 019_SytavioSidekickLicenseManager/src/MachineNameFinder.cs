/*
 * Produces one MachineName identifier from the local computer's NetBIOS name, with no WMI lookup,
 * replacing any identifier from an earlier Find call.
 */
using System;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class MachineNameFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = Environment.MachineName;
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("MachineName", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
