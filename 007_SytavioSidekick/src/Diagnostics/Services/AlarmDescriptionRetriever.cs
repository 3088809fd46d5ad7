/*
 * Builds a readable alarm description. The default is the alarm code's enum name. For a few codes,
 * a text chosen by the owning board's appliance replaces it. The code's hexadecimal byte value is
 * then added in front.
 */
using System.Collections.Generic;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;

namespace Sytavio.Sidekick.Diagnostics.Services
{
	public class AlarmDescriptionRetriever : IAlarmDescriptionRetriever
	{
		/// <summary>
		/// Per-code overrides keyed by appliance; each listed code has entries only for Hob and
		/// Oven.
		/// </summary>
		static readonly Dictionary<FACTORY_ALARM_reply.AlarmCode_Enum, Dictionary<Appliance, string>> SpecialCases =
			new Dictionary<FACTORY_ALARM_reply.AlarmCode_Enum, Dictionary<Appliance, string>>()
			{
				{
					FACTORY_ALARM_reply.AlarmCode_Enum.CONFIGURATION_ALARM, new Dictionary<Appliance,string>()
					{
						{ Appliance.Hob, "Configuration checksum alarm" },
						{ Appliance.Oven, "ALM_CONFIG_ERR" }
					}
				},
				{
					FACTORY_ALARM_reply.AlarmCode_Enum.CONFIGURATION_COMPATIBILITY_ALARM, new Dictionary<Appliance,string>()
					{
						{ Appliance.Hob, "Configuration compatibility alarm" },
						{ Appliance.Oven, "ALM_COMP_HC" }
					}
				},
				{
					FACTORY_ALARM_reply.AlarmCode_Enum.ALM_CL_FAN_NC_DOOR_LOCK_SENSOR_ALARM, new Dictionary<Appliance,string>()
					{
						{ Appliance.Hob, "Door lock sensor alarm" },
						{ Appliance.Oven, "ALM_CL_FAN_NC" }
					}
				},
			};

		public string GetDescription(FACTORY_ALARM_reply.AlarmCode_Enum code, BoardId owner)
		{
			string ret = code.ToString();
			Appliance app = Boards.Info[owner].Appl;
			if (SpecialCases.ContainsKey(code))
			{
				// For an overridden code, the owner's appliance must be Hob or Oven, because the
				// inner Dictionary indexer throws KeyNotFoundException for any other key.
				ret = SpecialCases[code][app];
				
			}
			// "X2" gives two uppercase hex digits, so a code byte of 10 becomes "0x0A -> "
			// followed by the description.
			string rawCode = ((byte)code).ToString("X2");
			if(!string.IsNullOrEmpty(rawCode))
			{
				ret = string.Format("0x{0} -> {1}", rawCode, ret);
			}
			return ret;
		}
	}
}
