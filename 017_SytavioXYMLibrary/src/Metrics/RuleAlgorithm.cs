/*
 * Public two-valued choice between the Physical and Logical rule algorithms.
 */
namespace Sytavio.XYMLibrary.Metrics
{
    public enum RuleAlgorithm
    {
        Physical,
        Logical
    }
}
