using System.ComponentModel;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// A status strip label that can be data bound. ToolStripItems are not controls, so they have
    /// no DataBindings of their own; this one carries a binding context and collection.
    /// </summary>
    public class BindableToolStripLabel : ToolStripStatusLabel, IBindableComponent
    {
        private BindingContext bindingContext;
        private ControlBindingsCollection dataBindings;

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get
            {
                if (bindingContext == null)
                {
                    bindingContext = new BindingContext();
                }
                return bindingContext;
            }
            set { bindingContext = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBindingsCollection DataBindings
        {
            get
            {
                if (dataBindings == null)
                {
                    dataBindings = new ControlBindingsCollection(this);
                }
                return dataBindings;
            }
        }
    }
}
