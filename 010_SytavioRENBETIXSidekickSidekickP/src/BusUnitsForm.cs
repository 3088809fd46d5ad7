using System;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The units found on the MACS bus (Program.BusUnits), one row each: address, type, board
    /// name, then the time of the last message and the message count, which the message monitor
    /// keeps up to date.
    /// </summary>
    public partial class BusUnitsForm : Form, IDiagnostic
    {
        public BusUnitsForm()
        {
            InitializeComponent();
            Text = Resources.ListOfBoards;
            columnAddress.Text = Resources.UnitAddress;
            columnType.Text = Resources.UnitType;
            columnBoardName.Text = Resources.frmBoardSelection_BoardName;
            columnLastMessage.Text = Resources.Timestamp;
            columnTotalMessage.Text = Resources.MACSMessage;
            LoadUnits();
        }

        private void LoadUnits()
        {
            lvBoards.Items.Clear();
            if (Program.BusUnits == null)
                return;

            lock (Program.BusUnits)
            {
                foreach (BusUnit unit in Program.BusUnits)
                {
                    ListViewItem item = new ListViewItem(unit.UnitAddress);
                    item.SubItems.Add(unit.UnitType);
                    item.SubItems.Add(unit.BoardName);
                    item.SubItems.Add(unit.LastMessage_TimeStamp ?? string.Empty);
                    item.SubItems.Add(unit.TotalMessage ?? string.Empty);
                    lvBoards.Items.Add(item);
                }
            }
        }
    }
}
