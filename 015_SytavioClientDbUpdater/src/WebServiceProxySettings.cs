/*
 * Holds proxy and connection settings for update calls as plain read-write properties, with no
 * validation or derived values.
 */
namespace Sytavio.ClientDbUpdater
{
    public class WebServiceProxySettings
    {
        /// <summary>
        /// Leaves every setting at its default: connection type 0, default-credential flag false,
        /// and all strings null until set.
        /// </summary>
        public WebServiceProxySettings()
        {
        }

        /// <summary>
        /// Stored as a raw int; nothing here limits its range, so any value set is returned
        /// unchanged.
        /// </summary>
        private int m_Update_ConnectionType;

        public int Update_ConnectionType
        {
            set { this.m_Update_ConnectionType = value; }
            get { return m_Update_ConnectionType; }
        }

        private bool m_Update_ProxyDefaultCredential;

        public bool Update_ProxyDefaultCredential
        {
            set { this.m_Update_ProxyDefaultCredential = value; }
            get { return m_Update_ProxyDefaultCredential; }
        }

        private string m_Update_ProxyAddress;

        public string Update_ProxyAddress
        {
            set { this.m_Update_ProxyAddress = value; }
            get { return m_Update_ProxyAddress; }
        }

        private string m_Update_ProxyUserName;

        public string Update_ProxyUserName
        {
            set { this.m_Update_ProxyUserName = value; }
            get { return m_Update_ProxyUserName; }
        }

        private string m_Update_ProxyPassword;

        /// <summary>
        /// Held as an ordinary string with no masking; the getter returns it exactly as set.
        /// </summary>
        public string Update_ProxyPassword
        {
            set { this.m_Update_ProxyPassword = value; }
            get { return m_Update_ProxyPassword; }
        }

        private string m_Update_ProxyDomain;

        public string Update_ProxyDomain
        {
            set { this.m_Update_ProxyDomain = value; }
            get { return m_Update_ProxyDomain; }
        }
    }
}
