/*
 * Stores one value for a view model and asks its owner to raise a change notification, under a
 * fixed property name, whenever a different value is set.
 */
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{    
    public sealed class PropertyViewModel<T>
    {
        private T m_value;
        private readonly BaseViewModel m_propertyOwner;
        private readonly string m_propertyName;
 
        public T Value
        {
            get { return m_value; }
            set
            {
                // Compared with object.Equals, so null equals null; IsValueChanged then reports
                // only whether the latest assignment changed the value.
                if (!object.Equals(this.Value, value))
                {
                    m_value = value;
                    this.IsValueChanged = true;
 
                    this.RaisePropertyChangedEvent();
                }
                else
                {
                    this.IsValueChanged = false;
                }
            }
        }
 
        public bool IsValueChanged
        {
            get;
            private set;
        }
 
        public PropertyViewModel(string propertyName, BaseViewModel propertyOwner)
        {            
            m_propertyOwner = propertyOwner;
            m_propertyName = propertyName;
        }
 
        /// <summary>
        /// Public so a notification can be forced without changing the value.
        /// </summary>
        public void RaisePropertyChangedEvent()
        {
            m_propertyOwner.RaisePropertyChangedEvent(m_propertyName);
        }
    }
}
