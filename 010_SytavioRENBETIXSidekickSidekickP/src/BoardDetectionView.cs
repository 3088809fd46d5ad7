using System;
using System.Windows.Forms;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Dialog listing the view model's BoardToConsider; OK (or a double click) picks the selected
    /// board, Cancel picks none.
    /// </summary>
    public partial class BoardDetectionView : Form, IBoardDetectionView
    {
        private readonly BoardDetectionViewModel viewModel;

        public BoardDetectionView(BoardDetectionViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The controls exist only after InitializeComponent, so the localized texts are set
            // afterwards.
            InitializeComponent();
            Text = Resources.frmBoardSelection_Title;
            lblBoards.Text = Resources.frmBoardSelection_BoardName;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;
        }

        public void Visualize()
        {
            lstBoards.Items.Clear();
            if (viewModel.BoardToConsider != null)
            {
                foreach (BoardId board in viewModel.BoardToConsider)
                    lstBoards.Items.Add(board);
            }
            // Preselecting the first board lets OK or Enter pick it without a click.
            if (lstBoards.Items.Count > 0)
                lstBoards.SelectedIndex = 0;

            // ShowDialog blocks until the dialog closes. Select then runs exactly once, with null
            // on Cancel, a closed window or no selection.
            if (ShowDialog() == DialogResult.OK && lstBoards.SelectedItem != null)
                viewModel.Select((BoardId)lstBoards.SelectedItem);
            else
                viewModel.Select(null);
        }

        private void lstBoards_DoubleClick(object sender, EventArgs e)
        {
            // A double click with nothing selected leaves the dialog open. Setting DialogResult
            // closes the modal form.
            if (lstBoards.SelectedItem != null)
                DialogResult = DialogResult.OK;
        }

        private void lstBoards_Format(object sender, ListControlConvertEventArgs e)
        {
            BoardId board = (BoardId)e.ListItem;
            e.Value = string.Format("{0} - {1}", board, Boards.Info[board].Descr);
        }
    }
}
