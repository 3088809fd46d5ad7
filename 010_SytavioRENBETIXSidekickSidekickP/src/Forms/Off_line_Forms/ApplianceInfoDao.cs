/*
 * Loads an appliance's info once from a mapper built from a PNC and an ELC, and caches it.
 * GetApplianceInfo returns that cached object. GetBoardDetails asks the same mapper for detail
 * rows, picking the query by the appliance's platform.
 */
using System;
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.Common.Tools;
using Sytavio.RENBETIX.Sidekick.Common;
using System.Data.SqlClient;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    public class ApplianceInfoDao
    {
        private ApplianceInfoMapper m_applianceInfoMapper;
        private ApplianceInfo m_applianceInfo;

        public ApplianceInfoDao(string PNC, string ELC)
        {
            m_applianceInfoMapper = new ApplianceInfoMapper(PNC, ELC);
            m_applianceInfo = m_applianceInfoMapper.GetApplianceInfo();
        }

        public ApplianceInfo GetApplianceInfo()
        {
            return m_applianceInfo;
        }

        public IEnumerable<ApplianceDetails> GetBoardDetails()
        {
            // Platforms whose name starts with "HOT" use the food-prep detail query; all others
            // use the general one.
            if (m_applianceInfo.Platform.StartsWith("HOT"))
            {
                return m_applianceInfoMapper.GetFoodPrepDetails(m_applianceInfo);
            }

            return m_applianceInfoMapper.GetDetails(m_applianceInfo);
        }
    }
}
