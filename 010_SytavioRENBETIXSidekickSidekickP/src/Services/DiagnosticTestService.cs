using System;
using System.Collections.Generic;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Turns the rows of the DiagnosticTest table into DiagnosticTest objects, in the view's order.
    /// </summary>
    public class DiagnosticTestService
    {
        public IEnumerable<DiagnosticTest> GetTests(DataView view)
        {
            List<DiagnosticTest> tests = new List<DiagnosticTest>();
            foreach (DataRowView row in view)
            {
                // A missing OrderNumber column or a null value both give order 0, so such tests
                // cannot be told apart from one numbered 0.
                object order = EnumerationService.Field(row, "OrderNumber");
                // Every test is built with null as its last argument.
                tests.Add(new DiagnosticTest(EnumerationService.Field(row, "ServiceDataName") as string,
                                             EnumerationService.Field(row, "TestName") as string,
                                             EnumerationService.Field(row, "Description") as string,
                                             EnumerationService.Field(row, "TestDisplayName") as string,
                                             order == null ? 0 : Convert.ToInt32(order),
                                             null));
            }
            return tests;
        }
    }
}
