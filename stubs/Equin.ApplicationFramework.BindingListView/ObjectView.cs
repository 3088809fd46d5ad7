// Stand-in for Equin BindingListView's ObjectView<T> (the library is not served by any registry),
// written from 010's callers: the wrapper a view hands to data binding for each source item. Bound
// controls see the item's own properties, and the item's property changes are passed on.
using System;
using System.ComponentModel;

namespace Equin.ApplicationFramework
{
    /// <summary>
    /// Unlike Equin's ObjectView, this one implements neither IEditableObject nor IDataErrorInfo,
    /// so a bound grid's BeginEdit and CancelEdit and the item's own error texts are not passed
    /// through it.
    /// </summary>
    public class ObjectView<T> : ICustomTypeDescriptor, INotifyPropertyChanged
    {
        private readonly T obj;

        public ObjectView(T obj)
        {
            this.obj = obj;
            INotifyPropertyChanged notifier = obj as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
                {
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, e);
                    }
                };
            }
        }

        /// <summary>The source item this view wraps.</summary>
        public T Object
        {
            get { return obj; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public override string ToString()
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>The item's properties, made to read and write through any ObjectView they are given.</summary>
        internal static PropertyDescriptorCollection GetItemProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection inner = attributes == null
                ? TypeDescriptor.GetProperties(typeof(T))
                : TypeDescriptor.GetProperties(typeof(T), attributes);
            PropertyDescriptor[] wrapped = new PropertyDescriptor[inner.Count];
            for (int i = 0; i < inner.Count; i++)
            {
                wrapped[i] = new ViewPropertyDescriptor(inner[i]);
            }
            return new PropertyDescriptorCollection(wrapped);
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(typeof(T)); }
        string ICustomTypeDescriptor.GetClassName() { return typeof(T).Name; }
        string ICustomTypeDescriptor.GetComponentName() { return null; }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(typeof(T)); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return GetItemProperties(null); }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return GetItemProperties(attributes); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return obj; }

        #endregion

        /// <summary>A property of T that unwraps an ObjectView before reading or writing.</summary>
        private class ViewPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor inner;

            public ViewPropertyDescriptor(PropertyDescriptor inner) : base(inner)
            {
                this.inner = inner;
            }

            private static object Unwrap(object component)
            {
                ObjectView<T> view = component as ObjectView<T>;
                return view != null ? view.Object : component;
            }

            public override Type ComponentType { get { return typeof(ObjectView<T>); } }
            public override bool IsReadOnly { get { return inner.IsReadOnly; } }
            public override Type PropertyType { get { return inner.PropertyType; } }
            public override bool CanResetValue(object component) { return inner.CanResetValue(Unwrap(component)); }
            public override object GetValue(object component) { return inner.GetValue(Unwrap(component)); }
            public override void ResetValue(object component) { inner.ResetValue(Unwrap(component)); }
            public override void SetValue(object component, object value) { inner.SetValue(Unwrap(component), value); }
            public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(Unwrap(component)); }
        }
    }
}
