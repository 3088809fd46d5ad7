/*
 * Registers a page-mode programming algorithm for the MINOTIAGen2_DAAS platform and marks it as
 * that platform's default. It reuses the STM32F1xx fabric-care page programming unchanged, and its
 * constructor only forwards the settings and logger to the base class.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;

namespace Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_DAAS
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("MINOTIAGen2_DAAS")]    
    [DefaultProgrammingAlgorithm]
    class PageProgramming : Sytavio.MIT.Algorithms.FabricCare.STM32F1xx.PageProgramming
    {
        #region Constructor
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
        {
        }
        #endregion
    }
}
