/*
 * Document entity holding one integer, written to and read from XML as the CPUSpeed element.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
    [Serializable]
    public class XYMSystemInformation : XYMBaseEntity
    {
        internal const string XML_NAME = "SystemInformation";
        private const string CPUSPEED = "CPUSpeed";

        #region Constructors

        #endregion

        #region Properties

        [XmlElement(CPUSPEED, typeof(int))]
        public int CPUSpeed
        {
            get;
            set;
        }

        #endregion
    }
}
