using System;
using System.Collections.Generic;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// A troubleshooting procedure of a service data, and the PMR value (alarm) it is meant for.
    /// </summary>
    public class TroubleshootingProcedure
    {
        public string ServiceData { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string PMRName { get; set; }
        public double PMRValue { get; set; }
    }

    /// <summary>
    /// Reads the troubleshooting procedures from the rows of the TroubleshootingProcedure table.
    /// </summary>
    public static class TroubleshootingService
    {
        /// <summary>
        /// For a board other than the default one, PMRName carries the board prefix that the
        /// monitored variables' UniqueName has ("HC1-Name").
        /// </summary>
        public static IEnumerable<TroubleshootingProcedure> GetTroubleShootingProcedures(DataView view, IHostInterface.BoardId board)
        {
            List<TroubleshootingProcedure> procedures = new List<TroubleshootingProcedure>();
            foreach (DataRowView row in view)
            {
                string pmrName = EnumerationService.Field(row, "PMRName") as string ?? string.Empty;
                object pmrValue = EnumerationService.Field(row, "PMRValue");
                procedures.Add(new TroubleshootingProcedure
                {
                    ServiceData = EnumerationService.Field(row, "ServiceDataName") as string,
                    Name = EnumerationService.Field(row, "ProcedureName") as string,
                    DisplayName = EnumerationService.Field(row, "ProcedureDisplayName") as string,
                    Description = EnumerationService.Field(row, "Description") as string,
                    PMRName = (board == default(IHostInterface.BoardId) || pmrName == string.Empty) ? pmrName : string.Format("{0}-{1}", board, pmrName),
                    PMRValue = pmrValue == null ? 0.0 : Convert.ToDouble(pmrValue)
                });
            }
            return procedures;
        }
    }
}
