using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using SelroVoControls;
using ZenteTro;
using LORDotNetShared;

namespace SelroVo
{
    partial class FormEffectSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEffectSettings));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRestart = new System.Windows.Forms.Button();
            this.trackBarBulbSize = new System.Windows.Forms.TrackBar();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.comboBoxPreview = new System.Windows.Forms.ComboBox();
            this.comboBoxProp = new System.Windows.Forms.ComboBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.groupBoxLeft = new SelroVoControls.PE_GroupBox();
            this.effectSettingsLeft = new SelroVoControls.PE_EffectSettings_Control();
            this.groupBoxRight = new SelroVoControls.PE_GroupBox();
            this.effectSettingsRight = new SelroVoControls.PE_EffectSettings_Control();
            this.groupBoxMixer = new SelroVoControls.PE_GroupBox();
            this.trackBarBrightness = new System.Windows.Forms.TrackBar();
            this.labelBrightness = new System.Windows.Forms.Label();
            this.comboBoxBrighnessMode = new System.Windows.Forms.ComboBox();
            this.labelBrightnessMode = new System.Windows.Forms.Label();
            this.labelPctR = new System.Windows.Forms.Label();
            this.labelPctL = new System.Windows.Forms.Label();
            this.trackBarSparkle = new System.Windows.Forms.TrackBar();
            this.labelSparkle = new System.Windows.Forms.Label();
            this.buttonSwap = new System.Windows.Forms.Button();
            this.trackBarMixPercent = new System.Windows.Forms.TrackBar();
            this.comboBoxMixType = new System.Windows.Forms.ComboBox();
            this.pE_GroupBox1 = new SelroVoControls.PE_GroupBox();
            this.treeViewFav = new System.Windows.Forms.TreeView();
            this.toolStripFav = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.glControl1 = new OpenTK.GLControl();
            this.glControl3 = new OpenTK.GLControl();
            this.glControl2 = new OpenTK.GLControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBulbSize)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.groupBoxLeft.SuspendLayout();
            this.groupBoxRight.SuspendLayout();
            this.groupBoxMixer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSparkle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMixPercent)).BeginInit();
            this.pE_GroupBox1.SuspendLayout();
            this.toolStripFav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.46153F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.07692F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.46154F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxLeft, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxRight, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxMixer, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pE_GroupBox1, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(992, 324);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonSave);
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonRestart);
            this.flowLayoutPanel1.Controls.Add(this.trackBarBulbSize);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(381, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSave.Location = new System.Drawing.Point(3, 3);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "OK";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(84, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonRestart
            // 
            this.buttonRestart.Location = new System.Drawing.Point(165, 3);
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.Size = new System.Drawing.Size(75, 23);
            this.buttonRestart.TabIndex = 2;
            this.buttonRestart.Text = "Restart";
            this.buttonRestart.UseVisualStyleBackColor = true;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // trackBarBulbSize
            // 
            this.trackBarBulbSize.Location = new System.Drawing.Point(246, 3);
            this.trackBarBulbSize.Minimum = 1;
            this.trackBarBulbSize.Name = "trackBarBulbSize";
            this.trackBarBulbSize.Size = new System.Drawing.Size(104, 45);
            this.trackBarBulbSize.TabIndex = 3;
            this.toolTip1.SetToolTip(this.trackBarBulbSize, "Bulb Size");
            this.trackBarBulbSize.Value = 1;
            this.trackBarBulbSize.Scroll += new System.EventHandler(this.trackBarBulbSize_Scroll);
            // 
            // flowLayoutPanel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel2, 2);
            this.flowLayoutPanel2.Controls.Add(this.comboBoxPreview);
            this.flowLayoutPanel2.Controls.Add(this.comboBoxProp);
            this.flowLayoutPanel2.Controls.Add(this.labelInfo);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(381, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(611, 30);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // comboBoxPreview
            // 
            this.comboBoxPreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxPreview.FormattingEnabled = true;
            this.comboBoxPreview.Location = new System.Drawing.Point(3, 3);
            this.comboBoxPreview.Name = "comboBoxPreview";
            this.comboBoxPreview.Size = new System.Drawing.Size(121, 21);
            this.comboBoxPreview.Sorted = true;
            this.comboBoxPreview.TabIndex = 1;
            this.comboBoxPreview.SelectedIndexChanged += new System.EventHandler(this.comboBoxPreview_SelectedIndexChanged);
            // 
            // comboBoxProp
            // 
            this.comboBoxProp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxProp.FormattingEnabled = true;
            this.comboBoxProp.Location = new System.Drawing.Point(130, 3);
            this.comboBoxProp.Name = "comboBoxProp";
            this.comboBoxProp.Size = new System.Drawing.Size(121, 21);
            this.comboBoxProp.Sorted = true;
            this.comboBoxProp.TabIndex = 2;
            this.comboBoxProp.SelectedIndexChanged += new System.EventHandler(this.comboBoxProp_SelectedIndexChanged);
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelInfo.AutoSize = true;
            this.labelInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInfo.Location = new System.Drawing.Point(259, 7);
            this.labelInfo.Margin = new System.Windows.Forms.Padding(5);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 13);
            this.labelInfo.TabIndex = 0;
            // 
            // groupBoxLeft
            // 
            this.groupBoxLeft.BorderColor = System.Drawing.Color.Black;
            this.groupBoxLeft.Controls.Add(this.effectSettingsLeft);
            this.groupBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLeft.Location = new System.Drawing.Point(3, 33);
            this.groupBoxLeft.Name = "groupBoxLeft";
            this.tableLayoutPanel1.SetRowSpan(this.groupBoxLeft, 2);
            this.groupBoxLeft.Size = new System.Drawing.Size(375, 288);
            this.groupBoxLeft.TabIndex = 4;
            this.groupBoxLeft.TabStop = false;
            this.groupBoxLeft.Text = "Left";
            // 
            // effectSettingsLeft
            // 
            this.effectSettingsLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.effectSettingsLeft.EffectGenerator = null;
            this.effectSettingsLeft.Location = new System.Drawing.Point(3, 16);
            this.effectSettingsLeft.Margin = new System.Windows.Forms.Padding(0);
            this.effectSettingsLeft.Name = "effectSettingsLeft";
            this.effectSettingsLeft.Size = new System.Drawing.Size(369, 269);
            this.effectSettingsLeft.TabIndex = 2;
            // 
            // groupBoxRight
            // 
            this.groupBoxRight.BorderColor = System.Drawing.Color.Black;
            this.groupBoxRight.Controls.Add(this.effectSettingsRight);
            this.groupBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRight.Location = new System.Drawing.Point(612, 33);
            this.groupBoxRight.Name = "groupBoxRight";
            this.tableLayoutPanel1.SetRowSpan(this.groupBoxRight, 2);
            this.groupBoxRight.Size = new System.Drawing.Size(377, 288);
            this.groupBoxRight.TabIndex = 5;
            this.groupBoxRight.TabStop = false;
            this.groupBoxRight.Text = "Right";
            // 
            // effectSettingsRight
            // 
            this.effectSettingsRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.effectSettingsRight.EffectGenerator = null;
            this.effectSettingsRight.Location = new System.Drawing.Point(3, 16);
            this.effectSettingsRight.Margin = new System.Windows.Forms.Padding(0);
            this.effectSettingsRight.Name = "effectSettingsRight";
            this.effectSettingsRight.Size = new System.Drawing.Size(371, 269);
            this.effectSettingsRight.TabIndex = 3;
            // 
            // groupBoxMixer
            // 
            this.groupBoxMixer.BorderColor = System.Drawing.Color.Black;
            this.groupBoxMixer.Controls.Add(this.trackBarBrightness);
            this.groupBoxMixer.Controls.Add(this.labelBrightness);
            this.groupBoxMixer.Controls.Add(this.comboBoxBrighnessMode);
            this.groupBoxMixer.Controls.Add(this.labelBrightnessMode);
            this.groupBoxMixer.Controls.Add(this.labelPctR);
            this.groupBoxMixer.Controls.Add(this.labelPctL);
            this.groupBoxMixer.Controls.Add(this.trackBarSparkle);
            this.groupBoxMixer.Controls.Add(this.labelSparkle);
            this.groupBoxMixer.Controls.Add(this.buttonSwap);
            this.groupBoxMixer.Controls.Add(this.trackBarMixPercent);
            this.groupBoxMixer.Controls.Add(this.comboBoxMixType);
            this.groupBoxMixer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMixer.Location = new System.Drawing.Point(384, 33);
            this.groupBoxMixer.Name = "groupBoxMixer";
            this.groupBoxMixer.Size = new System.Drawing.Size(222, 194);
            this.groupBoxMixer.TabIndex = 6;
            this.groupBoxMixer.TabStop = false;
            this.groupBoxMixer.Text = "Mixer ";
            // 
            // trackBarBrightness
            // 
            this.trackBarBrightness.AutoSize = false;
            this.trackBarBrightness.Location = new System.Drawing.Point(80, 156);
            this.trackBarBrightness.Maximum = 20;
            this.trackBarBrightness.Name = "trackBarBrightness";
            this.trackBarBrightness.Size = new System.Drawing.Size(125, 33);
            this.trackBarBrightness.TabIndex = 10;
            this.trackBarBrightness.Scroll += new System.EventHandler(this.trackBarBrightness_Scroll);
            // 
            // labelBrightness
            // 
            this.labelBrightness.AutoSize = true;
            this.labelBrightness.Location = new System.Drawing.Point(15, 158);
            this.labelBrightness.Name = "labelBrightness";
            this.labelBrightness.Size = new System.Drawing.Size(56, 13);
            this.labelBrightness.TabIndex = 9;
            this.labelBrightness.Text = "Brightness";
            // 
            // comboBoxBrighnessMode
            // 
            this.comboBoxBrighnessMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrighnessMode.FormattingEnabled = true;
            this.comboBoxBrighnessMode.Location = new System.Drawing.Point(75, 125);
            this.comboBoxBrighnessMode.Name = "comboBoxBrighnessMode";
            this.comboBoxBrighnessMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxBrighnessMode.TabIndex = 8;
            this.comboBoxBrighnessMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrighnessMode_SelectedIndexChanged);
            // 
            // labelBrightnessMode
            // 
            this.labelBrightnessMode.AutoSize = true;
            this.labelBrightnessMode.Location = new System.Drawing.Point(15, 120);
            this.labelBrightnessMode.Name = "labelBrightnessMode";
            this.labelBrightnessMode.Size = new System.Drawing.Size(56, 26);
            this.labelBrightnessMode.TabIndex = 7;
            this.labelBrightnessMode.Text = "Brightness\r\nMode";
            // 
            // labelPctR
            // 
            this.labelPctR.AutoSize = true;
            this.labelPctR.Location = new System.Drawing.Point(190, 58);
            this.labelPctR.Name = "labelPctR";
            this.labelPctR.Size = new System.Drawing.Size(15, 13);
            this.labelPctR.TabIndex = 6;
            this.labelPctR.Text = "R";
            // 
            // labelPctL
            // 
            this.labelPctL.AutoSize = true;
            this.labelPctL.Location = new System.Drawing.Point(15, 58);
            this.labelPctL.Name = "labelPctL";
            this.labelPctL.Size = new System.Drawing.Size(13, 13);
            this.labelPctL.TabIndex = 5;
            this.labelPctL.Text = "L";
            // 
            // trackBarSparkle
            // 
            this.trackBarSparkle.LargeChange = 10;
            this.trackBarSparkle.Location = new System.Drawing.Point(64, 85);
            this.trackBarSparkle.Maximum = 100;
            this.trackBarSparkle.Name = "trackBarSparkle";
            this.trackBarSparkle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarSparkle.Size = new System.Drawing.Size(141, 45);
            this.trackBarSparkle.TabIndex = 4;
            this.trackBarSparkle.TickFrequency = 10;
            this.trackBarSparkle.Scroll += new System.EventHandler(this.trackBarSparkle_Scroll);
            // 
            // labelSparkle
            // 
            this.labelSparkle.AutoSize = true;
            this.labelSparkle.Location = new System.Drawing.Point(15, 91);
            this.labelSparkle.Name = "labelSparkle";
            this.labelSparkle.Size = new System.Drawing.Size(43, 13);
            this.labelSparkle.TabIndex = 3;
            this.labelSparkle.Text = "Sparkle";
            // 
            // buttonSwap
            // 
            this.buttonSwap.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSwap.Location = new System.Drawing.Point(174, 19);
            this.buttonSwap.Name = "buttonSwap";
            this.buttonSwap.Size = new System.Drawing.Size(31, 23);
            this.buttonSwap.TabIndex = 2;
            this.buttonSwap.Text = "< >";
            this.toolTip1.SetToolTip(this.buttonSwap, "Swap left and right effects.");
            this.buttonSwap.UseVisualStyleBackColor = true;
            this.buttonSwap.Click += new System.EventHandler(this.buttonSwap_Click);
            // 
            // trackBarMixPercent
            // 
            this.trackBarMixPercent.LargeChange = 10;
            this.trackBarMixPercent.Location = new System.Drawing.Point(34, 49);
            this.trackBarMixPercent.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.trackBarMixPercent.Maximum = 100;
            this.trackBarMixPercent.Name = "trackBarMixPercent";
            this.trackBarMixPercent.Size = new System.Drawing.Size(150, 45);
            this.trackBarMixPercent.TabIndex = 1;
            this.trackBarMixPercent.TickFrequency = 10;
            this.trackBarMixPercent.Scroll += new System.EventHandler(this.trackBarMixPercent_Scroll);
            // 
            // comboBoxMixType
            // 
            this.comboBoxMixType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMixType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxMixType.FormattingEnabled = true;
            this.comboBoxMixType.Location = new System.Drawing.Point(18, 19);
            this.comboBoxMixType.Name = "comboBoxMixType";
            this.comboBoxMixType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxMixType.TabIndex = 0;
            this.comboBoxMixType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMixType_SelectionChangeCommitted);
            // 
            // pE_GroupBox1
            // 
            this.pE_GroupBox1.BorderColor = System.Drawing.Color.Black;
            this.pE_GroupBox1.Controls.Add(this.treeViewFav);
            this.pE_GroupBox1.Controls.Add(this.toolStripFav);
            this.pE_GroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pE_GroupBox1.Location = new System.Drawing.Point(384, 233);
            this.pE_GroupBox1.Name = "pE_GroupBox1";
            this.pE_GroupBox1.Size = new System.Drawing.Size(222, 88);
            this.pE_GroupBox1.TabIndex = 7;
            this.pE_GroupBox1.TabStop = false;
            this.pE_GroupBox1.Text = "Favorite Effects ";
            // 
            // treeViewFav
            // 
            this.treeViewFav.AllowDrop = true;
            this.treeViewFav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFav.Location = new System.Drawing.Point(3, 41);
            this.treeViewFav.Name = "treeViewFav";
            this.treeViewFav.Size = new System.Drawing.Size(216, 44);
            this.treeViewFav.TabIndex = 1;
            this.treeViewFav.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewFav_ItemDrag);
            this.treeViewFav.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewFav_DragDrop);
            this.treeViewFav.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewFav_DragEnter);
            this.treeViewFav.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewFav_DragOver);
            this.treeViewFav.DoubleClick += new System.EventHandler(this.treeViewFav_DoubleClick);
            // 
            // toolStripFav
            // 
            this.toolStripFav.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFav.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonDelete,
            this.toolStripButtonNewFolder,
            this.toolStripButton1});
            this.toolStripFav.Location = new System.Drawing.Point(3, 16);
            this.toolStripFav.Name = "toolStripFav";
            this.toolStripFav.Size = new System.Drawing.Size(216, 25);
            this.toolStripFav.TabIndex = 0;
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(35, 22);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(44, 22);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonNewFolder
            // 
            this.toolStripButtonNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewFolder.Image")));
            this.toolStripButtonNewFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewFolder.Name = "toolStripButtonNewFolder";
            this.toolStripButtonNewFolder.Size = new System.Drawing.Size(71, 22);
            this.toolStripButtonNewFolder.Text = "New Folder";
            this.toolStripButtonNewFolder.Click += new System.EventHandler(this.toolStripButtonNewFolder_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(54, 22);
            this.toolStripButton1.Text = "Rename";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButtonRename_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(994, 528);
            this.splitContainer1.SplitterDistance = 198;
            this.splitContainer1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this.glControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.glControl3, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.glControl2, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(992, 196);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // glControl1
            // 
            this.glControl1.BackColor = System.Drawing.Color.Black;
            this.glControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl1.Location = new System.Drawing.Point(3, 3);
            this.glControl1.Name = "glControl1";
            this.glControl1.Size = new System.Drawing.Size(324, 190);
            this.glControl1.TabIndex = 0;
            this.glControl1.VSync = false;
            this.glControl1.Load += new System.EventHandler(this.gl_Load);
            this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gl_Paint);
            this.glControl1.Resize += new System.EventHandler(this.gl_Resize);
            // 
            // glControl3
            // 
            this.glControl3.BackColor = System.Drawing.Color.Black;
            this.glControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl3.Location = new System.Drawing.Point(333, 3);
            this.glControl3.Name = "glControl3";
            this.glControl3.Size = new System.Drawing.Size(324, 190);
            this.glControl3.TabIndex = 1;
            this.glControl3.VSync = false;
            this.glControl3.Load += new System.EventHandler(this.gl_Load);
            this.glControl3.Paint += new System.Windows.Forms.PaintEventHandler(this.gl_Paint);
            this.glControl3.Resize += new System.EventHandler(this.gl_Resize);
            // 
            // glControl2
            // 
            this.glControl2.BackColor = System.Drawing.Color.Black;
            this.glControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl2.Location = new System.Drawing.Point(663, 3);
            this.glControl2.Name = "glControl2";
            this.glControl2.Size = new System.Drawing.Size(326, 190);
            this.glControl2.TabIndex = 2;
            this.glControl2.VSync = false;
            this.glControl2.Load += new System.EventHandler(this.gl_Load);
            this.glControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.gl_Paint);
            this.glControl2.Resize += new System.EventHandler(this.gl_Resize);
            // 
            // FormEffectSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(994, 528);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FormEffectSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Effect Generator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEffectSettings_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEffectSettings_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBulbSize)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.groupBoxLeft.ResumeLayout(false);
            this.groupBoxRight.ResumeLayout(false);
            this.groupBoxMixer.ResumeLayout(false);
            this.groupBoxMixer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSparkle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMixPercent)).EndInit();
            this.pE_GroupBox1.ResumeLayout(false);
            this.pE_GroupBox1.PerformLayout();
            this.toolStripFav.ResumeLayout(false);
            this.toolStripFav.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button buttonSave;
        private Button buttonCancel;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label labelInfo;
        private PE_EffectSettings_Control effectSettingsLeft;
        private PE_EffectSettings_Control effectSettingsRight;
        private PE_GroupBox groupBoxLeft;
        private PE_GroupBox groupBoxRight;
        private ComboBox comboBoxPreview;
        private ComboBox comboBoxProp;
        private PE_GroupBox groupBoxMixer;
        private TrackBar trackBarMixPercent;
        private ComboBox comboBoxMixType;
        private Button buttonSwap;
        private PE_GroupBox pE_GroupBox1;
        private TreeView treeViewFav;
        private ToolStrip toolStripFav;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripButton toolStripButtonNewFolder;
        private Label labelPctR;
        private Label labelPctL;
        private TrackBar trackBarSparkle;
        private Label labelSparkle;
        private ToolTip toolTip1;
        private ToolStripButton toolStripButton1;
        private ComboBox comboBoxBrighnessMode;
        private Label labelBrightnessMode;
        private TrackBar trackBarBrightness;
        private Label labelBrightness;
        private Button buttonRestart;
        private TrackBar trackBarBulbSize;
        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel2;
        private GLControl glControl1;
        private GLControl glControl3;
        private GLControl glControl2;

    }
}
