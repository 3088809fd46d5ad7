/*
 * Picks the FlashRunner algorithm class for the configured FR_Algorithm value and builds it with
 * the given protocol and SDF factory.
 */
using System;

using Sytavio.Bridge.Algorithms.BoardRecovery;
using Sytavio.Bridge.Algorithms.BoardRecovery.FlashRunner;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using static Sytavio.Bridge.Algorithms.BoardRecovery.McuProgrammingAlgorithms;


namespace Sytavio.Bridge.Utilities
{
    public class FlashRunnerAlgorithmFactory
    {
        public static FlashRunnerAlgorithm getAlgorithm(AbstractProtocol _AbstractProt,McuConfigurationSettings settings, ISDFFactory sdfFactory)
        {
            switch (settings.FR_Algorithm)
            {
                case FR_Algorithm.HC08:                    
                    return new HC08_Algorithm(_AbstractProt, new HC08(settings), sdfFactory);
                case FR_Algorithm.HCS08:
                    return new HCS08_Algorithm(_AbstractProt, new HCS08(settings), sdfFactory);

                case FR_Algorithm.RNSS_B:
                    // Unlike the other two cases, the settings are not passed on here.
                    return new RNSS_BAlgorithm(_AbstractProt, new RNSS_B(), sdfFactory);

                default:
                    // Any value without a case fails with a plain Exception that names it.
                    throw new Exception(String.Format("The algorithm {0} is not recognized", settings.FR_Algorithm));
            }
        }
    }
}
