namespace SelroVo
{
    partial class FormSEChannelMigration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInfo = new System.Windows.Forms.Label();
            this.listViewProps = new System.Windows.Forms.ListView();
            this.columnHeaderProp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderChannels = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderEffects = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(360, 42);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "These Pixel Editor props have channels with data in the Sequence Editor. Check the props whose Sequence Editor data is to be copied into the Pixel Editor:";
            // 
            // listViewProps
            // 
            this.listViewProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewProps.CheckBoxes = true;
            this.listViewProps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProp,
            this.columnHeaderChannels,
            this.columnHeaderEffects});
            this.listViewProps.FullRowSelect = true;
            this.listViewProps.HideSelection = false;
            this.listViewProps.Location = new System.Drawing.Point(12, 54);
            this.listViewProps.Name = "listViewProps";
            this.listViewProps.Size = new System.Drawing.Size(360, 196);
            this.listViewProps.TabIndex = 1;
            this.listViewProps.UseCompatibleStateImageBehavior = false;
            this.listViewProps.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderProp
            // 
            this.columnHeaderProp.Text = "Prop";
            this.columnHeaderProp.Width = 180;
            // 
            // columnHeaderChannels
            // 
            this.columnHeaderChannels.Text = "Channels";
            this.columnHeaderChannels.Width = 80;
            // 
            // columnHeaderEffects
            // 
            this.columnHeaderEffects.Text = "Effects";
            this.columnHeaderEffects.Width = 80;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(216, 262);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Import";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(297, 262);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormSEChannelMigration
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 297);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewProps);
            this.Controls.Add(this.labelInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSEChannelMigration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import From Sequence Editor";
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ListView listViewProps;
        private System.Windows.Forms.ColumnHeader columnHeaderProp;
        private System.Windows.Forms.ColumnHeader columnHeaderChannels;
        private System.Windows.Forms.ColumnHeader columnHeaderEffects;
        protected System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
