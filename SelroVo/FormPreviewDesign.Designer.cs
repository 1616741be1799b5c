namespace SelroVo
{
    partial class FormPreviewDesign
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
            this.labelProps = new System.Windows.Forms.Label();
            this.listBoxProps = new System.Windows.Forms.ListBox();
            this.buttonAddProp = new System.Windows.Forms.Button();
            this.buttonDeleteProp = new System.Windows.Forms.Button();
            this.labelGroups = new System.Windows.Forms.Label();
            this.listBoxGroups = new System.Windows.Forms.ListBox();
            this.buttonAddGroup = new System.Windows.Forms.Button();
            this.buttonDeleteGroup = new System.Windows.Forms.Button();
            this.buttonBackground = new System.Windows.Forms.Button();
            this.labelBackground = new System.Windows.Forms.Label();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.labelMembers = new System.Windows.Forms.Label();
            this.checkedListBoxMembers = new System.Windows.Forms.CheckedListBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProps
            // 
            this.labelProps.AutoSize = true;
            this.labelProps.Location = new System.Drawing.Point(12, 9);
            this.labelProps.Name = "labelProps";
            this.labelProps.Size = new System.Drawing.Size(37, 13);
            this.labelProps.TabIndex = 0;
            this.labelProps.Text = "Props:";
            // 
            // listBoxProps
            // 
            this.listBoxProps.FormattingEnabled = true;
            this.listBoxProps.Location = new System.Drawing.Point(12, 25);
            this.listBoxProps.Name = "listBoxProps";
            this.listBoxProps.Size = new System.Drawing.Size(200, 160);
            this.listBoxProps.TabIndex = 1;
            this.listBoxProps.SelectedIndexChanged += new System.EventHandler(this.listBoxProps_SelectedIndexChanged);
            // 
            // buttonAddProp
            // 
            this.buttonAddProp.Location = new System.Drawing.Point(12, 191);
            this.buttonAddProp.Name = "buttonAddProp";
            this.buttonAddProp.Size = new System.Drawing.Size(75, 23);
            this.buttonAddProp.TabIndex = 2;
            this.buttonAddProp.Text = "Add";
            this.buttonAddProp.UseVisualStyleBackColor = true;
            this.buttonAddProp.Click += new System.EventHandler(this.buttonAddProp_Click);
            // 
            // buttonDeleteProp
            // 
            this.buttonDeleteProp.Location = new System.Drawing.Point(93, 191);
            this.buttonDeleteProp.Name = "buttonDeleteProp";
            this.buttonDeleteProp.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteProp.TabIndex = 3;
            this.buttonDeleteProp.Text = "Delete";
            this.buttonDeleteProp.UseVisualStyleBackColor = true;
            this.buttonDeleteProp.Click += new System.EventHandler(this.buttonDeleteProp_Click);
            // 
            // labelGroups
            // 
            this.labelGroups.AutoSize = true;
            this.labelGroups.Location = new System.Drawing.Point(12, 225);
            this.labelGroups.Name = "labelGroups";
            this.labelGroups.Size = new System.Drawing.Size(44, 13);
            this.labelGroups.TabIndex = 4;
            this.labelGroups.Text = "Groups:";
            // 
            // listBoxGroups
            // 
            this.listBoxGroups.FormattingEnabled = true;
            this.listBoxGroups.Location = new System.Drawing.Point(12, 241);
            this.listBoxGroups.Name = "listBoxGroups";
            this.listBoxGroups.Size = new System.Drawing.Size(200, 108);
            this.listBoxGroups.TabIndex = 5;
            this.listBoxGroups.SelectedIndexChanged += new System.EventHandler(this.listBoxGroups_SelectedIndexChanged);
            // 
            // buttonAddGroup
            // 
            this.buttonAddGroup.Location = new System.Drawing.Point(12, 355);
            this.buttonAddGroup.Name = "buttonAddGroup";
            this.buttonAddGroup.Size = new System.Drawing.Size(75, 23);
            this.buttonAddGroup.TabIndex = 6;
            this.buttonAddGroup.Text = "Add";
            this.buttonAddGroup.UseVisualStyleBackColor = true;
            this.buttonAddGroup.Click += new System.EventHandler(this.buttonAddGroup_Click);
            // 
            // buttonDeleteGroup
            // 
            this.buttonDeleteGroup.Location = new System.Drawing.Point(93, 355);
            this.buttonDeleteGroup.Name = "buttonDeleteGroup";
            this.buttonDeleteGroup.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteGroup.TabIndex = 7;
            this.buttonDeleteGroup.Text = "Delete";
            this.buttonDeleteGroup.UseVisualStyleBackColor = true;
            this.buttonDeleteGroup.Click += new System.EventHandler(this.buttonDeleteGroup_Click);
            // 
            // buttonBackground
            // 
            this.buttonBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBackground.Location = new System.Drawing.Point(12, 614);
            this.buttonBackground.Name = "buttonBackground";
            this.buttonBackground.Size = new System.Drawing.Size(120, 23);
            this.buttonBackground.TabIndex = 10;
            this.buttonBackground.Text = "Background Image...";
            this.buttonBackground.UseVisualStyleBackColor = true;
            this.buttonBackground.Click += new System.EventHandler(this.buttonBackground_Click);
            // 
            // labelBackground
            // 
            this.labelBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBackground.AutoEllipsis = true;
            this.labelBackground.Location = new System.Drawing.Point(12, 645);
            this.labelBackground.Name = "labelBackground";
            this.labelBackground.Size = new System.Drawing.Size(530, 23);
            this.labelBackground.TabIndex = 11;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.Location = new System.Drawing.Point(224, 25);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Size = new System.Drawing.Size(404, 609);
            this.propertyGrid.TabIndex = 12;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // labelMembers
            // 
            this.labelMembers.AutoSize = true;
            this.labelMembers.Location = new System.Drawing.Point(12, 389);
            this.labelMembers.Name = "labelMembers";
            this.labelMembers.Size = new System.Drawing.Size(84, 13);
            this.labelMembers.TabIndex = 8;
            this.labelMembers.Text = "Group members:";
            // 
            // checkedListBoxMembers
            // 
            this.checkedListBoxMembers.CheckOnClick = true;
            this.checkedListBoxMembers.FormattingEnabled = true;
            this.checkedListBoxMembers.Location = new System.Drawing.Point(12, 405);
            this.checkedListBoxMembers.Name = "checkedListBoxMembers";
            this.checkedListBoxMembers.Size = new System.Drawing.Size(200, 154);
            this.checkedListBoxMembers.TabIndex = 9;
            this.checkedListBoxMembers.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxMembers_ItemCheck);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(553, 645);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // FormPreviewDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(640, 680);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.checkedListBoxMembers);
            this.Controls.Add(this.labelMembers);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.labelBackground);
            this.Controls.Add(this.buttonBackground);
            this.Controls.Add(this.buttonDeleteGroup);
            this.Controls.Add(this.buttonAddGroup);
            this.Controls.Add(this.listBoxGroups);
            this.Controls.Add(this.labelGroups);
            this.Controls.Add(this.buttonDeleteProp);
            this.Controls.Add(this.buttonAddProp);
            this.Controls.Add(this.listBoxProps);
            this.Controls.Add(this.labelProps);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(656, 719);
            this.Name = "FormPreviewDesign";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Preview Design";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPreviewDesign_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelProps;
        private System.Windows.Forms.ListBox listBoxProps;
        private System.Windows.Forms.Button buttonAddProp;
        private System.Windows.Forms.Button buttonDeleteProp;
        private System.Windows.Forms.Label labelGroups;
        private System.Windows.Forms.ListBox listBoxGroups;
        private System.Windows.Forms.Button buttonAddGroup;
        private System.Windows.Forms.Button buttonDeleteGroup;
        private System.Windows.Forms.Button buttonBackground;
        private System.Windows.Forms.Label labelBackground;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.Label labelMembers;
        private System.Windows.Forms.CheckedListBox checkedListBoxMembers;
        private System.Windows.Forms.Button buttonClose;
    }
}
