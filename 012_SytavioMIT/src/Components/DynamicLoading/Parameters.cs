/*
 * Collects constructor-style arguments in insertion order. Pack returns the same instance so calls
 * can be chained; for example, new Parameters(a).Pack(b).Unpack() gives { a, b }.
 */
using System.Collections;

namespace Sytavio.MIT.Components.DynamicLoading
{
    public class Parameters : IParameters
    {
        private ArrayList param_list;

        public Parameters()
        {
            param_list = new ArrayList();
        }

        public Parameters(object first_param)
        {
            param_list = new ArrayList();
            param_list.Add(first_param);
        }

        public IParameters Pack(object param)
        {
            param_list.Add(param);
            return this;
        }

        /// <summary>
        /// Returns a new array each call, so changing it does not alter the stored list.
        /// </summary>
        public object[] Unpack()
        {
            return param_list.ToArray(typeof(object)) as object[];
        }
    }
}
