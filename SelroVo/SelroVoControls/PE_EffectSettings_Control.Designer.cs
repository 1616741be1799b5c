namespace SelroVoControls
{
    partial class PE_EffectSettings_Control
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxEffect = new System.Windows.Forms.ComboBox();
            this.groupBoxPalette = new SelroVoControls.PE_GroupBox();
            this.flowLayoutPanelPalette = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxStartEnd = new System.Windows.Forms.CheckBox();
            this.comboBoxPalettes = new System.Windows.Forms.ComboBox();
            this.buttonSavePalette = new System.Windows.Forms.Button();
            this.flowLayoutPanelColors = new System.Windows.Forms.FlowLayoutPanel();
            this.panelParms = new System.Windows.Forms.Panel();
            this.tableLayoutPanelParms = new System.Windows.Forms.TableLayoutPanel();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxPalette.SuspendLayout();
            this.flowLayoutPanelPalette.SuspendLayout();
            this.panelParms.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxEffect
            // 
            this.comboBoxEffect.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEffect.FormattingEnabled = true;
            this.comboBoxEffect.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEffect.Name = "comboBoxEffect";
            this.comboBoxEffect.Size = new System.Drawing.Size(369, 21);
            this.comboBoxEffect.TabIndex = 0;
            this.toolTip1.SetToolTip(this.comboBoxEffect, "Effect");
            this.comboBoxEffect.SelectedIndexChanged += new System.EventHandler(this.comboBoxEffect_SelectedIndexChanged);
            // 
            // groupBoxPalette
            // 
            this.groupBoxPalette.BorderColor = System.Drawing.Color.Gray;
            this.groupBoxPalette.Controls.Add(this.flowLayoutPanelPalette);
            this.groupBoxPalette.Controls.Add(this.flowLayoutPanelColors);
            this.groupBoxPalette.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxPalette.Location = new System.Drawing.Point(0, 21);
            this.groupBoxPalette.Name = "groupBoxPalette";
            this.groupBoxPalette.Size = new System.Drawing.Size(369, 76);
            this.groupBoxPalette.TabIndex = 1;
            this.groupBoxPalette.TabStop = false;
            this.groupBoxPalette.Text = "Palette";
            // 
            // flowLayoutPanelPalette
            // 
            this.flowLayoutPanelPalette.Controls.Add(this.checkBoxStartEnd);
            this.flowLayoutPanelPalette.Controls.Add(this.comboBoxPalettes);
            this.flowLayoutPanelPalette.Controls.Add(this.buttonSavePalette);
            this.flowLayoutPanelPalette.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelPalette.Location = new System.Drawing.Point(3, 42);
            this.flowLayoutPanelPalette.Name = "flowLayoutPanelPalette";
            this.flowLayoutPanelPalette.Size = new System.Drawing.Size(363, 31);
            this.flowLayoutPanelPalette.TabIndex = 1;
            // 
            // checkBoxStartEnd
            // 
            this.checkBoxStartEnd.AutoSize = true;
            this.checkBoxStartEnd.Location = new System.Drawing.Point(3, 5);
            this.checkBoxStartEnd.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.checkBoxStartEnd.Name = "checkBoxStartEnd";
            this.checkBoxStartEnd.Size = new System.Drawing.Size(110, 17);
            this.checkBoxStartEnd.TabIndex = 0;
            this.checkBoxStartEnd.Text = "Start/End Colors";
            this.toolTip1.SetToolTip(this.checkBoxStartEnd, "Each color fades from its start color to its end color over the effect");
            this.checkBoxStartEnd.UseVisualStyleBackColor = true;
            this.checkBoxStartEnd.CheckedChanged += new System.EventHandler(this.checkBoxStartEnd_CheckedChanged);
            // 
            // comboBoxPalettes
            // 
            this.comboBoxPalettes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPalettes.FormattingEnabled = true;
            this.comboBoxPalettes.Location = new System.Drawing.Point(119, 3);
            this.comboBoxPalettes.Name = "comboBoxPalettes";
            this.comboBoxPalettes.Size = new System.Drawing.Size(130, 21);
            this.comboBoxPalettes.Sorted = true;
            this.comboBoxPalettes.TabIndex = 1;
            this.toolTip1.SetToolTip(this.comboBoxPalettes, "Load a saved palette");
            this.comboBoxPalettes.DropDown += new System.EventHandler(this.comboBoxPalettes_DropDown);
            this.comboBoxPalettes.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPalettes_SelectionChangeCommitted);
            // 
            // buttonSavePalette
            // 
            this.buttonSavePalette.Location = new System.Drawing.Point(255, 2);
            this.buttonSavePalette.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.buttonSavePalette.Name = "buttonSavePalette";
            this.buttonSavePalette.Size = new System.Drawing.Size(75, 23);
            this.buttonSavePalette.TabIndex = 2;
            this.buttonSavePalette.Text = "Save";
            this.toolTip1.SetToolTip(this.buttonSavePalette, "Save this palette to the saved palettes");
            this.buttonSavePalette.UseVisualStyleBackColor = true;
            this.buttonSavePalette.Click += new System.EventHandler(this.buttonSavePalette_Click);
            // 
            // flowLayoutPanelColors
            // 
            this.flowLayoutPanelColors.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelColors.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanelColors.Name = "flowLayoutPanelColors";
            this.flowLayoutPanelColors.Size = new System.Drawing.Size(363, 26);
            this.flowLayoutPanelColors.TabIndex = 0;
            this.flowLayoutPanelColors.WrapContents = false;
            // 
            // panelParms
            // 
            this.panelParms.AutoScroll = true;
            this.panelParms.Controls.Add(this.tableLayoutPanelParms);
            this.panelParms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParms.Location = new System.Drawing.Point(0, 97);
            this.panelParms.Name = "panelParms";
            this.panelParms.Size = new System.Drawing.Size(369, 172);
            this.panelParms.TabIndex = 2;
            // 
            // tableLayoutPanelParms
            // 
            this.tableLayoutPanelParms.AutoSize = true;
            this.tableLayoutPanelParms.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelParms.ColumnCount = 3;
            this.tableLayoutPanelParms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelParms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelParms.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelParms.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelParms.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelParms.Name = "tableLayoutPanelParms";
            this.tableLayoutPanelParms.Padding = new System.Windows.Forms.Padding(0, 0, 17, 0);
            this.tableLayoutPanelParms.RowCount = 1;
            this.tableLayoutPanelParms.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelParms.Size = new System.Drawing.Size(369, 0);
            this.tableLayoutPanelParms.TabIndex = 0;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // PE_EffectSettings_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelParms);
            this.Controls.Add(this.groupBoxPalette);
            this.Controls.Add(this.comboBoxEffect);
            this.Name = "PE_EffectSettings_Control";
            this.Size = new System.Drawing.Size(369, 269);
            this.groupBoxPalette.ResumeLayout(false);
            this.flowLayoutPanelPalette.ResumeLayout(false);
            this.flowLayoutPanelPalette.PerformLayout();
            this.panelParms.ResumeLayout(false);
            this.panelParms.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxEffect;
        private PE_GroupBox groupBoxPalette;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelColors;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPalette;
        private System.Windows.Forms.CheckBox checkBoxStartEnd;
        private System.Windows.Forms.ComboBox comboBoxPalettes;
        private System.Windows.Forms.Button buttonSavePalette;
        private System.Windows.Forms.Panel panelParms;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelParms;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
