/*
 * Reuses the FalconEd6 food-preparation algorithm as the default page-mode programming for the
 * MDR4 UI Cobalt platform. It adds nothing beyond forwarding settings and logger to the base
 * constructor.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Cobalt
{
  [Platform("MDR4 UI Cobalt")]
  [AlgorithmInfo(ProgrammingMode.Page)]
  [DefaultProgrammingAlgorithm]
  public class MDR4_UI_Cobalt_Programming : FoodPreparation.FalconEd6.DefaultProgramming
  {
    public MDR4_UI_Cobalt_Programming(ISettings settings, ILogger logger) : base(settings, logger)
    { 

    }
  }
}
