/*
 * Marks a property as a message field and gives its position.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MessageField : Attribute
    {
        private readonly int index;
        public MessageField()
        {
        }

        public MessageField(Type type, int index)
        {
            Type = type;
            this.index = index;
        }

        public MessageField(int index)
        {
            this.index = index;
        }

        public int? Index
        {
            get
            {
                // Without a type, the stored number is returned as it is, which is how the mask
                // classes give bit numbers.
                if (Type == null)
                {
                    return index;
                }
                // The type must have a public static DataIndex. If it does not, the lookup returns
                // null and the next line throws.
                var messageDataIndexProperty = Type.GetProperty("DataIndex");
                var messageDataIndex = (int)messageDataIndexProperty.GetValue(null, null);
                // The result is an absolute byte offset into the body, worked out again on each
                // read.
                return messageDataIndex + index;
            }
        }

        private Type Type { get; set; }
    }
}
