using System;
using System.Collections.Generic;

namespace Sytavio.MIT.Interfaces.Utilities
{
	/// <summary>
	/// Custom Settings Descriptor
	/// </summary>
	public class CustomSettingsDescriptor
	{
		#region Properties

		public string Contents { get; set; }

		public string OriginalPath { get; set; }

		public string SettingsType { get; set; }

		public Dictionary<string, string> CustomSettings { get; set; }
		#endregion		

		/// <summary>
		/// Gets the settings string content
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			// Returns the raw settings text, which is null if Contents was never set.
			return Contents;
		}
	}
}
