/*
 * Default settings for the MKE02@FPP platform. They start from MKE02Settings and override the
 * product line, description, example board, firmware memory map, default board id, baud rate,
 * reconnection, boot activation and hardware-id location.
 */
using System.Linq;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;

namespace Sytavio.MIT.Algorithms.FoodPreparation.MKE02
{
  [DefaultSettings]
  [Platform("MKE02@FPP")]
  public class MKE02_FPPSettings : MKE02Settings
  {
    public MKE02_FPPSettings()
      : base()
    {

      General_Information.ProductLines = new ProductLine[] { ProductLine.FoodPreparation };
      General_Information.Comments = "Specific implementation for Food PreparationThis platform has been inherited from MKE02 platform name ";
      General_Information.BoardExamples = new string[] { "OVC5000" };
      Firmware_MemoryMaps = new MemoryArea[] { new MemoryArea(2048, 65535) };
		  General_DefaultBoardId = new byte[] { 0x25 };   // Equals to 37
	    General_OperatingBaudRate = 57600;
      // Turns off reconnection after programming for this platform, whatever the MKE02 base sets.
      General_ReconnectAfterProgramming = false;
      BootActivation_ForceBootCode = 0xF4; // 244
      BootActivation_SuppressBusEcho = true;
      Mcu_HardwareIdAddress = 0xA5B8;
      Mcu_HardwareIdSize = 3;
    }
  }
}
