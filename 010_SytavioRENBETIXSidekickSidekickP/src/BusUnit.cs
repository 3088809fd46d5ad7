/*
 * Exposes the descriptive and status fields of one unit as a bindable view model. Each public
 * property keeps its value in a PropertyViewModel field. When a new value differs from the stored
 * one, that field asks this object, a BaseViewModel, to raise its property-changed notification
 * under the matching name constant. The constructor must create all seventeen wrappers before any
 * property is read or written, since every accessor dereferences its field. Until set, each value
 * is its type's default: null for the strings and 0 for the byte address.
 */
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class BusUnit : BaseViewModel
    {
        /// <summary>
        /// One wrapper per public property; each holds the value and its notification name, and
        /// each is assigned only in the constructor.
        /// </summary>
        private PropertyViewModel<IHostInterface.BoardId> id;
        private PropertyViewModel<string> unitType;
        private PropertyViewModel<string> unitAddress;
        private PropertyViewModel<byte> unitAddressByte;
        private PropertyViewModel<string> boardName;
        private PropertyViewModel<string> platform;
        private PropertyViewModel<string> configurationANC;
        private PropertyViewModel<string> configurationREV;
        private PropertyViewModel<string> fwANC;
        private PropertyViewModel<string> fwREV;
        private PropertyViewModel<string> fwName;
        private PropertyViewModel<string> confANC;
        private PropertyViewModel<string> confREV;
        private PropertyViewModel<string> confName;
        private PropertyViewModel<string> hwId;
        private PropertyViewModel<string> lastMessage_TimeStamp;
        private PropertyViewModel<string> totalMessage;

        /// <summary>
        /// These strings are the names passed to the owner's change notification, so a binding or
        /// listener must use this exact text, including its case.
        /// </summary>
        public const string IDPropertyName = "ID";
        public const string UnitTypePropertyName = "UnitType";
        public const string UnitAddressPropertyName = "UnitAddress";
        public const string UnitAddressBytePropertyName = "UnitAddressByte";
        public const string BoardNamePropertyName = "BoardName";
        public const string PlatformPropertyName = "Platform";
        public const string ConfigurationANCPropertyName = "ConfigurationANC";
        public const string ConfigurationREVPropertyName = "ConfigurationREV";
        public const string FwANCPropertyName = "FwANC";
        public const string FwREVPropertyName = "FwREV";
        public const string FwFileNamePropertyName = "FwName";
        public const string cfgANCPropertyName = "cfgANC";
        public const string cfgREVPropertyName = "cfgREV";
        public const string cfgFileNamePropertyName = "cfgName";
        public const string hwIdPropertyName = "HwId";
        public const string LastMessage_TimeStampPropertyName = "LastMessage_TimeStamp";
        public const string TotalMessagePropertyName = "TotalMessage";
	            

        /// <summary>
        /// Like every property below, the setter forwards to the wrapper, which raises a
        /// notification only when the value actually changes; assigning the same value again raises
        /// nothing.
        /// </summary>
        public IHostInterface.BoardId ID
        {
            get { return this.id.Value; }
            set { this.id.Value = value; }
        }

        public string UnitType
        {
            get { return this.unitType.Value; }
            set { this.unitType.Value = value; }
        }

        public string UnitAddress
        {
            get { return this.unitAddress.Value; }
            set { this.unitAddress.Value = value; }
        }

        /// <summary>
        /// Kept in its own wrapper, independent of UnitAddress, so setting one does not update the
        /// other.
        /// </summary>
        public byte UnitAddressByte
        {
            get { return this.unitAddressByte.Value; }
            set { this.unitAddressByte.Value = value; }
        }

        public string BoardName
        {
            get { return this.boardName.Value; }
            set { this.boardName.Value = value; }
        }

        public string Platform
        {
            get { return this.platform.Value; }
            set { this.platform.Value = value; }
        }

        public string ConfiguredANC
        {
            get { return this.configurationANC.Value; }
            set { this.configurationANC.Value = value; }
        }

        public string ConfiguredREV
        {
            get { return this.configurationREV.Value; }
            set { this.configurationREV.Value = value; }
        }

        public string FwANC
        {
            get { return this.fwANC.Value; }
            set { this.fwANC.Value = value; }
        }

        public string FwREV
        {
            get { return this.fwREV.Value; }
            set { this.fwREV.Value = value; }
        }

        public string FwName
        {
            get { return this.fwName.Value; }
            set { this.fwName.Value = value; }
        }

        public string cfgANC
        {
            get { return this.confANC.Value; }
            set { this.confANC.Value = value; }
        }

        public string cfgREV
        {
            get { return this.confREV.Value; }
            set { this.confREV.Value = value; }
        }

        public string CfgName
        {
            get { return this.confName.Value; }
            set { this.confName.Value = value; }
        }

        public string HwId
        {
            get { return this.hwId.Value; }
            set { this.hwId.Value = value; }
        }

        /// <summary>
        /// Stored as text rather than a DateTime, so any formatting is done by whoever assigns it.
        /// </summary>
        public string LastMessage_TimeStamp
        {
            get { return this.lastMessage_TimeStamp.Value; }
            set { this.lastMessage_TimeStamp.Value = value; }
        }

        /// <summary>
        /// Also stored as text; nothing is counted here, and the caller sets the whole value each
        /// time.
        /// </summary>
        public string TotalMessage
        {
            get { return this.totalMessage.Value; }
            set { this.totalMessage.Value = value; }
        }

        /// <summary>
        /// Creates each wrapper with its name constant and this instance as owner, which is how a
        /// value change reaches this object's notification.
        /// </summary>
        public BusUnit()
        {
            // The BoardId wrapper compares values with object.Equals like the others, so assigning
            // an equal ID does not count as a change.
            this.id = new PropertyViewModel<IHostInterface.BoardId>(BusUnit.IDPropertyName, this);
            this.unitType = new PropertyViewModel<string>(BusUnit.UnitTypePropertyName, this);
            this.unitAddress = new PropertyViewModel<string>(BusUnit.UnitAddressPropertyName, this);
            this.unitAddressByte = new PropertyViewModel<Byte>(BusUnit.UnitAddressBytePropertyName, this);
            this.boardName = new PropertyViewModel<string>(BusUnit.BoardNamePropertyName, this);
            this.platform = new PropertyViewModel<string>(BusUnit.PlatformPropertyName, this);
            this.configurationANC = new PropertyViewModel<string>(BusUnit.ConfigurationANCPropertyName, this);
            this.configurationREV = new PropertyViewModel<string>(BusUnit.ConfigurationREVPropertyName, this);
            this.fwANC = new PropertyViewModel<string>(BusUnit.FwANCPropertyName, this);
            this.fwREV = new PropertyViewModel<string>(BusUnit.FwREVPropertyName, this);
            this.fwName = new PropertyViewModel<string>(BusUnit.FwFileNamePropertyName, this);
            this.confANC = new PropertyViewModel<string>(BusUnit.cfgANCPropertyName, this);
            this.confREV = new PropertyViewModel<string>(BusUnit.cfgREVPropertyName, this);
            this.confName = new PropertyViewModel<string>(BusUnit.cfgFileNamePropertyName, this);
            this.hwId = new PropertyViewModel<string>(BusUnit.hwIdPropertyName, this);
            this.lastMessage_TimeStamp = new PropertyViewModel<string>(BusUnit.LastMessage_TimeStampPropertyName, this);
            this.totalMessage = new PropertyViewModel<string>(BusUnit.TotalMessagePropertyName, this);
        }
    }
}
