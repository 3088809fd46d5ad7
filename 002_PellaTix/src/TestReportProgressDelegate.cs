/*
 * Declares delegate types for test report events and for progress messages.
 */
namespace PellaTix
{
    public delegate void TestReportEventHandler(object sender, TestProgressEventArgs args);
    public delegate void TestReportProgressDelegate(string testName, string message, MessageType mType);
  
}
