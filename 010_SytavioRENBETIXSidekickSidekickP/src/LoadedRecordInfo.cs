using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// What frmConfiguration's lookup worker found for a service kit: brand and model for the
    /// header, and for "HOT" platforms the firmware and configuration details and default board.
    /// </summary>
    public class LoadedRecordInfo
    {
        public string platform;
        public string brand;
        public string model;
        public string anccode;
        public string fwanc;
        public string fwfilename;
        public string hwID;
        public string cfganc;
        public string cfgfilename;
        public BoardId? defaultBoardId;
    }
}
