/*
 * Holds what is known about one MACS device: a number and description that are fixed once
 * constructed (subclasses can still write the protected fields), plus a location ID and a
 * connected flag that callers may change. Connected starts false. FullDescription is virtual and
 * by default gives the location ID in decimal, a space, then the description, so 1234 and "Port A"
 * yield "1234 Port A".
 */
using Sytavio.Sidekick.Compliance.Interfaces;

namespace Sytavio.Sidekick.Compliance.Implementations
{
    public class MacsDeviceInfo : IMacsDeviceInfo
    {
        #region private data

        protected short _number;
        protected string _description;

        protected bool _connected;
        private uint _locationID;

        #endregion

        #region public property

        public short Number
        {
            get { return _number; }
        }

        public string Description
        {
            get { return _description; }
        }

        public uint LocationID
        {
            get { return _locationID; }
            set { _locationID = value; }
        }

        #endregion

        #region constructor/destructor

        public MacsDeviceInfo(short number, string description, uint locationID)
        {
            _locationID = locationID;
            _number = number;
            _description = description;
        }

        #endregion

        #region getter and setter

        public bool Connected
        {
            get { return _connected; }

            set { _connected = value; }
        }

        public virtual string FullDescription
        {
            get { return string.Format("{0} {1}", _locationID, _description); }
        }

        #endregion
    }
}
