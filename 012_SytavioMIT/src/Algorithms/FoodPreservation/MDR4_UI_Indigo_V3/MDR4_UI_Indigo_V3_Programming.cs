/*
 * Gives the MDR4 UI Indigo V3 platform its default page-mode programming algorithm by inheriting
 * FalconEd6's default programming unchanged. The constructor only forwards settings and logger.
 */
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Indigo_V3 {
	[AlgorithmInfo (ProgrammingMode.Page)]
	[Platform ("MDR4 UI Indigo V3")]
	[DefaultProgrammingAlgorithm]
	/// <summary>
	/// Re-uses the FalconEd6 default Programming algo
	/// </summary>
	public class MDR4_UI_Indigo_V3_Programming : Algorithms.FoodPreparation.FalconEd6.DefaultProgramming
	{
		public MDR4_UI_Indigo_V3_Programming(ISettings settings, ILogger logger):base(settings, logger) { }
	}
}
