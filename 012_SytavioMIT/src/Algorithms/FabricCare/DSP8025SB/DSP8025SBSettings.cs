/*
 * Default settings for the DSP8025SB platform. Every value is inherited from DSP8025Settings, and
 * the constructor replaces only General_Information.Comments with this platform's description.
 */
using System; 
using System.Reflection.Emit;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.DSP8025;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8025SB
{
	[DefaultSettings]
	[Platform("DSP8025SB")]
	class DSP8025SBSettings : DSP8025.DSP8025Settings
	{
    public DSP8025SBSettings() : base ()
		{
      // The base constructor runs first, so this text overwrites whatever comment DSP8025Settings
      // set. Doubled quotes inside the verbatim strings produce literal quotation marks in the
      // concatenated text.
      General_Information.Comments = 
        @"This platform is the same as DSP8025; the only difference regards the " +
        @"reconnection at the end of the programming procedure. We introduced this platform because the " +
        @"first versions of boot loaders for DSP8025 boards do not support ""select null board"" for " +
        @"restarting the appliance. The reconnection terminates with a simple DAAS restart command " +
        @"(and NOT with a reset of the entire appliance); this platform is usefull only in the case in which " + 
        @"a SINGLE BOARD is attachedto the MACS bus (DSP8025SB where SB means Single Board). If working " + 
        @"with multiple boards on the bus, then the user will have to unplug the appliance after programming " +
        @"the board. If the boot instead features the ""select null board"" support then it's better to use " +
        @"the DSP8025 platform.";
		}
	}
}
