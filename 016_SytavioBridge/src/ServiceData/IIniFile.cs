namespace Sytavio.Bridge.ServiceData
{
    using System;

    /// <summary>
    /// Defines a ini file accessor.
    /// </summary>
    public interface IIniFile
	{
        /// <summary>
        /// Gets the flash loader program.
        /// </summary>
        /// <value>
        /// The flash loader program.
        /// </value>
        string FlashLoaderProgram { get; }

        /// <summary>
        /// Checks if an specified Key//Value pair exists in the indicated file
        /// </summary>
        /// <param name="Section">Section name containing the Entry</param>
        /// <param name="Entry">Entry name to be read</param>
        /// <returns>
        /// True if the indicated entry has be found.
        /// False otherwise.
        /// </returns>
        bool IniEntryExists(string Section, string Entry);

        /// <summary>
        /// Gets the MIT dll serialization.
        /// </summary>
        /// <value>
        /// The MIT dll serialization.
        /// </value>
        string MitDllSerialization { get; }

        /// <summary>
        /// Reads a boolean entry from the ini file.
        /// In case the entry does not exist, takes the default value
        /// </summary>
        /// <param name="Section">section name containing the entry</param>
        /// <param name="Entry">entry name to be read</param>
        /// <param name="bDefValue">Default value</param>
        /// <returns>
        /// The boolean parameter read from the ini File.
        /// Otherwise, the default value. 
        /// </returns>
        bool ReadBOOLIniEntry(string Section, string Entry, bool bDefValue);

        /// <summary>
        /// Reads a STRING entry from the ini file.
        /// In case the entry does not exist, takes the default value
        /// </summary>
        /// <param name="Section">section name containing the entry</param>
        /// <param name="Entry">entry name to be read</param>
        /// <param name="sDefValue">Default value</param>
        /// <returns>
        /// The String parameter read from the ini File.
        /// Otherwise, the default value. 
        /// </returns>        
        string ReadSTRINGIniEntry(string Section, string Entry, string sDefValue);

        /// <summary>
        /// Reads a UINT16 entry from the ini file.
        /// In case the entry does not exist, takes the default value.
        /// NOTICE: only hexadecimal values are accepted. In case the read fails
        /// the default value will be returned.
        /// </summary>
        /// <param name="Section">
        /// Section name containing the entry
        /// </param>
        /// <param name="Entry">
        /// Entry name to be read
        /// </param>
        /// <param name="ui16DefValue">
        /// Default value
        /// </param>
        /// <param name="bHexVal">
        /// Indicates whether the value is hexadecimal (true) or not (false).
        /// </param>
        /// <returns>
        /// The UINT16 parameter read from ini file.
        /// Otherwise, the default value.
        /// </returns>
        UInt16 ReadUINT16IniEntry(string Section, string Entry, UInt16 ui16DefValue, bool bHexVal);

        /// <summary>
        /// Reads a UINT32 entry from the ini file.
        /// In case the entry does not exist, takes the default value.
        /// NOTICE: only hexadecimal values are accepted. In case the read fails
        /// the default value will be returned.
        /// </summary>
        /// <param name="Section">
        /// Section name containing the entry
        /// </param>
        /// <param name="Entry">
        /// Entry name to be read
        /// </param>
        /// <param name="ui32DefValue">
        /// Default value
        /// </param>
        /// <param name="bHexVal">
        /// Indicates whether the value is hexadecimal (true) or not (false).
        /// </param>
        /// <returns>
        /// The UINT32 parameter read from ini file.
        /// Otherwise, the default value.
        /// </returns>
        UInt32 ReadUINT32IniEntry(string Section, string Entry, UInt32 ui32DefValue, bool bHexVal);
    }
}
