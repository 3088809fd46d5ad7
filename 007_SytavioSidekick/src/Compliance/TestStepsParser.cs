/*
 * Turns the value of a "steps" command-line argument into an array of ComplianceTest values.
 * Extract looks up the argument and matches its upper-cased value against five preset names. A
 * match builds the preset from the Get* methods, which derive from one another: NormalAlarm
 * extends Normal, and Complete filters CompleteAlarm, which is built from every enum value. Any
 * other value goes to ParseArrayOfTests as a ';'-separated list, and a missing argument yields an
 * empty array.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Sytavio.MIT.Interfaces.Utilities;

#endregion

namespace Sytavio.Sidekick.Compliance
{
    internal class TestStepsParser : ITestStepsParser
    {
        #region Static Fields and Constants

        private static string TestStepsHeader = "Steps";

        private static string TestStepsBasic = "Basic";

        private static string TestStepsNormal = "Normal";

        private static string TestStepsNormalAlarm = "NormalAlarm";

        private static string TestStepsComplete = "Complete";

        private static string TestStepsCompleteAlarm = "CompleteAlarm";

        #endregion

        #region Constructors and Destructors

        public TestStepsParser()
        {
            this.TestStepsArgument = TestStepsHeader;
        }

        #endregion

        #region Properties

        private string TestStepsArgument { get; set; }

        #endregion

        #region Implemented Interfaces

        #region ITestStepsParser

        /// <summary>
        /// Returns an empty array when no "steps" argument is present. Both sides are upper-cased,
        /// so the preset match ignores case: "normalalarm" and "NormalAlarm" both select
        /// GetNormalAlarm.
        /// </summary>
        public ComplianceTest[] Extract(IArguments arguments)
        {
            var toBeReturned = new ComplianceTest[0];

            if (arguments.Names.Contains(this.GetHeader()))
            {
                string step = arguments[this.GetHeader()].ToUpper();

                if (step == TestStepsBasic.ToUpper())
                {
                    toBeReturned = this.GetBasic();
                }
                else if (step == TestStepsNormal.ToUpper())
                {
                    toBeReturned = this.GetNormal();
                }
                else if (step == TestStepsNormalAlarm.ToUpper())
                {
                    toBeReturned = this.GetNormalAlarm();
                }
                else if (step == TestStepsComplete.ToUpper())
                {
                    toBeReturned = this.GetComplete();
                }
                else if (step == TestStepsCompleteAlarm.ToUpper())
                {
                    toBeReturned = this.GetCompleteAlarm();
                }
                else
                {
                    // The value that reaches here is already upper-cased, so ParseArrayOfTests
                    // relies on Enum.Parse ignoring case.
                    toBeReturned = this.ParseArrayOfTests(step);
                }
            }

            return toBeReturned;
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The argument is looked up as "steps" in lower case, while the error message in
        /// ParseArrayOfTests names it in the capitalised form "Steps".
        /// </summary>
        private string GetHeader()
        {
            return TestStepsHeader.ToLower();
        }

        /// <summary>
        /// Items are parsed in order and duplicates are kept, e.g. "ANCREAD_HW_ID;ANCREAD_HW_ID"
        /// gives two entries. Enum.Parse also accepts a numeric string such as "2", even one that
        /// matches no named value. An empty item, as from a trailing ';', makes Enum.Parse throw.
        /// Any parse failure aborts the whole list with a CoreException, and none of the items
        /// parsed so far are returned.
        /// </summary>
        private ComplianceTest[] ParseArrayOfTests(string steps)
        {
            var toBeReturned = new List<ComplianceTest>();

            var array = steps.Split(';');
            ComplianceTest test;
            foreach (var msg in array)
            {
                try
                {
                    test = (ComplianceTest)Enum.Parse(typeof(ComplianceTest), msg, true);

                    toBeReturned.Add(test);
                }
                catch (Exception)
                {
                    throw new CoreException("Error parsing the command line option /{0}=. The item {1} is not correct. Please, check the spelling!\n" + "Each item must be separated by ';' - the available values are:\n{2}", TestStepsHeader, msg, this.GetAllStrings());
                }
            }

            return toBeReturned.ToArray();
        }

        /// <summary>
        /// Builds the list for the error message with one name per line, taken from the Normal
        /// preset only.
        /// </summary>
        private string GetAllStrings()
        {
            var builder = new StringBuilder();

            var tests = this.GetNormal();
            foreach (var t in tests)
            {
                builder.AppendLine(t.ToString());
            }

            return builder.ToString();
        }

        private ComplianceTest[] GetBasic()
        {
            // default(ComplianceTest) is the enum's zero value, placed between the two RamLoader
            // entries.
            var toBeReturned = new[]
                                   {
                                       ComplianceTest.RamLoader_SilenceAfterBoardSelection,
                                       default(ComplianceTest),
                                       ComplianceTest.RamLoader_NullBoardSelection,
                                   };
            return toBeReturned;
        }

        private ComplianceTest[] GetNormal()
        {
            var toBeReturned = new[]
                                   {
                                       default(ComplianceTest),
                                       ComplianceTest.RamLoader_BoardSelection,
                                       ComplianceTest.RamLoader_NullBoardSelection,
                                       ComplianceTest.AncRead_Firmware_ANC,
                                       ComplianceTest.AncRead_Configuration_ANC,
                                       ComplianceTest.AncRead_HW_ID
                                   };
            return toBeReturned;
        }

        private ComplianceTest[] GetNormalAlarm()
        {
            // Keeps the Normal order and appends FactoryAlarm last.
            var toBeReturned = this.GetNormal().Concat(new[] { ComplianceTest.FactoryAlarm }).ToArray();
            return toBeReturned;
        }

        private ComplianceTest[] GetComplete()
        {
            // The result is every enum value except RamLoader_SilenceAfterBoardSelection and
            // FactoryAlarm.
            var toBeReturned = this.GetCompleteAlarm().Where(t => t != ComplianceTest.FactoryAlarm).ToArray();

            return toBeReturned;
        }

        private ComplianceTest[] GetCompleteAlarm()
        {
            // Enum.GetValues returns an array of the enum type, so the 'as' cast succeeds. The
            // order follows the underlying numeric values, not the declaration order.
            var toBeReturned =
                (Enum.GetValues(typeof(ComplianceTest)) as ComplianceTest[]).Where(
                    t => t != ComplianceTest.RamLoader_SilenceAfterBoardSelection).ToArray();

            return toBeReturned;
        }

        #endregion
    }
}
