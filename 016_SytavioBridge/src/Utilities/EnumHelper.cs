/*
 * Maps enum members to and from text held in Description and FirmwareID attributes through
 * reflection. ValueOf resolves a description, narrowed by firmware ID where members carry one,
 * back to a member of any enum type. GetDescription and GetFirmware read the attributes of a
 * single member, and FilterEnumWithAttributeOf lists the members that carry a given attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Sytavio.Bridge.Utilities
{
	public class FirmwareIDAttribute : Attribute
	{
		public readonly string firmwareID;

		public FirmwareIDAttribute(string firmwareID)
		{
			this.firmwareID = firmwareID;
		}
	}

	public class EnumHelper
	{
		/// <summary>
		/// The description match ignores case; the firmware match is exact. A member whose first
		/// FirmwareID equals firmware is returned at once; otherwise the last matching member with
		/// no FirmwareID is returned, and if there is none the method throws. For example, with A
		/// (description X, id 1) and B (description X, no id), firmware "1" gives A and "2" gives
		/// B.
		/// </summary>
		public static Platform ValueOf<Platform>(string description, string firmware)
		{
			object retValNoFirmware = null;
			string[] names = Enum.GetNames(typeof(Platform));
			foreach (string name in names)
			{
				Enum myEnum = (Enum)Enum.Parse(typeof(Platform), name);
				if (GetDescription(myEnum).Equals(description,StringComparison.InvariantCultureIgnoreCase))
				{
					FirmwareIDAttribute[] fids = GetFirmware((Enum)Enum.Parse(typeof(Platform), name));
					if (fids.Length > 0 && fids[0].firmwareID == firmware)
						return (Platform)Enum.Parse(typeof(Platform), name);

					if (fids.Length == 0)
						retValNoFirmware = Enum.Parse(typeof(Platform), name);
				}
			}
			if (retValNoFirmware != null)
				return (Platform)retValNoFirmware;

			throw new BridgeException("Platform not supported: " + description);
		}

		// static method
		public static string GetDescription(Enum value)
		{
			// setting the field to retrieve
			FieldInfo fi = value.GetType().GetField(value.ToString());

			DescriptionAttribute[] attributes =
				(DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

			if (attributes.Length > 0)
			{
				return attributes[0].Description;
			}

			// A member without a Description falls back to its name, so ValueOf can also match
			// member names.
			return value.ToString();
		}

		public static FirmwareIDAttribute[] GetFirmware(Enum value)
		{
			// setting the field to retrieve
			FieldInfo fi = value.GetType().GetField(value.ToString());

			FirmwareIDAttribute[] attributes =
				(FirmwareIDAttribute[])fi.GetCustomAttributes(typeof(FirmwareIDAttribute), false);

			return attributes;
		}

		public static IEnumerable<TEnum> FilterEnumWithAttributeOf<TEnum, TAttribute>()
			where TEnum : struct
			where TAttribute : class
		{
			// An enum's public static fields are its members, so each yielded value is a member
			// carrying TAttribute; the results are produced lazily as the caller enumerates.
			var info = typeof(TEnum).GetFields(BindingFlags.GetField | BindingFlags.Public | BindingFlags.Static);
			foreach (var fi in info)
				if (fi.GetCustomAttributes(typeof(TAttribute), false).Length > 0)
					yield return (TEnum)fi.GetValue(null);
		}
	}
}
