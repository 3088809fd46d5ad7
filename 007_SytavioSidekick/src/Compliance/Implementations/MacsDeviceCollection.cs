using System.Collections;
using System.Collections.Generic;
using Sytavio.Sidekick.Compliance.Interfaces;
using System.Collections.ObjectModel;

namespace Sytavio.Sidekick.Compliance.Implementations
{
    /// <summary>
    /// Collection of MacsDevice(s)
    /// </summary>
    public class MacsDeviceCollection : IEnumerable
    {
        private Collection<IMacsDeviceInfo> _collection;

        public MacsDeviceCollection()
        {
            _collection = new Collection<IMacsDeviceInfo>();
        }
       
        /// <summary>
        /// Unlike Add, this protected variant skips null devices.
        /// </summary>
        protected void add(IMacsDeviceInfo device)
        {
            if (null != device)
            {
                _collection.Add(device);
            }
        }

        /// <summary>
        /// add a new device in the collection
        /// </summary>
        public void Add(IMacsDeviceInfo device)
        {
            // Null is accepted here and stored.
            _collection.Add(device);
        }

        /// <summary>
        /// remove an existing device from the collection
        /// </summary>
        public void Remove(IMacsDeviceInfo device)
        {
             _collection.Remove(device);
        }

        /// <summary>
        /// Number of devices found by the system
        /// </summary>
        public int Count
        {
            get
            {
                return _collection.Count;
            }
        }

        /// <summary>
        /// If index is valid returns the device associated to the requested index, otherwise an exception is thrown.
        /// </summary>
        public IMacsDeviceInfo this [int index]
        {
            get
            {
                // Out-of-range indexes raise ApplicationException rather than
                // ArgumentOutOfRangeException.
                if ((index < 0) || (index >= _collection.Count))
                {
                    throw new System.ApplicationException("Invalid index for the MacsDeviceCollection instance.");
                }

                return _collection[index];
            }
        }

        /// <summary>
        /// Allows to iterate on this container
        /// </summary>
        /// <remarks>It is implement for implementing the IEnumerable interface</remarks>
        public IEnumerator GetEnumerator()
        {
            return _collection.GetEnumerator();
        }

        public void Clear()
        {
            if (_collection.Count > 0)
            {
                _collection.Clear();
            }
        }

        
        

    }
}
