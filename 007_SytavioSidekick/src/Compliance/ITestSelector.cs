/*
 * Pop returns a nullable test taken from a list, so callers must handle getting no test back.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.Sidekick.Compliance
{
    interface ITestSelector
    {
        Nullable<ComplianceTest> Pop(List<ComplianceTest> list, ComplianceTest test);
    }
}
