/*
 * Describes plugin executables for display and lookup. PluginDescriptor carries a real executable,
 * an entry point and a name. NotUsableDescriptor is a base class whose data properties throw
 * MITException on any get or set. Its two subclasses mark a plugin that is unavailable and one
 * that is not needed. All kinds can be shown through ShortRepresentation, LongRepresentation and
 * ToString, but only PluginDescriptor allows its data to be read.
 */
using Sytavio.RENBETIX.SRec;

using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components.Plugins
{
    public class PluginDescriptor : IPluginDescriptor
    {
        #region IPluginDescriptor Members

        public ISRecord Executable { get; set; }

        public uint EntryPoint { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Keeps only the last two dot-separated parts of Name, e.g. "a.b.c.d" with entry point
        /// 0x1F00 gives "c.d, EntryPoint: 0x00001F00", while "x.y" is kept whole; a null Name
        /// throws when Split is called.
        /// </summary>
        public string ShortRepresentation
        {
            get 
            {
                string[] valuesChunks = Name.Split('.');
                string shortName;

                if (valuesChunks.Length > 2)
                {
                    shortName = valuesChunks[valuesChunks.Length - 2] + "." + valuesChunks[valuesChunks.Length - 1];
                }
                else
                {
                    shortName = Name;
                }

                return string.Format("{0}, EntryPoint: 0x{1:X8}", shortName, EntryPoint);
            } 
        }
        /// <summary>
        /// The entry point is written in hex without padding, followed by the runtime type name of
        /// Executable and the full name, e.g. "(0x1F00,TypeName,a.b.c)"; Executable must be set.
        /// </summary>
        public string LongRepresentation
        { 
            get 
            {
                return string.Format("(0x{0:X},{1},{2})", EntryPoint, Executable.GetType().Name, Name);
            }
        }

        #endregion

        public override string ToString()
        {
            return LongRepresentation;
        }
    }

    /// <summary>
    /// Base class for descriptors that have no executable, so any code that reads their data fails
    /// loudly instead of getting a default value.
    /// </summary>
    public abstract class NotUsableDescriptor : IPluginDescriptor
    {
        public ISRecord Executable
        {
            get 
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("Executable")); 
            }
            set
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("Executable")); 
            }
        }

        public uint EntryPoint
        {
            get 
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("EntryPoint")); 
            }
            set
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("EntryPoint")); 
            }
        }

        public string Name
        {
            get 
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("Name")); 
            }
            set
            { 
                throw new Interfaces.Utilities.MITException(ErrorMessage("Name")); 
            }
        }

        public abstract string ShortRepresentation
        { get; }

        public abstract string LongRepresentation
        { get; }

        /// <summary>
        /// e.g. reading EntryPoint on a NullPluginDescriptor gives "Not possible to access property
        /// EntryPoint on class NullPluginDescriptor".
        /// </summary>
        private string ErrorMessage(string property)
        { 
            return string.Format("Not possible to access property {0} on class {1}", property, this.GetType().Name); 
        }

        /// <summary>
        /// Returns the runtime type name, e.g. "NotNeededPluginDescriptor", rather than
        /// LongRepresentation.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// Marks a plugin that is unavailable, keeping a reason text that neither representation uses.
    /// </summary>
    public class NullPluginDescriptor : NotUsableDescriptor
    {
        public NullPluginDescriptor() : this(string.Empty) { }
        public NullPluginDescriptor(string because)
        {
            this.PluginNotAvailableBecause = because;
        }

        public string PluginNotAvailableBecause { get; set; }
        public override string ShortRepresentation 
        { 
            // The escaped backslash makes the displayed text N\A.
            get { return "N\\A"; } 
        }

        /* If we wanted to be more specific we could look at the reason why the plugin isnt available
         * and generate a better representation.
         */
        public override string LongRepresentation
        { 
            get 
            { 
                return this.GetType().Name + " (functionality not available)"; 
            }
        }
    }

    /// <summary>
    /// Marks a plugin whose function is already present elsewhere; it has no reason text.
    /// </summary>
    public class NotNeededPluginDescriptor : NotUsableDescriptor
    {
        public override string ShortRepresentation
        {
            get { return "Not needed"; }
        }

        /* If we wanted to be more specific we could look at the reason why the plugin isnt available
         * and generate a better representation.
         */
        public override string LongRepresentation
        {
            get
            {
                return this.GetType().Name + " (functionality implemented in RAM\\Boot loader or in firmware)";
            }
        }
    }
}
