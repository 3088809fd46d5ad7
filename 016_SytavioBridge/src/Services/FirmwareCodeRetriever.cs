/*
 * Extracts an 8-character firmware code from an S-record file, taking it from a source chosen by
 * product line. Dish care takes it from the file name, and food preservation from the header
 * inspector's InternalName entry. Fabric care uses the trimmed header text and falls back to the
 * file name. Any other line throws.
 */
using System;
using System.IO;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Bridge.Interfaces;

namespace Sytavio.Bridge.Services
{
	public class FirmwareCodeRetriever : IFirmwareCodeRetriever
	{
		private ISRecordHeaderInspector HeaderInspector { get; set; }

		public FirmwareCodeRetriever(ISRecordHeaderInspector headerInspector)
		{
			HeaderInspector = headerInspector;
		}

		public string Execute(ProductLine line, ISRecord srec)
		{
			string firmwareCode = null;

			switch (line)
			{
				case ProductLine.FabricCare:
					firmwareCode = ExtractFirmwareCodeForFabricCare(srec);
					break;

				case ProductLine.FoodPreservation:
					firmwareCode = ExtractFirmwareCodeForFoodPreservation(srec);
					break;
				case ProductLine.DishCare:
					firmwareCode = ExtractFirmwareCodeForDishCare(srec);
					break;
				default:
					throw new MITException("Product line {0} is not supported as for retrival of firmware code", line);
			}

			return firmwareCode;
		}

		// For DishCare, it retrieves the first 8 Chars of the Filename
		private string ExtractFirmwareCodeForDishCare(ISRecord srec)
		{
			string firmwareCode = null;
			var filename = srec.OriginalFileName != null ? Path.GetFileNameWithoutExtension(srec.OriginalFileName.Trim()) : string.Empty;
			// Names shorter than 8 characters, after the directory and extension are removed, give
			// null.
			if (filename != null && filename.Length >= 8)
			{
				firmwareCode = filename.Substring(0, 8);
			}
			return firmwareCode;
		}

		private string ExtractFirmwareCodeForFoodPreservation(ISRecord srec)
		{
			var infoDict = this.HeaderInspector.Inspect(srec, ProductLine.FoodPreservation);
			// Using as gives null when the entry is not a string.
			return infoDict["InternalName"] as string;
		}

		private static string ExtractFirmwareCodeForFabricCare(ISRecord srec)
		{
			string firmwareCode = null;
			string firstModuleText = srec.FirstModule != null ? srec.FirstModule.Trim() : null;
			string fileNameText = srec.OriginalFileName != null ? srec.OriginalFileName.Trim() : null;

			// A header of 8 or more characters always wins over the file name. For example, the
			// header " AB12 " trims to 4 characters, so a file named "ABCDEFGH_1.s19" supplies
			// "ABCDEFGH".
			if (String.IsNullOrEmpty(firstModuleText) || firstModuleText.Length < 8)
			{
				if (!String.IsNullOrEmpty(fileNameText))
				{
					string fileName = Path.GetFileNameWithoutExtension(fileNameText);
					if (fileName != null && fileName.Length >= 8)
					{
						firmwareCode = fileName.Substring(0, 8);
					}
				}
			}
			else
			{
				firmwareCode = firstModuleText.Substring(0, 8);
			}
			return firmwareCode;
		}
	}
}
