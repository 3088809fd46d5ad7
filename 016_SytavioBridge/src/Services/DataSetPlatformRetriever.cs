/*
 * Derives a platform name from a recognition report according to the product line. Food
 * preparation yields one of two fixed names, depending on whether base model parameters come with
 * the firmware. Dish care parses the name out of the S0 header of the machine configuration file.
 * Fabric care and food preservation return an empty string, and any other line throws.
 */
using Sytavio.Bridge.Interfaces;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;
using System;

namespace Sytavio.Bridge.Services
{
	internal class DataSetPlatformRetriever : IDataSetPlatformRetriever
	{
		/// <summary>
		/// Fixed slice used when the header ends in "MCF": 8 characters starting at position 12.
		/// </summary>
		private const int PLATFORM_START_POS = 12;
		private const int PLATFORM_NAME_LEN = 8;

		public string Execute(ProductLine line, RecognitionReport report)
		{
			string platform = string.Empty;
			switch (line)
			{
				case ProductLine.FoodPreparation:
					platform = ExtractPlatformForFoodPreparation(line, report);
					break;

				case ProductLine.DishCare:
					// For dish care, the PNC parameters file is read as the machine configuration
					// file.
					platform = ExtractPlatformFromPncParameter(report.PncParameters);
					break;

				case ProductLine.FabricCare:
				case ProductLine.FoodPreservation:
					break;

                default:
                    throw new ArgumentOutOfRangeException("line");
            }

			return platform;
		}

		private static string ExtractPlatformForFoodPreparation(ProductLine line, RecognitionReport report)
		{
			string platform;
			if (report.Firmware != null)
			{
				// Firmware is required; the presence of base model parameters selects "HOTSWCFG"
				// over "HOTSW".
				platform = report.BaseModelParameters != null ? "HOTSWCFG" : "HOTSW";
			}
			else
			{
				throw new MITException("For productline {0}, at least the firmware must be passed", line);
			}

			return platform;
		}

		private string ExtractPlatformFromPncParameter(ISRecord MCFFile)
		{
			string platform = "";

			Int32 index = 0;
			Int32 idxMCF = -1;

			if (!MCFFile.FirstModule.EndsWith("MCF"))
			{
				// Finds the last "MCF" marker. A match at position 0 is not counted, so a header
				// whose only marker is at its start fails the check below.
				do
				{
					index = MCFFile.FirstModule.IndexOf("MCF", index);
					if (index > 0)
					{
						idxMCF = index;
						index += 3;
					}
					else if (index == 0)
						index += 3;
				}
				while (index >= 0);

				if (idxMCF < 0)
					throw new MITException("MCF marker not found in the S0 record of the Machine Configuration File:" + Environment.NewLine + MCFFile.FirstModule);

				string tmpS0 = MCFFile.FirstModule.Substring(idxMCF + 3);
				// Splitting into at most 8 parts puts any extra separators into an eighth element,
				// so exactly six separators must follow the marker.
				string[] strLens = tmpS0.Split(new[] { '|' }, 8);
				if (strLens == null || strLens.Length != 7)
					throw new MITException("Invalid number of length fields in the S0 record of the Machine Configuration File:"
						+ Environment.NewLine + MCFFile.FirstModule);

				Int32[] lens = new Int32[strLens.Length];
				Int32 sumLens = 0;
				for (Int32 i = 0; i < strLens.Length; ++i)
				{
					try
					{
						lens[i] = Convert.ToInt32(strLens[i]);
					}
					catch (Exception)
					{
						throw new MITException("Error converting length field in the S0 record of the Machine Configuration File:"
							+ Environment.NewLine + MCFFile.FirstModule);
					}

					if (lens[i] <= 0)
						throw new MITException("Zero or negative value of length field in the S0 record of the Machine Configuration File:"
							+ Environment.NewLine + MCFFile.FirstModule);

					sumLens += lens[i];
				}

				// The seventh field, the address range length, must be at least 10.
				if (lens[6] < 10)
					throw new MITException("Address range field must be at least 10 characters long in the S0 record of the Machine Configuration File:"
						+ Environment.NewLine + MCFFile.FirstModule);

				// All the fields must fit in the text before the marker.
				if (sumLens > idxMCF)
					throw new MITException("The total length of fields in S0 record of the Machine Configuration File goes beyond the MCF marker:"
						+ Environment.NewLine + MCFFile.FirstModule);

				// The platform is the third field. For example, lengths 4|6|8|5|3|2|10 sum to 38,
				// which needs the marker at position 38 or later, and the platform is the 8
				// characters starting at position 10.
				platform = MCFFile.FirstModule.Substring(lens[0] + lens[1], lens[2]);
			}
			else
			{
				platform = MCFFile.FirstModule.Substring(PLATFORM_START_POS, PLATFORM_NAME_LEN);
			}

			return platform;
		}
	}
}
