/*
 * Once a second while running, refreshes per-bus-unit message statistics and the main window's
 * elapsed-time and message-rate readouts from the protocol's logged messages. A Windows Forms
 * timer drives timer_Tick on the UI thread. Each tick matches logged messages to every entry in
 * Program.BusUnits by source address. It writes the count and latest timestamp onto the unit and
 * onto its row in the newest open BusUnitsForm, then computes elapsed time and messages per
 * second. Start switches between running and paused and keeps elapsed time across pauses, while
 * Stop halts the timer and resets accumulated time to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CommandAssembly.Plugin;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Adapters
{
    public class MessageMonitor
    {
        private Timer _timer;
        public bool _timerRunning;
        /// <summary>
        /// Moment of the latest Start from a stopped or paused state; the current run's elapsed
        /// time is measured from here.
        /// </summary>
        public DateTime _startTime = DateTime.MinValue;
        public TimeSpan _currentElapsedTime = TimeSpan.Zero;
        /// <summary>
        /// Time gathered by earlier runs before the last pause; Start copies _currentElapsedTime
        /// into it and Stop zeroes it.
        /// </summary>
        public TimeSpan _totalElapsedTime = TimeSpan.Zero;
        private int TotalMessages { get; set; }
        public delegate void ProgressReportHandler(TimeSpan timeElapsed);


        public MessageMonitor()
        {
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += timer_Tick;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (Program.protocol != null)
            {

                IEnumerable<TimestampedMessage> res = Program.protocol.GetLoggedMessages();

                int i = 0;

                if (Program.BusUnits != null)
                {
                    // Holds the list for the whole loop so indexing by i sees a stable count; this
                    // only excludes code that locks the same object.
                    lock (Program.BusUnits)
                    {
                        for(i =0; i<Program.BusUnits.Count; i++)

                        {
                            // Selects this unit's messages by matching the source byte to its
                            // address byte, oldest first, so LastOrDefault yields the newest
                            // timestamp.
                            IOrderedEnumerable<TimestampedMessage> tsMessages = res.Where(m => m.Message.Source == Program.BusUnits[i].UnitAddressByte).OrderBy(m => m.Time);


                            if (tsMessages != null && tsMessages.Count() > 0)
                            {


                                Program.BusUnits[i].TotalMessage = tsMessages.Count().ToString();
                                Program.BusUnits[i].LastMessage_TimeStamp = tsMessages.LastOrDefault().Time.ToString("G", System.Globalization.DateTimeFormatInfo.CurrentInfo);


                                BusUnitsForm buform = Application.OpenForms.OfType<BusUnitsForm>().LastOrDefault() as BusUnitsForm;
                                if (buform != null)
                                {
                                    // The row is found by the unit's address text; sub-items 3 and
                                    // 4 hold last-message time and message count, and a missing
                                    // row is skipped.
                                    ListViewItem item = buform.lvBoards.FindItemWithText(Program.BusUnits[i].UnitAddress);

                                    if (item != null && item.SubItems != null)
                                    {
                                        buform.lvBoards.BeginUpdate();
                                        item.SubItems[3].Text = tsMessages.LastOrDefault().Time.ToString("G", System.Globalization.DateTimeFormatInfo.CurrentInfo); ;
                                        item.SubItems[4].Text = tsMessages.Count().ToString();
                                        buform.lvBoards.EndUpdate();
                                    }
                                }
                            }
                        }


                    }
                }

                TimeSpan tsElapsed = DateTime.Now - _startTime;
                // Rebuilds the span from hours, minutes and seconds only, dropping whole days and
                // fractions: 1:02:03.750 becomes 1:02:03.
                tsElapsed = new TimeSpan(tsElapsed.Hours, tsElapsed.Minutes, tsElapsed.Seconds);
                // Adds time from earlier runs: a 30 s run, a pause, then 10 s more gives 40 s
                // here.
                _currentElapsedTime = tsElapsed + _totalElapsedTime;

                MainForm mainform = Application.OpenForms.OfType<MainForm>().Last() as MainForm;

                UIThreadMarshaler marshaler = new UIThreadMarshaler(mainform);
                marshaler.ExecuteWithoutHandle(new MethodInvoker(delegate
                {                    

                    mainform.DiagnElapsedTimeDisplay.Text = _currentElapsedTime.ToString() + "(" + res.Count() + ")";                    

                    //Messages Per Second
                    mainform.TotalMsgDisplay.Text = String.Format("{0:0.00}", res.Count() / _currentElapsedTime.TotalSeconds) + Resources.MsgBySec;


                }));

            }

        }

        public void Start(Action<TimeSpan> progressNotifier = null)
        {

            MainForm mainform = Application.OpenForms.OfType<MainForm>().Last() as MainForm;

            UIThreadMarshaler marshaler = new UIThreadMarshaler(mainform);
            marshaler.ExecuteWithoutHandle(new MethodInvoker(delegate
            {
                mainform.DiagnElapsedTimeDisplay.Visible = true;
                mainform.TotalMsgDisplay.Visible = true;
                mainform.DiagnElapsedTimeDisplay.Text = "00:00:00";
                mainform.TotalMsgDisplay.Text = String.Format("{0:0.00}", 0) + Resources.MsgBySec;
            }));

            // Each call flips the state: a call while running pauses the timer but keeps
            // _currentElapsedTime, so the next call resumes counting from it.
            if (!_timerRunning)
            {
                _startTime = DateTime.Now;
                _totalElapsedTime = this._currentElapsedTime;
                _timer.Start();
                _timerRunning = true;
            }
            else
            {
                _timer.Stop();
                _timerRunning = false;
            }

        }
        /// <summary>
        /// Full reset, so the next Start counts from zero instead of resuming.
        /// </summary>
        public void Stop()
        {


            _timer.Stop();
            _timerRunning = false;
            _totalElapsedTime = TimeSpan.Zero;
            _currentElapsedTime = TimeSpan.Zero;

        }
    }
}
