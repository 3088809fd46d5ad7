namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class BusUnitsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvBoards = new System.Windows.Forms.ListView();
            this.columnAddress = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnBoardName = new System.Windows.Forms.ColumnHeader();
            this.columnLastMessage = new System.Windows.Forms.ColumnHeader();
            this.columnTotalMessage = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvBoards
            // 
            this.lvBoards.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnAddress,
            this.columnType,
            this.columnBoardName,
            this.columnLastMessage,
            this.columnTotalMessage});
            this.lvBoards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBoards.FullRowSelect = true;
            this.lvBoards.Location = new System.Drawing.Point(0, 0);
            this.lvBoards.Name = "lvBoards";
            this.lvBoards.Size = new System.Drawing.Size(684, 261);
            this.lvBoards.TabIndex = 0;
            this.lvBoards.UseCompatibleStateImageBehavior = false;
            this.lvBoards.View = System.Windows.Forms.View.Details;
            // 
            // columnAddress
            // 
            this.columnAddress.Width = 100;
            // 
            // columnType
            // 
            this.columnType.Width = 150;
            // 
            // columnBoardName
            // 
            this.columnBoardName.Width = 150;
            // 
            // columnLastMessage
            // 
            this.columnLastMessage.Width = 160;
            // 
            // columnTotalMessage
            // 
            this.columnTotalMessage.Width = 100;
            // 
            // BusUnitsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 261);
            this.Controls.Add(this.lvBoards);
            this.Name = "BusUnitsForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.ListView lvBoards;
        private System.Windows.Forms.ColumnHeader columnAddress;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnBoardName;
        private System.Windows.Forms.ColumnHeader columnLastMessage;
        private System.Windows.Forms.ColumnHeader columnTotalMessage;
    }
}
