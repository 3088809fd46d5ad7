using System;
using System.Linq;

namespace Sytavio.SidekickSetupSupport.Installation
{
    /// <summary>
    /// Process input to determine what steps to execute.
    /// </summary>
    internal static class ArgumentsChecker
    {
        /// <summary>
        /// Check input arguements.
        /// </summary>
        /// <param name="args"></param>
        public static void CheckArguments(string[] args)
        {
            // Eight arguments are required: index 0 is the operating system and indices 1 to 7 are
            // boolean flags. Indices 8 and 9, the LocalDB flags, may follow.
            if (args.Length < 8 || args.Length > 10)
            {
                throw new ArgumentException("The function was called with an incorrect number of arguments");
            }

            if (!(args[0].Equals("Windows7") || args[0].Equals("Windows2008ServerR2")))
            {
                Console.WriteLine(args[0]);
                throw new ArgumentException("The function was called with an incorrect Operating System");
            }
        }

        //[0] parameters.OperatingSystem
        //[1] parameters.Simulate
        //[2] parameters.RunOnlyRequirements
        //[3] parameters.RunForTesting
        //[4] parameters.Sql2005Supported
        //[5] parameters.SqlServerUtilitiesOnly
        //[6] parameters.SqlServerInfo
        //[7] parameters.File Path
        /// <summary>
        /// Check if an option was passed.
        /// </summary>
        /// <param name="option"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string Option(int option, string[] args)
        {
            // A missing index gives null, which BoolOption treats as false.
            return args.Length > option ? args[option] : null;
        }

        /// <summary>
        /// Find the test code in input argument.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool TestToExecute(string[] args)
        {
            return BoolOption(3, args.ToArray());
        }

        /// <summary>
        /// Find the simulate code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool RunSimulation(string[] args)
        {
            return BoolOption(1, args.ToArray());
        }

        /// <summary>
        /// Find the requirements request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlyRequirements(string[] args)
        {
            return BoolOption(2, args.ToArray());
        }

        /// <summary>
        /// Find the requirements with SQLServerSupport request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlyRequirementsWithSql2005Support(string[] args)
        {
            return BoolOption(4, args.ToArray());
        }

        /// <summary>
        /// Find the sql utilities request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlySqlServerUtilities(string[] args)
        {
            return BoolOption(5, args.ToArray());
        }

        /// <summary>
        /// Find the sql utilities request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlySqlServerUtilitiesNoInteraction(string[] args)
        {
            return BoolOption(6, args.ToArray());
        }

        /// <summary>
        /// Find the sql detect request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlySqlServerDetect(string[] args)
        {
            return BoolOption(7, args.ToArray());
        }

        /// <summary>
        /// Find the sql localdb request code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool OnlySqlServerLocalDB(string[] args)
        {
            return BoolOption(8, args.ToArray());
        }

        /// <summary>
        /// Find the sql localdb edition code in input arguments.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool SetLocalDBEdition(string[] args)
        {
            return BoolOption(9, args.ToArray());
        }

        /// <summary>
        /// Find if option found input arguments an is true.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static bool BoolOption(int options, string[] args)
        {
            string arg = Option(options, args);
            bool result;
            // Only strings that bool.TryParse accepts count, such as "True" or "false" in any
            // case. Any other text is false.
            return arg != null && bool.TryParse(arg, out result) && result;
        }
    }
}
