namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// One association made in frmNetworkUnit: the spare unit's MAC, the appliance it went to and
    /// the root password the service returned. The list is stored as JSON in the
    /// NetworkUnit_LastAssociateList setting; the combo shows the MAC.
    /// </summary>
    public class NetworkUnitInfo
    {
        public string mac { get; set; }

        public string pnc { get; set; }

        public string elc { get; set; }

        public string sn { get; set; }

        public string root { get; set; }

        public override string ToString()
        {
            return mac;
        }
    }
}
