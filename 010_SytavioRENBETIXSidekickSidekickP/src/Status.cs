/*
 * Holds the current activity, COM port and connection state for display binding. Each value is
 * kept in a PropertyViewModel that is created with its property name and this object. Update sets
 * all three values in one call.
 */
using Sytavio.RENBETIX.Common;
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class Status : BaseViewModel
    {

        public const string ActivityPropertyName = "Activity";
        public const string COMPortPropertyName = "COMPort";
        public const string ConnectionPropertyName = "Connection";

        /// <summary>
        /// These holders are created in the constructor, so every property accessor depends on the
        /// constructor having run.
        /// </summary>
        private PropertyViewModel<ActivityTypes> activity;
        private PropertyViewModel<string> comPort;
        private PropertyViewModel<StatusTypes> connection;

        public ActivityTypes Activity
        {
            get { return activity.Value; }
            set { activity.Value = value; }
        }

        /// <summary>
        /// ActivityString shares the activity holder with Activity. Setting either one changes
        /// both, with EnumHelper converting between enum values and their descriptions.
        /// </summary>
        public string ActivityString
        {
            get { return EnumHelper.GetDescription(activity.Value); }
            set { activity.Value = EnumHelper.GetEnumFromDescription<ActivityTypes>(value); }
        }

        public string COMPort
        {
            get { return comPort.Value; }
            set { comPort.Value = value; }
        }

        public StatusTypes Connection
        {
            get { return connection.Value; }
            set { connection.Value = value; }
        }

        public string ConnectionString
        {
            get { return EnumHelper.GetDescription(connection.Value); }
            set { connection.Value = EnumHelper.GetEnumFromDescription<StatusTypes>(value); }
        }

        /// <summary>
        /// Each holder gets one of the name constants above, which match the public enum-typed
        /// property names.
        /// </summary>
        public Status()
        {
            activity = new PropertyViewModel<ActivityTypes>(ActivityPropertyName, this);
            comPort = new PropertyViewModel<string>(COMPortPropertyName, this);
            connection = new PropertyViewModel<StatusTypes>(ConnectionPropertyName, this);
        }

        /// <summary>
        /// Assigning through the properties goes through the same holders as direct property sets.
        /// </summary>
        public void Update(ActivityTypes activity, string com,StatusTypes status)
        {
            Activity = activity;
            COMPort = com;
            Connection = status;
        }
    }
}
