/*
 * Declares a bus controller with Setup and Teardown calls, a SupportTest, a SendMessage that
 * returns a MacsOperationResult, device and channel collections, and an OnFailure event that
 * carries an exception.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System.Collections.Concurrent;

    using Compliance;
    using Compliance.Implementations;

    using Protocols.Macs;

    public interface IMacsBusController
    {
        void Setup();

        void Teardown();

        void SupportTest();

        event OnFailureHandler OnFailure;

        MacsOperationResult SendMessage(MacsMessage message);

        MacsDeviceCollection GetChannels();

        MacsDeviceCollection Devices { get; set; }
    }
}
