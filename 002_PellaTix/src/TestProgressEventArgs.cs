/*
 * Immutable progress record for a test step, holding its name, message and type, when it was
 * created, and how long after the given start time that was.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace PellaTix
{
    public class TestProgressEventArgs : EventArgs
    {
        private readonly string _Step;
        private readonly string _Message;
        private readonly DateTime _EventTimeStamp;
        private readonly TimeSpan _RelativeTime;
        private readonly MessageType _Type;

        public TestProgressEventArgs(string testName, string testResult, DateTime startTime, MessageType typeOfInfo)
        {
            _Step = testName;
            _Message = testResult;
            _EventTimeStamp = DateTime.Now;

            // Must follow the timestamp assignment because it reads EventTimeStamp; a start at
            // 10:00:00 and creation at 10:00:05 give 5 seconds.
            _RelativeTime = EventTimeStamp - startTime;
            _Type = typeOfInfo;
        }


        public string Step
        {
            get { return _Step; }
        }

        public string Message
        {
            get { return _Message; }
        }

        public DateTime EventTimeStamp
        {
            get { return _EventTimeStamp; }
        }

        public TimeSpan RelativeTime
        {
            get { return _RelativeTime; }
        }

        public MessageType Type
        {
            get { return _Type; }
        }
    }
}
