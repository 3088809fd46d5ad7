namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Windows.Forms;

    /// <summary>
    /// Provide functionality to identify, when the AMI will be removed from PC USB port
    /// thru Operating System level notification
    /// </summary>
    public class AMIListener
    {
        /// <summary>
        /// An Instance of Management Event Watcher class
        /// </summary>
        private ManagementEventWatcher w = null;

        /// <summary>
        /// Delegate attached to Disconnected Event
        /// </summary>
        private AMIEventHandler mDisconnectedEventHandler;

        /// <summary>
        /// Event for Disconnected attaching to delegate
        /// </summary>
        public event AMIEventHandler RaiseAMIDisconnectedEvent
        {
            add
            {
                this.mDisconnectedEventHandler = (AMIEventHandler)Delegate.Combine(this.mDisconnectedEventHandler, value);
            }

            remove
            {
                this.mDisconnectedEventHandler = (AMIEventHandler)Delegate.Remove(this.mDisconnectedEventHandler, value);
            }
        }

        /// <summary>
        /// An Event attached to Delegate to identify "Event Arrive" of MMS
        /// </summary>
        private event EventArrivedEventHandler eventArrivedHandler;

        /// <summary>
        /// Start to listen the removal of AMI from USB
        /// </summary>
        public void StartListen()
        {
            // Connects to the WMI namespace that holds the Win32 hardware classes; the watcher
            // below is built on this scope.
            ManagementScope scope = new ManagementScope("root\\CIMV2");  //Find component in Computer Management using "Win + R" then type compmgmt.msc and double click on system tools then component
            scope.Options.EnablePrivileges = true;

            try
            {
               WqlEventQuery query = new WqlEventQuery();

               query.EventClassName = " __InstanceDeletionEvent"; //Notification for Deletion Event
               // WITHIN 3 makes WMI poll, so a removal can be reported up to about three seconds
               // after the device is pulled.
               query.WithinInterval = new TimeSpan(0, 0, 3);      //Poll every 3 secs
               // Every USB hub removal matches this query; AMIRemoved picks out the AMI by its
               // description.
               query.Condition = "TargetInstance ISA 'Win32_USBHub'"; //For USBHub only

               w = new ManagementEventWatcher(scope, query);
               this.eventArrivedHandler = new EventArrivedEventHandler(AMIRemoved);

               w.EventArrived += this.eventArrivedHandler;
               w.Start();  //Start the event watcher may throw exceptions
            }
            catch (Exception ex)
            {
               // On failure the message is shown and the listener stays inactive; no exception
               // reaches the caller of StartListen.
               MessageBox.Show(ex.Message);
               if (w != null)
               {
                  w.Stop();   //Stop the Event watcher
               }
            }
        }

        /// <summary>
        /// Callback event, gets called when AMI removed, to Communication class
        /// </summary>
        /// <param name="sender">Management Event watcher</param>
        /// <param name="e">Event Arrived event args</param>
        public void AMIRemoved(object sender, EventArrivedEventArgs e)
        {
           // TargetInstance holds the deleted Win32_USBHub object, whose Description is compared
           // below.
           PropertyData pd = e.NewEvent.Properties["TargetInstance"];  //Extract USB properties
           ManagementBaseObject mbo = (ManagementBaseObject)pd.Value;

           // Exact, case-sensitive match; the removal of any other USB device is ignored.
           if ((string)mbo.Properties["Description"].Value == "Appliance Mini Interface")
           {
              // Stopping first means one StartListen yields at most one disconnected notification.
              // This handler is raised on a WMI callback thread, not on the thread that called
              // StartListen.
              this.StopListen();      //Stop listening when removed
              this.OnRaiseCustomEvent(null);      //Raise here
           }
        }

        /// <summary>
        /// Raise the disconnected event to its subscribers
        /// </summary>
        protected virtual void OnRaiseCustomEvent(EventArgs e)
        {
            // With no subscribers the removal is dropped silently; the argument e is never passed
            // on.
            if (this.mDisconnectedEventHandler != null)
            {
                this.mDisconnectedEventHandler();
            }
         }
        /// <summary>
        /// Release all resource used to identify the AMI removal made
        /// </summary>
        public void StopListen()
        {
            // Does nothing when the listener is not active, so calling it again after AMIRemoved
            // has no effect.
            if (this.w != null)
            {
                this.w.Stop();   //Stop the listening
                this.w.Dispose();  //Release objects
                this.w = null;
            }
        }
    }
}
