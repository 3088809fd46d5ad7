using System.ComponentModel;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Data_Model
{
	/// <summary>
	/// Implements a list of <see cref="MonitoredVariable"/> which provides data binding to UI widgets
	/// (mainly DataGridView).
	/// </summary>
	class BindingVariableList : BindingList<MonitoredVariable>
		{
	}
}
