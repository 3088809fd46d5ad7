using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// Column header of the custom list views.
    /// </summary>
    public class ColumnHeaderEx : ColumnHeader
    {
    }
}
