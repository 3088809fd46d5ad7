/*
 * Adds a name, serialized as the name XML attribute, which runtime nodes copy as their own name.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
    [Serializable]
    public abstract class XYMBaseNamedInstance : XYMBaseEntity
    {
        #region Constructors

        protected XYMBaseNamedInstance()
        {

        }

        #endregion

        #region Fields

        private string m_name;

        #endregion

        #region Properties

        [XmlAttribute(AttributeName = "name")]
        public string Name
        {
            get { return this.m_name; }
            set { this.m_name = value; }
        }

        #endregion
    }
}
