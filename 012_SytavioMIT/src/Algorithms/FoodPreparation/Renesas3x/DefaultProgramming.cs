using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Renesas3x
{
	/// <summary>
	/// This algorithm does the same as "RenNewColorado to be used only for CT plus; it uses read-modify-write for programming; erasing and boot-protection are also available."
	/// </summary>
	[Platform("Renesas3x")]
	[Sytavio.MIT.Utilities.AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
	public class DefaultProgramming : Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x.DefaultProgramming
	{
		/// <summary>
		/// Reuses the Renesas2x behaviour unchanged; only the platform attribute differs.
		/// </summary>
		public DefaultProgramming(Interfaces.ISettings settings, Interfaces.ILogger logger)
			: base(settings, logger) { }
	}
}
