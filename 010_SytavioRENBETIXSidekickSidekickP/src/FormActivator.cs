using System.Linq;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Opens a window of the main form's menus as an MDI child. A window of that type that is
    /// already open is brought to the front instead of opening a second one.
    /// </summary>
    public static class FormActivator
    {
        public static void Open<T>() where T : Form, new()
        {
            T form = Application.OpenForms.OfType<T>().LastOrDefault();
            if (form == null)
            {
                form = new T();
                form.MdiParent = Application.OpenForms.OfType<MainForm>().LastOrDefault();
                // A form marked [ViewModel(true)] is run by its view model, which shows it.
                if (typeof(T).GetCustomAttributes(typeof(ViewModelAttribute), false).Cast<ViewModelAttribute>().Any(a => a.Activated))
                    new OffLineViewModel(form as frmOffLineIdentification);
                else
                    form.Show();
            }
            else
            {
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                form.Activate();
            }
        }
    }
}
