namespace SelroVo
{
    partial class PE_SequenceTab_Control
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        private SelroVoControls.PE_Timeline_Control timelineControl;
        private System.Windows.Forms.ListBox ListBoxProps;
        private OpenTK.GLControl glControlGrid;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTimingGrid;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPropView;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonOff;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonOn;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonFadeUp;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonFadeDown;
        private System.Windows.Forms.ToolStripButton toolStripRadioButtonSelect;
        private System.Windows.Forms.ToolStripButton toolStripButtonPause;
        private System.Windows.Forms.ToolStripLabel toolStripLabelEffectDescription;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPasteByCell;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPasteByTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStretchToFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRepeatToFit;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lockTimingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dragEventsWithTimingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lockTimingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dragEventsWithTimingsToolStripMenuItem1;
    }
}
