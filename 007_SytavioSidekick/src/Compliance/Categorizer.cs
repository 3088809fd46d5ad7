/*
 * Decides whether a compliance test falls in a category. MACS membership is a fixed list of four
 * tests, while DAAS membership is read from the test's enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.Sidekick.Compliance
{
    public class Categorizer : ICategorizer
    {
        public bool BelongsTo(TestCategory category, ComplianceTest test)
        {
            switch (category)
            {
                case TestCategory.DaasTest:
                    return CheckDaas(test);
                case TestCategory.MacsTest:
                    return CheckMacs(test);
            }

            // Reached for any category other than the two handled above, so a new TestCategory
            // value needs its own case here.
            throw new CoreException("The category {0} is not supported", category);
        }

        bool CheckMacs(ComplianceTest test)
        {
            var tests = new List<ComplianceTest>
            {
                 ComplianceTest.AncRead_Configuration_ANC
                ,ComplianceTest.AncRead_Firmware_ANC
                ,ComplianceTest.AncRead_HW_ID
                ,ComplianceTest.FactoryAlarm
            };



            if (tests.Contains(test))
            {
                return true;
            }

            return false;
        }

        bool CheckDaas(ComplianceTest test)
        {
            string target = test.ToString();

            // Matches by prefix on the enum member name, so every test whose name begins with
            // RamLoader counts as DAAS.
            if (target.StartsWith("RamLoader"))
            {
                return true;
            }

            return false;
        }
    }
}
