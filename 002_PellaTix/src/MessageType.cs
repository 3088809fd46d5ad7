/*
 * Classifies a progress message as an execution, error or information entry.
 */
namespace PellaTix
{
    public enum MessageType
    {
        Execution,
        Error,
        Information
    }
}
