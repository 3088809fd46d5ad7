/*
 * Turns MACS messages into readable text in one of three styles. Print joins the type name, a
 * source and destination preamble, the message contents and, for messages that carry several
 * interpretations, each of them printed again in tabular form. In the linear and hierarchical
 * styles the contents come from reflection over properties marked with MessageField, taken in
 * their Index order. Byte fields are shown in decimal and hex, enum fields by name, and
 * BitInterpretation fields are expanded into their own marked properties. In the tabular style the
 * contents are the translator's number rendering of the raw body, and the type name is padded to
 * the width given to Setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class MessagePrettyPrinter : IMessagePrettyPrinter
    {
        [Dependency]
        public IByteTranslator Translator { get; set; }
        [Dependency]
        public IMacsAddressInterpreter AddressInterpreter { get; set; }
        private int MaxMessageNameLength { get; set; }
        private string TypeNameFormatStringCache { get; set; }
        /// <summary>
        /// The format string is built on first use and cached. A width of 20 gives "{0,-20}", which
        /// left-aligns the name and pads it to 20 characters, while 0 or less gives "{0}". Setup
        /// has to be called before the first tabular print, because later calls do not rebuild the
        /// cache.
        /// </summary>
        private string TypeNameFormatString
        {
            get
            {
                if (TypeNameFormatStringCache == null)
                {
                    if (MaxMessageNameLength > 0)
                    {
                        TypeNameFormatStringCache = "{0," + "-" + (MaxMessageNameLength) + "}";
                    }
                    else
                    {
                        TypeNameFormatStringCache = "{0}";
                    }
                }
                return TypeNameFormatStringCache;
            }
        }

        public void Setup(int maxMessageNameLength)
        {
            MaxMessageNameLength = maxMessageNameLength;
        }

        public string Print(MacsMessage message, PrintStyle style = PrintStyle.Linear)
        {
            var builder = new StringBuilder();
            builder.Append(GetMessageTypeRepresentation(message, style));
            builder.Append(GetPreamble(message, style));
            if (style == PrintStyle.Tabular)
                builder.Append(message.Length);
            // Hierarchical output puts each field on its own line. The other styles wrap the
            // contents in square brackets on the same line.
            builder.Append(style == PrintStyle.Hierarchical ? Environment.NewLine : " [");
            builder.Append(GetContents(message, style));
            builder.Append(style == PrintStyle.Hierarchical ? "" : "]");
            builder.Append(GetMultipleInterpretationsIfAvailable(message, style));
            return builder.ToString();
        }

        public string GetPreamble(MacsMessage message, PrintStyle style)
        {
            // A style other than the three handled ones yields the literal text EMPTY, since that
            // string has no placeholders.
            var format = "EMPTY";
            switch (style)
            {
                case PrintStyle.Hierarchical:
                case PrintStyle.Linear:
                    format = " ({1} -> {2})";
                    break;
                case PrintStyle.Tabular:
                    // In tabular output both board labels are left-aligned and padded to at least
                    // four characters, so that rows line up.
                    format = " | {1,-4} -> {2,-4} | ";
                    break;
                default:
                    break;
            }
            return string.Format(format, message.GetType().Name, GetId(message.Source), GetId(message.Destination), message.Length);
        }

        public string GetContents(MacsMessage message, PrintStyle style)
        {
            // Tabular contents skip reflection and show only the translator's rendering of the
            // body bytes.
            if (style == PrintStyle.Tabular)
            {
                return Translator.GetNumberInterpretation(message.Body);
            }
            var elements = new List<string>();
            var properties = GetProperties(message);
            string indent = style == PrintStyle.Hierarchical ? "  " : "";
            string separator = style == PrintStyle.Hierarchical ? Environment.NewLine : ", ";
            foreach (var prop in properties)
            {
                if (prop.PropertyType == typeof(byte))
                {
                    // A byte value of 26 prints as "26 (0x1A)". The X2 format gives two upper-case
                    // hex digits.
                    elements.Add(Get(prop, message, indent + "{0} = {1} (0x{1:X2})"));
                }
                else if (prop.PropertyType.IsEnum)
                {
                    elements.Add(Get(prop, message, indent + "{0} = {1}"));
                }
                else if (prop.PropertyType.BaseType == typeof(BitInterpretation))
                {
                    elements.Add(GetBitInterpretation(prop, message, style, indent));
                }
            }
            return string.Join(separator, elements.ToArray());
        }

        private string GetMessageTypeRepresentation(MacsMessage message, PrintStyle style)
        {
            if (style == PrintStyle.Tabular)
            {
                return string.Format(TypeNameFormatString, message.GetType().Name);
            }
            else
            {
                return message.GetType().Name;
            }
        }

        private string GetMultipleInterpretationsIfAvailable(MacsMessage message, PrintStyle style)
        {
            var interpretations = string.Empty;
            if (message is MessageWithMultipleInterpretation)
            {
                var messages = (message as MessageWithMultipleInterpretation).Messages;
                var builder = new List<string>();
                builder.Add(Environment.NewLine + "  Interpretations:");
                foreach (var msg in messages)
                {
                    // Each interpretation is printed recursively in tabular style on its own line,
                    // indented by five spaces under an "Interpretations:" heading.
                    builder.Add("     " + Print(msg, PrintStyle.Tabular));
                }
                interpretations = string.Join(Environment.NewLine, builder.ToArray());
            }
            return interpretations;
        }


        private string GetBitInterpretation(System.Reflection.PropertyInfo prop, MacsMessage message, PrintStyle style, string upperLevelIndent)
        {
            var elements = new List<string>();
            var obj = prop.GetValue(message, null);
            var properties = GetProperties(obj);

            // Hierarchical output indents nested fields two spaces deeper than their parent, while
            // linear output keeps the parent's indent, which is empty there.
            var indent = style == PrintStyle.Hierarchical ? upperLevelIndent + "  " : upperLevelIndent ?? "";
            string separator = style == PrintStyle.Hierarchical ? Environment.NewLine : ", ";
            // The first element is the property's name, followed by its nested fields.
            elements.Add(upperLevelIndent + prop.Name);

            foreach (var element in properties)
            {
                // If the property value is null, GetProperties throws when it calls obj.GetType().
                elements.Add(Get(element, obj, indent + "{0} = {1}"));
            }
            return string.Join(separator, elements.ToArray());
        }

        private string Get(PropertyInfo prop, object obj, string format)
        {
            return string.Format(format, prop.Name, prop.GetValue(obj, null));
        }

        private PropertyInfo[] GetProperties(object obj)
        {
            // Properties without a MessageField attribute are dropped. Attributes are read from
            // each property only, without inherited ones.
            var properties = from info in obj.GetType().GetProperties()
                             where info.GetCustomAttributes(typeof(MessageField), false).Length > 0
                             orderby (info.GetCustomAttributes(typeof(MessageField), false)[0] as MessageField).Index
                             select info;
            return properties.ToArray();
        }

        private string GetId(byte address)
        {
            // Both lookups use the FoodPreparation line, so an address is shown under
            // its FoodPreparation board name.
            var boardId = Boards.RetrieveId(AddressInterpreter.Decode(address), ProductLine.FoodPreparation);
            if (!boardId.HasValue)
            {
                boardId = Boards.RetrieveId(AddressInterpreter.Decode(address), ProductLine.FoodPreparation);
            }
            // The raw address byte is shown in hex whether or not a board matches it.
            var hexa = string.Format("0x{0:X2}", address);
            // For example "HC1[0x1A]", or "UNK[0x1A]" when the address belongs to no
            // board.
            if (boardId.HasValue)
                return string.Format("{0}[{1}]", boardId.Value.ToString(), hexa);
            else
                return string.Format("UNK[{0}]", hexa);
        }
    }
}
