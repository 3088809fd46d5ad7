/*
 * Higher-level MACS sender in which each step (support test, channel listing, setup, teardown,
 * checking one compliance test's message) returns a MacsOperationResult. It also holds the device
 * collection and the selected device. The Execute helpers run a named library call and fold its
 * GeneralResult into a by-ref result, optionally measured against a given success value.
 */
using System;

using Sytavio.RENBETIX.Macs;
using Sytavio.Sidekick.Compliance.Implementations;
using Sytavio.Sidekick.Compliance.Interfaces;

namespace Sytavio.Sidekick.Compliance
{
    public interface IMacsMessageSender
    {
        MacsOperationResult SupportTest();
        MacsOperationResult GetChannels();

        MacsOperationResult Setup();
        MacsOperationResult TearDown();
        MacsOperationResult CheckMessage(ComplianceTest complianceTest);

        MacsDeviceCollection Devices { get; set; }
        IMacsDeviceInfo GetCurrentDevice();
        IMacsDeviceInfo Selected_Dev { get; set; }
        void Execute(ref MacsOperationResult result, string functionName, Func<GeneralResult> macsFunc);
        void Execute(ref MacsOperationResult result, string functionName, GeneralResult successResult, Func<GeneralResult> macsFunc);
    }
}
