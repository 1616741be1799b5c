namespace SelroVo
{
    partial class PE_SequenceTab_Control
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripEdit = new System.Windows.Forms.ToolStrip();
            this.buttonEffect = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelEffectDescription = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripRadioButtonSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripRadioButtonOn = new System.Windows.Forms.ToolStripButton();
            this.toolStripRadioButtonOff = new System.Windows.Forms.ToolStripButton();
            this.toolStripRadioButtonFadeUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripRadioButtonFadeDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonPaste = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemPasteByCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPasteByTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStretchToFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRepeatToFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripView = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPlayAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayFromHere = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayToHere = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayVisible = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelTimingGrid = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxTimingGrid = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSplitButtonTimingGrid = new System.Windows.Forms.ToolStripSplitButton();
            this.lockTimingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dragEventsWithTimingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelPropView = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxPropView = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButtonPropView = new System.Windows.Forms.ToolStripDropDownButton();
            this.addViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonPreview = new System.Windows.Forms.ToolStripDropDownButton();
            this.previewDesignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerGrid = new System.Windows.Forms.SplitContainer();
            this.ListBoxProps = new System.Windows.Forms.ListBox();
            this.contextMenuStripProps = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.playVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playFullToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playToHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playToEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.glControlGrid = new OpenTK.GLControl();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemOn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOff = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFadeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFadeDown = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSelectEffect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelectRow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelectCol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.timingMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lockTimingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragEventsWithTimingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timelineControl = new SelroVoControls.PE_Timeline_Control();
            this.hScrollBarGrid = new System.Windows.Forms.HScrollBar();
            this.vScrollBarGrid = new System.Windows.Forms.VScrollBar();
            this.toolStripEdit.SuspendLayout();
            this.toolStripView.SuspendLayout();
            this.splitContainerGrid.Panel1.SuspendLayout();
            this.splitContainerGrid.Panel2.SuspendLayout();
            this.splitContainerGrid.SuspendLayout();
            this.contextMenuStripProps.SuspendLayout();
            this.contextMenuStripGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripEdit
            // 
            this.toolStripEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonEffect,
            this.toolStripLabelEffectDescription,
            this.toolStripSeparator1,
            this.toolStripRadioButtonSelect,
            this.toolStripRadioButtonOn,
            this.toolStripRadioButtonOff,
            this.toolStripRadioButtonFadeUp,
            this.toolStripRadioButtonFadeDown,
            this.toolStripSeparator2,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.toolStripSplitButtonPaste,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.helpToolStripButton});
            this.toolStripEdit.Location = new System.Drawing.Point(0, 0);
            this.toolStripEdit.Name = "toolStripEdit";
            this.toolStripEdit.Size = new System.Drawing.Size(900, 25);
            this.toolStripEdit.TabIndex = 0;
            // 
            // buttonEffect
            // 
            this.buttonEffect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonEffect.Name = "buttonEffect";
            this.buttonEffect.Text = "Effect...";
            this.buttonEffect.ToolTipText = "Choose the effect (E)";
            this.buttonEffect.Click += new System.EventHandler(this.buttonEffect_Click);
            // 
            // toolStripLabelEffectDescription
            // 
            this.toolStripLabelEffectDescription.Name = "toolStripLabelEffectDescription";
            this.toolStripLabelEffectDescription.Text = "No Effect Selected";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripRadioButtonSelect
            // 
            this.toolStripRadioButtonSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRadioButtonSelect.Name = "toolStripRadioButtonSelect";
            this.toolStripRadioButtonSelect.Text = "Select";
            this.toolStripRadioButtonSelect.Checked = true;
            this.toolStripRadioButtonSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripRadioButtonSelect.ToolTipText = "Click a cell to select it and play its effect";
            this.toolStripRadioButtonSelect.Click += new System.EventHandler(this.toolStripRadioButton_Click);
            // 
            // toolStripRadioButtonOn
            // 
            this.toolStripRadioButtonOn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRadioButtonOn.Name = "toolStripRadioButtonOn";
            this.toolStripRadioButtonOn.Text = "On";
            this.toolStripRadioButtonOn.ToolTipText = "Click cells to set them to 100% of the current effect";
            this.toolStripRadioButtonOn.Click += new System.EventHandler(this.toolStripRadioButton_Click);
            // 
            // toolStripRadioButtonOff
            // 
            this.toolStripRadioButtonOff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRadioButtonOff.Name = "toolStripRadioButtonOff";
            this.toolStripRadioButtonOff.Text = "Off";
            this.toolStripRadioButtonOff.ToolTipText = "Click cells to set them to 0%";
            this.toolStripRadioButtonOff.Click += new System.EventHandler(this.toolStripRadioButton_Click);
            // 
            // toolStripRadioButtonFadeUp
            // 
            this.toolStripRadioButtonFadeUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRadioButtonFadeUp.Name = "toolStripRadioButtonFadeUp";
            this.toolStripRadioButtonFadeUp.Text = "Fade Up";
            this.toolStripRadioButtonFadeUp.ToolTipText = "Click cells to fade the current effect up";
            this.toolStripRadioButtonFadeUp.Click += new System.EventHandler(this.toolStripRadioButton_Click);
            // 
            // toolStripRadioButtonFadeDown
            // 
            this.toolStripRadioButtonFadeDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRadioButtonFadeDown.Name = "toolStripRadioButtonFadeDown";
            this.toolStripRadioButtonFadeDown.Text = "Fade Down";
            this.toolStripRadioButtonFadeDown.ToolTipText = "Click cells to fade the current effect down";
            this.toolStripRadioButtonFadeDown.Click += new System.EventHandler(this.toolStripRadioButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // cutToolStripButton
            // 
            this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Text = "Cut";
            this.cutToolStripButton.ToolTipText = "Cut (Ctrl+X)";
            this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Text = "Copy";
            this.copyToolStripButton.ToolTipText = "Copy (Ctrl+C)";
            this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // toolStripSplitButtonPaste
            // 
            this.toolStripSplitButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonPaste.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPasteByCell,
            this.toolStripMenuItemPasteByTime,
            this.toolStripMenuItemStretchToFit,
            this.toolStripMenuItemRepeatToFit});
            this.toolStripSplitButtonPaste.Name = "toolStripSplitButtonPaste";
            this.toolStripSplitButtonPaste.Text = "Paste";
            this.toolStripSplitButtonPaste.ToolTipText = "Paste (Ctrl+V); the arrow chooses how";
            this.toolStripSplitButtonPaste.ButtonClick += new System.EventHandler(this.toolStripSplitButtonPaste_ButtonClick);
            // 
            // toolStripMenuItemPasteByCell
            // 
            this.toolStripMenuItemPasteByCell.Name = "toolStripMenuItemPasteByCell";
            this.toolStripMenuItemPasteByCell.Checked = true;
            this.toolStripMenuItemPasteByCell.CheckOnClick = true;
            this.toolStripMenuItemPasteByCell.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemPasteByCell.Text = "Paste By Cell";
            this.toolStripMenuItemPasteByCell.Click += new System.EventHandler(this.toolStripMenuItemPasteByCell_Click);
            // 
            // toolStripMenuItemPasteByTime
            // 
            this.toolStripMenuItemPasteByTime.Name = "toolStripMenuItemPasteByTime";
            this.toolStripMenuItemPasteByTime.CheckOnClick = true;
            this.toolStripMenuItemPasteByTime.Text = "Paste By Time";
            this.toolStripMenuItemPasteByTime.Click += new System.EventHandler(this.toolStripMenuItemPasteByTime_Click);
            // 
            // toolStripMenuItemStretchToFit
            // 
            this.toolStripMenuItemStretchToFit.Name = "toolStripMenuItemStretchToFit";
            this.toolStripMenuItemStretchToFit.CheckOnClick = true;
            this.toolStripMenuItemStretchToFit.Text = "Stretch To Fit";
            this.toolStripMenuItemStretchToFit.Click += new System.EventHandler(this.toolStripMenuItemStretchToFit_Click);
            // 
            // toolStripMenuItemRepeatToFit
            // 
            this.toolStripMenuItemRepeatToFit.Name = "toolStripMenuItemRepeatToFit";
            this.toolStripMenuItemRepeatToFit.CheckOnClick = true;
            this.toolStripMenuItemRepeatToFit.Text = "Repeat To Fit";
            this.toolStripMenuItemRepeatToFit.Click += new System.EventHandler(this.toolStripMenuItemRepeatToFit_Click);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Text = "Undo";
            this.toolStripButtonUndo.ToolTipText = "Undo (Ctrl+Z)";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Text = "Redo";
            this.toolStripButtonRedo.ToolTipText = "Redo (Ctrl+Y)";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Text = "Help";
            this.helpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // toolStripView
            // 
            this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPlayAll,
            this.toolStripButtonPlayFromHere,
            this.toolStripButtonPlayToHere,
            this.toolStripButtonPlayVisible,
            this.toolStripButtonPause,
            this.toolStripSeparator3,
            this.toolStripLabelTimingGrid,
            this.toolStripComboBoxTimingGrid,
            this.toolStripSplitButtonTimingGrid,
            this.toolStripSeparator4,
            this.toolStripLabelPropView,
            this.toolStripComboBoxPropView,
            this.toolStripDropDownButtonPropView,
            this.toolStripSeparator5,
            this.toolStripDropDownButtonPreview});
            this.toolStripView.Location = new System.Drawing.Point(0, 25);
            this.toolStripView.Name = "toolStripView";
            this.toolStripView.Size = new System.Drawing.Size(900, 25);
            this.toolStripView.TabIndex = 1;
            // 
            // toolStripButtonPlayAll
            // 
            this.toolStripButtonPlayAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPlayAll.Name = "toolStripButtonPlayAll";
            this.toolStripButtonPlayAll.Text = "Play";
            this.toolStripButtonPlayAll.ToolTipText = "Play the whole sequence";
            this.toolStripButtonPlayAll.Click += new System.EventHandler(this.toolStripButtonPlayAll_Click);
            // 
            // toolStripButtonPlayFromHere
            // 
            this.toolStripButtonPlayFromHere.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPlayFromHere.Name = "toolStripButtonPlayFromHere";
            this.toolStripButtonPlayFromHere.Text = "From Here";
            this.toolStripButtonPlayFromHere.ToolTipText = "Play from the left edge of the grid to the end";
            this.toolStripButtonPlayFromHere.Click += new System.EventHandler(this.toolStripButtonPlayFromHere_Click);
            // 
            // toolStripButtonPlayToHere
            // 
            this.toolStripButtonPlayToHere.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPlayToHere.Name = "toolStripButtonPlayToHere";
            this.toolStripButtonPlayToHere.Text = "To Here";
            this.toolStripButtonPlayToHere.ToolTipText = "Play from the start to the right edge of the grid";
            this.toolStripButtonPlayToHere.Click += new System.EventHandler(this.toolStripButtonPlayToHere_Click);
            // 
            // toolStripButtonPlayVisible
            // 
            this.toolStripButtonPlayVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPlayVisible.Name = "toolStripButtonPlayVisible";
            this.toolStripButtonPlayVisible.Text = "Visible";
            this.toolStripButtonPlayVisible.ToolTipText = "Play what the grid shows";
            this.toolStripButtonPlayVisible.Click += new System.EventHandler(this.toolStripButtonPlayVisible_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Text = "Pause";
            this.toolStripButtonPause.Enabled = false;
            this.toolStripButtonPause.ToolTipText = "Pause; again to stop";
            this.toolStripButtonPause.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripLabelTimingGrid
            // 
            this.toolStripLabelTimingGrid.Name = "toolStripLabelTimingGrid";
            this.toolStripLabelTimingGrid.Text = "Timing:";
            // 
            // toolStripComboBoxTimingGrid
            // 
            this.toolStripComboBoxTimingGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxTimingGrid.Name = "toolStripComboBoxTimingGrid";
            this.toolStripComboBoxTimingGrid.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxTimingGrid.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxTimingGrid_SelectedIndexChanged);
            // 
            // toolStripSplitButtonTimingGrid
            // 
            this.toolStripSplitButtonTimingGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonTimingGrid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lockTimingsToolStripMenuItem1,
            this.dragEventsWithTimingsToolStripMenuItem1});
            this.toolStripSplitButtonTimingGrid.Name = "toolStripSplitButtonTimingGrid";
            this.toolStripSplitButtonTimingGrid.Text = "Marks";
            this.toolStripSplitButtonTimingGrid.DropDownOpening += new System.EventHandler(this.toolStripSplitButtonTimingGrid_DropDownOpening);
            // 
            // lockTimingsToolStripMenuItem1
            // 
            this.lockTimingsToolStripMenuItem1.Name = "lockTimingsToolStripMenuItem1";
            this.lockTimingsToolStripMenuItem1.Text = "Lock Timing Marks";
            this.lockTimingsToolStripMenuItem1.Click += new System.EventHandler(this.lockTimingsToolStripMenuItem1_Click);
            // 
            // dragEventsWithTimingsToolStripMenuItem1
            // 
            this.dragEventsWithTimingsToolStripMenuItem1.Name = "dragEventsWithTimingsToolStripMenuItem1";
            this.dragEventsWithTimingsToolStripMenuItem1.Text = "Drag Events With Timing Marks";
            this.dragEventsWithTimingsToolStripMenuItem1.Click += new System.EventHandler(this.dragEventsWithTimingsToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripLabelPropView
            // 
            this.toolStripLabelPropView.Name = "toolStripLabelPropView";
            this.toolStripLabelPropView.Text = "View:";
            // 
            // toolStripComboBoxPropView
            // 
            this.toolStripComboBoxPropView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxPropView.Name = "toolStripComboBoxPropView";
            this.toolStripComboBoxPropView.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxPropView.DropDown += new System.EventHandler(this.toolStripComboBoxPropView_DropDown);
            this.toolStripComboBoxPropView.SelectedIndexChanged += new System.EventHandler(this.comboBoxPropViews_SelectedIndexChanged);
            this.toolStripComboBoxPropView.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxPropView_SelectedIndexChanged);
            // 
            // toolStripDropDownButtonPropView
            // 
            this.toolStripDropDownButtonPropView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonPropView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addViewToolStripMenuItem,
            this.updateViewToolStripMenuItem,
            this.deleteViewToolStripMenuItem});
            this.toolStripDropDownButtonPropView.Name = "toolStripDropDownButtonPropView";
            this.toolStripDropDownButtonPropView.Text = "Views";
            // 
            // addViewToolStripMenuItem
            // 
            this.addViewToolStripMenuItem.Name = "addViewToolStripMenuItem";
            this.addViewToolStripMenuItem.Text = "Add View...";
            this.addViewToolStripMenuItem.Click += new System.EventHandler(this.addViewToolStripMenuItem_Click);
            // 
            // updateViewToolStripMenuItem
            // 
            this.updateViewToolStripMenuItem.Name = "updateViewToolStripMenuItem";
            this.updateViewToolStripMenuItem.Text = "Update View";
            this.updateViewToolStripMenuItem.Click += new System.EventHandler(this.updateViewToolStripMenuItem_Click);
            // 
            // deleteViewToolStripMenuItem
            // 
            this.deleteViewToolStripMenuItem.Name = "deleteViewToolStripMenuItem";
            this.deleteViewToolStripMenuItem.Text = "Delete View";
            this.deleteViewToolStripMenuItem.Click += new System.EventHandler(this.deleteViewToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripDropDownButtonPreview
            // 
            this.toolStripDropDownButtonPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonPreview.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previewDesignToolStripMenuItem,
            this.assignPreviewToolStripMenuItem});
            this.toolStripDropDownButtonPreview.Name = "toolStripDropDownButtonPreview";
            this.toolStripDropDownButtonPreview.Text = "Preview";
            // 
            // previewDesignToolStripMenuItem
            // 
            this.previewDesignToolStripMenuItem.Name = "previewDesignToolStripMenuItem";
            this.previewDesignToolStripMenuItem.Text = "Design View... (P)";
            this.previewDesignToolStripMenuItem.Click += new System.EventHandler(this.previewDesignToolStripMenuItem_Click);
            // 
            // assignPreviewToolStripMenuItem
            // 
            this.assignPreviewToolStripMenuItem.Name = "assignPreviewToolStripMenuItem";
            this.assignPreviewToolStripMenuItem.Text = "Assign Preview...";
            this.assignPreviewToolStripMenuItem.Click += new System.EventHandler(this.assignPreviewToolStripMenuItem_Click);
            // 
            // splitContainerGrid
            // 
            this.splitContainerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGrid.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerGrid.Location = new System.Drawing.Point(0, 50);
            this.splitContainerGrid.Name = "splitContainerGrid";
            this.splitContainerGrid.Panel1.Controls.Add(this.ListBoxProps);
            this.splitContainerGrid.Panel2.Controls.Add(this.glControlGrid);
            this.splitContainerGrid.Panel2.Controls.Add(this.timelineControl);
            this.splitContainerGrid.Panel2.Controls.Add(this.hScrollBarGrid);
            this.splitContainerGrid.Panel2.Controls.Add(this.vScrollBarGrid);
            this.splitContainerGrid.Size = new System.Drawing.Size(900, 450);
            this.splitContainerGrid.SplitterDistance = 160;
            this.splitContainerGrid.TabIndex = 2;
            // 
            // ListBoxProps
            // 
            this.ListBoxProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBoxProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListBoxProps.ContextMenuStrip = this.contextMenuStripProps;
            this.ListBoxProps.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ListBoxProps.IntegralHeight = false;
            this.ListBoxProps.ItemHeight = 20;
            this.ListBoxProps.Location = new System.Drawing.Point(0, 20);
            this.ListBoxProps.Name = "ListBoxProps";
            this.ListBoxProps.Size = new System.Drawing.Size(180, 430);
            this.ListBoxProps.TabIndex = 0;
            this.ListBoxProps.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBoxProps_DrawItem);
            this.ListBoxProps.SelectedIndexChanged += new System.EventHandler(this.ListBoxProps_SelectedIndexChanged);
            this.ListBoxProps.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListBoxProps_MouseMove);
            // 
            // contextMenuStripProps
            // 
            this.contextMenuStripProps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playVisibleToolStripMenuItem,
            this.playFullToolStripMenuItem,
            this.playToHereToolStripMenuItem,
            this.playToEndToolStripMenuItem,
            this.stopToolStripMenuItem});
            this.contextMenuStripProps.Name = "contextMenuStripProps";
            this.contextMenuStripProps.Size = new System.Drawing.Size(140, 114);
            // 
            // playVisibleToolStripMenuItem
            // 
            this.playVisibleToolStripMenuItem.Name = "playVisibleToolStripMenuItem";
            this.playVisibleToolStripMenuItem.Text = "Play Visible";
            this.playVisibleToolStripMenuItem.Click += new System.EventHandler(this.playVisibleToolStripMenuItem_Click);
            // 
            // playFullToolStripMenuItem
            // 
            this.playFullToolStripMenuItem.Name = "playFullToolStripMenuItem";
            this.playFullToolStripMenuItem.Text = "Play Full";
            this.playFullToolStripMenuItem.Click += new System.EventHandler(this.playFullToolStripMenuItem_Click);
            // 
            // playToHereToolStripMenuItem
            // 
            this.playToHereToolStripMenuItem.Name = "playToHereToolStripMenuItem";
            this.playToHereToolStripMenuItem.Text = "Play To Here";
            this.playToHereToolStripMenuItem.Click += new System.EventHandler(this.playToHereToolStripMenuItem_Click);
            // 
            // playToEndToolStripMenuItem
            // 
            this.playToEndToolStripMenuItem.Name = "playToEndToolStripMenuItem";
            this.playToEndToolStripMenuItem.Text = "Play To End";
            this.playToEndToolStripMenuItem.Click += new System.EventHandler(this.playToEndToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // glControlGrid
            // 
            this.glControlGrid.AllowDrop = true;
            this.glControlGrid.BackColor = System.Drawing.Color.Black;
            this.glControlGrid.ContextMenuStrip = this.contextMenuStripGrid;
            this.glControlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControlGrid.Location = new System.Drawing.Point(0, 20);
            this.glControlGrid.Name = "glControlGrid";
            this.glControlGrid.Size = new System.Drawing.Size(719, 413);
            this.glControlGrid.TabIndex = 0;
            this.glControlGrid.VSync = false;
            this.glControlGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.glControlGrid_DragDrop);
            this.glControlGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.glControlGrid_DragEnter);
            this.glControlGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.glControlGrid_Paint);
            this.glControlGrid.DoubleClick += new System.EventHandler(this.glControlGrid_DoubleClick);
            this.glControlGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.glControlGrid_MouseDown);
            this.glControlGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.glControlGrid_MouseMove);
            this.glControlGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.glControlGrid_MouseUp);
            this.glControlGrid.Resize += new System.EventHandler(this.glControlGrid_Resize);
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOn,
            this.toolStripMenuItemOff,
            this.toolStripMenuItemFadeUp,
            this.toolStripMenuItemFadeDown,
            this.modifyToolStripMenuItem,
            this.toolStripSeparator6,
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemRedo,
            this.toolStripSeparator7,
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripSeparator8,
            this.toolStripMenuItemSelectEffect,
            this.toolStripMenuItemSelectRow,
            this.toolStripMenuItemSelectCol,
            this.toolStripMenuItemSelectAll,
            this.toolStripSeparator9,
            this.timingMarkToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            this.contextMenuStripGrid.Size = new System.Drawing.Size(190, 330);
            // 
            // toolStripMenuItemOn
            // 
            this.toolStripMenuItemOn.Name = "toolStripMenuItemOn";
            this.toolStripMenuItemOn.Text = "On (N)";
            this.toolStripMenuItemOn.Click += new System.EventHandler(this.toolStripMenuItemOn_Click);
            // 
            // toolStripMenuItemOff
            // 
            this.toolStripMenuItemOff.Name = "toolStripMenuItemOff";
            this.toolStripMenuItemOff.Text = "Off (Del)";
            this.toolStripMenuItemOff.Click += new System.EventHandler(this.toolStripMenuItemOff_Click);
            // 
            // toolStripMenuItemFadeUp
            // 
            this.toolStripMenuItemFadeUp.Name = "toolStripMenuItemFadeUp";
            this.toolStripMenuItemFadeUp.Text = "Fade Up (U)";
            this.toolStripMenuItemFadeUp.Click += new System.EventHandler(this.toolStripMenuItemFadeUp_Click);
            // 
            // toolStripMenuItemFadeDown
            // 
            this.toolStripMenuItemFadeDown.Name = "toolStripMenuItemFadeDown";
            this.toolStripMenuItemFadeDown.Text = "Fade Down (D)";
            this.toolStripMenuItemFadeDown.Click += new System.EventHandler(this.toolStripMenuItemFadeDown_Click);
            // 
            // modifyToolStripMenuItem
            // 
            this.modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
            this.modifyToolStripMenuItem.Text = "Modify... (Shift+M)";
            this.modifyToolStripMenuItem.Click += new System.EventHandler(this.modifyToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.ShortcutKeyDisplayString = "Ctrl+Z";
            this.toolStripMenuItemUndo.Text = "Undo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.ShortcutKeyDisplayString = "Ctrl+Y";
            this.toolStripMenuItemRedo.Text = "Redo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.toolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // toolStripMenuItemCut
            // 
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.toolStripMenuItemCut.Text = "Cut";
            this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.toolStripMenuItemCopy.Text = "Copy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.toolStripMenuItemPaste.Text = "Paste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // toolStripMenuItemSelectEffect
            // 
            this.toolStripMenuItemSelectEffect.Name = "toolStripMenuItemSelectEffect";
            this.toolStripMenuItemSelectEffect.Text = "Select Effect (S)";
            this.toolStripMenuItemSelectEffect.Click += new System.EventHandler(this.toolStripMenuItemSelectEffect_Click);
            // 
            // toolStripMenuItemSelectRow
            // 
            this.toolStripMenuItemSelectRow.Name = "toolStripMenuItemSelectRow";
            this.toolStripMenuItemSelectRow.Text = "Select Row (R)";
            this.toolStripMenuItemSelectRow.Click += new System.EventHandler(this.toolStripMenuItemSelectRow_Click);
            // 
            // toolStripMenuItemSelectCol
            // 
            this.toolStripMenuItemSelectCol.Name = "toolStripMenuItemSelectCol";
            this.toolStripMenuItemSelectCol.Text = "Select Column (C)";
            this.toolStripMenuItemSelectCol.Click += new System.EventHandler(this.toolStripMenuItemSelectCol_Click);
            // 
            // toolStripMenuItemSelectAll
            // 
            this.toolStripMenuItemSelectAll.Name = "toolStripMenuItemSelectAll";
            this.toolStripMenuItemSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            this.toolStripMenuItemSelectAll.Text = "Select All";
            this.toolStripMenuItemSelectAll.Click += new System.EventHandler(this.toolStripMenuItemSelectAll_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // timingMarkToolStripMenuItem
            // 
            this.timingMarkToolStripMenuItem.Name = "timingMarkToolStripMenuItem";
            this.timingMarkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.lockTimingsToolStripMenuItem,
            this.dragEventsWithTimingsToolStripMenuItem});
            this.timingMarkToolStripMenuItem.Text = "Timing Mark";
            this.timingMarkToolStripMenuItem.DropDownOpening += new System.EventHandler(this.timingMarkToolStripMenuItem_DropDownOpening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemTimingMarkAdd_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemTimingMarkDelete_Click);
            // 
            // lockTimingsToolStripMenuItem
            // 
            this.lockTimingsToolStripMenuItem.Name = "lockTimingsToolStripMenuItem";
            this.lockTimingsToolStripMenuItem.Text = "Lock Timing Marks";
            this.lockTimingsToolStripMenuItem.Click += new System.EventHandler(this.lockTimingsToolStripMenuItem_Click);
            // 
            // dragEventsWithTimingsToolStripMenuItem
            // 
            this.dragEventsWithTimingsToolStripMenuItem.Name = "dragEventsWithTimingsToolStripMenuItem";
            this.dragEventsWithTimingsToolStripMenuItem.Text = "Drag Events With Timing Marks";
            this.dragEventsWithTimingsToolStripMenuItem.Click += new System.EventHandler(this.dragEventsWithTimingsToolStripMenuItem_Click);
            // 
            // timelineControl
            // 
            this.timelineControl.BackColor = System.Drawing.Color.Black;
            this.timelineControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.timelineControl.Location = new System.Drawing.Point(0, 0);
            this.timelineControl.Name = "timelineControl";
            this.timelineControl.Size = new System.Drawing.Size(719, 20);
            this.timelineControl.TabIndex = 1;
            // 
            // hScrollBarGrid
            // 
            this.hScrollBarGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarGrid.Location = new System.Drawing.Point(0, 433);
            this.hScrollBarGrid.Name = "hScrollBarGrid";
            this.hScrollBarGrid.Size = new System.Drawing.Size(719, 17);
            this.hScrollBarGrid.TabIndex = 2;
            this.hScrollBarGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarGrid_Scroll);
            // 
            // vScrollBarGrid
            // 
            this.vScrollBarGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBarGrid.Location = new System.Drawing.Point(719, 0);
            this.vScrollBarGrid.Name = "vScrollBarGrid";
            this.vScrollBarGrid.Size = new System.Drawing.Size(17, 450);
            this.vScrollBarGrid.TabIndex = 3;
            this.vScrollBarGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarGrid_Scroll);
            // 
            // PE_SequenceTab_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerGrid);
            this.Controls.Add(this.toolStripView);
            this.Controls.Add(this.toolStripEdit);
            this.Name = "PE_SequenceTab_Control";
            this.Size = new System.Drawing.Size(900, 500);
            this.toolStripEdit.ResumeLayout(false);
            this.toolStripEdit.PerformLayout();
            this.toolStripView.ResumeLayout(false);
            this.toolStripView.PerformLayout();
            this.splitContainerGrid.Panel1.ResumeLayout(false);
            this.splitContainerGrid.Panel2.ResumeLayout(false);
            this.splitContainerGrid.ResumeLayout(false);
            this.contextMenuStripProps.ResumeLayout(false);
            this.contextMenuStripGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripEdit;
        private System.Windows.Forms.ToolStripButton buttonEffect;
        private System.Windows.Forms.ToolStripLabel toolStripLabelEffectDescription;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonSelect;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonOn;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonOff;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonFadeUp;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonFadeDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton cutToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonPaste;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPasteByCell;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPasteByTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStretchToFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRepeatToFit;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolStrip toolStripView;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayFromHere;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayToHere;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayVisible;
        private System.Windows.Forms.ToolStripButton toolStripButtonPause;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTimingGrid;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTimingGrid;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonTimingGrid;
        private System.Windows.Forms.ToolStripMenuItem lockTimingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dragEventsWithTimingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPropView;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPropView;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonPropView;
        private System.Windows.Forms.ToolStripMenuItem addViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonPreview;
        private System.Windows.Forms.ToolStripMenuItem previewDesignToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assignPreviewToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerGrid;
        private System.Windows.Forms.ListBox ListBoxProps;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripProps;
        private System.Windows.Forms.ToolStripMenuItem playVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playFullToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playToHereToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playToEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private OpenTK.GLControl glControlGrid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOff;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFadeUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFadeDown;
        private System.Windows.Forms.ToolStripMenuItem modifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectEffect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectRow;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectCol;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem timingMarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lockTimingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragEventsWithTimingsToolStripMenuItem;
        private SelroVoControls.PE_Timeline_Control timelineControl;
        private System.Windows.Forms.HScrollBar hScrollBarGrid;
        private System.Windows.Forms.VScrollBar vScrollBarGrid;
    }
}
