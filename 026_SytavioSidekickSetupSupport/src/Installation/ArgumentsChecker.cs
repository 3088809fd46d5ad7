/*
 * Reads installer command-line arguments. CheckArguments rejects an empty list. Every other method
 * reports whether one keyword appears anywhere in the list. It lowers each argument with invariant
 * culture and compares it whole, so "Simulate" matches "simulate" but "simulate=1" does not.
 * TestToExecute alone compares case-sensitively.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.SidekickSetupSupport.Installation
{
	static class ArgumentsChecker
	{
		public static void CheckArguments(IEnumerable<string> args)
		{
			// Only emptiness is checked; the first argument is not validated as an
			// operating-system name.
			if (!args.Any())
				throw new InstallationException("Provide at least the name of the operating system (e.g., Windows Vista 64 bit");
		}

		public static bool OnlyRequirements(IEnumerable<string> args)
		{
			return args.Any(a => a.ToLowerInvariant() == "onlyrequirements");
		}
        public static bool RunSimulation(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "simulate");
        }

        public static bool OnlySqlServerUtilities(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "onlysqlserverutilities");
        }

        public static bool OnlySqlServerUtilitiesNoInteraction(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "onlysqlserverutilitiesnointeraction");
        }
        public static bool OnlySqlServerDetect(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "onlysqlserverdetect");
        }
        public static bool OnlySqlServerLocalDB(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "onlysqlserverlocaldbutilities");
        }

        public static bool OnlyRequirementsWithSql2005Support(IEnumerable<string> args)
        {
            return args.Any(a => a.ToLowerInvariant() == "onlyrequirementswithsql2005support");
        }

        public static bool TestToExecute(IEnumerable<string> args)
        {
            // Contains uses ordinary string equality, so "Test" or "TEST" is not recognised.
            return args.Contains("test");
        }
	}
}
