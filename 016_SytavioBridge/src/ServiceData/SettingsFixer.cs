using System.Text;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.ServiceData
{
	/// <summary>
	/// This class will fix wrong values into Sdf.
	/// </summary>
	public class SettingsFixer
	{
        /// <summary>
		/// Fixes the values of the Sdf according to the ini file contents.
		/// </summary>
        public void FixWrongValuesInSdfFile(SDFManager sdfManager, string iniFileContents)
        {
            // The ini text is re-encoded as ASCII because IniFile takes bytes, so any character
            // outside ASCII is lost before parsing.
            ASCIIEncoding ascii = new ASCIIEncoding();
            IniFile iniFile = new IniFile(ascii.GetBytes(iniFileContents));

            FixSdfFilesForFabricCare(sdfManager, iniFile);
        }

		/// <summary>
		/// Sets the maximum baud rate of fabric care DAAS interfaces when the ini file does not define it.
		/// </summary>
        private void FixSdfFilesForFabricCare(SDFManager sdfManager, IniFile iniFile)
        {
            // Only the first interface of the Sdf is examined or changed. An explicit MaxBaudRate
            // in the ini file always wins over this default.
            if (Info.IsSupportedAlgorithm(ProductLine.FabricCare, sdfManager.Interfaces[0].Algorithm) &&
                sdfManager.Interfaces[0].Protocol == "DAAS" &&
                !iniFile.IniEntryExists("Interface", "MaxBaudRate"))
            {
                sdfManager.Interfaces[0].ui32MaxBaudRate = 230400;
            }
        }
	}
}
