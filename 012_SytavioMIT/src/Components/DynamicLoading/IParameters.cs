/*
 * Collects call arguments one at a time; Pack returns the list for chaining.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    public interface IParameters
    {
        IParameters Pack(object param);
        object[] Unpack();
    }
}
