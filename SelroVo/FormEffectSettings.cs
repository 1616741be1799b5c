/*
 * Hosts a two-channel effect mixer, rgbMix, with a left and a right effect generator combined into
 * a result, and keeps a tree of favourite effects that are stored as parameter strings.
 * LoadPreviews fills the preview list. Selecting a preview calls InitPropList, and selecting a
 * prop points rgbMix at that prop or group. DoTick advances rgbMix under a lock and invalidates
 * the three GLControls, whose shared Paint handler draws one mix channel each, and only after that
 * control's Load event has set its GL_loaded flag. A favourites node whose Tag holds an effect
 * string is an effect, and a node with a null Tag is a folder. ReadXmlObject and WriteXml
 * round-trip that tree as nested XmlNodeTag elements.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using ZenteTro;
using LORDotNetShared;
using SelroVoControls;
using System.Linq;
using System.Diagnostics;

namespace SelroVo
{
    public partial class FormEffectSettings : FormBase, ISharedObjectCollection, IPropPlayback
    {
        /// <summary>
        /// Element name for every favourites node. SaveFavNodes writes it and ReadXmlObject matches
        /// it, so both must use the same value for saved trees to load back.
        /// </summary>
        private const string XmlNodeTag = "favnode";

        public FormEffectSettings()
        {
            InitializeComponent();

            for (int idx = 0; idx < GL_loaded.Length; idx++)
                GL_loaded[idx] = false;

            // setup mixer combo boxes
            comboBoxMixType.Items.AddRange(Enum.GetNames(typeof(MixType)));
            // SelectionChangeCommitted is raised only by a user choice, so this index does not
            // push a mix type into rgbMix. The mixer keeps its own default until the user picks
            // one or LoadEffect runs.
            comboBoxMixType.SelectedIndex = 0;

            comboBoxBrighnessMode.Items.AddRange(Enum.GetNames(typeof(MixBrightnessMode)));
            // This raises comboBoxBrighnessMode_SelectedIndexChanged, which writes the first mode
            // and the current brightness slider value into rgbMix and shows or hides the slider.
            // rgbMix is a field initializer, so it already exists at this point.
            comboBoxBrighnessMode.SelectedIndex = 0;

            // setup effect settings
            effectSettingsLeft.EffectGenerator = rgbMix.EffectGenerators[(int)MixChannel.MixLeft];
            // Each settings panel is bound to the generator instance held by rgbMix at that
            // channel's index.
            effectSettingsRight.EffectGenerator = rgbMix.EffectGenerators[(int)MixChannel.MixRight];

            // set effect to NONE
            rgbMix.EffectNone();

            // update settings form to display effects
            effectSettingsLeft.UpdateUI();
            // Refreshes both panels so they show the state left by EffectNone.
            effectSettingsRight.UpdateUI();
        }

        /// <summary>
        /// Stays null until a prop is selected in comboBoxProp. While it is null, gl_Paint only
        /// clears and swaps.
        /// </summary>
        public IPropOrGroup PropOrGroup
        {
            get { return rgbMix.PropOrGroup; }
        }

        // don't paint OpenTK GLControl until after it's load event
        private bool[] GL_loaded = new bool[3];

        /// <summary>
        /// All three GLControls share this handler. It marks the sender as loaded so gl_Paint may
        /// draw, then prepares that control's own GL context.
        /// </summary>
        private void gl_Load(object sender, EventArgs e)
        {
            var glControl = (GLControl)sender;

            var ControlName = glControl.Name;
            var IdxString = ControlName.Substring(ControlName.Length - 1);   // get control number
            // The index comes from the last character of the control name, giving glControl1 → 0,
            // glControl2 → 1 and glControl3 → 2. glControl3 sits in the middle column. The same
            // index is later cast to MixChannel, so each name must end in a single digit from 1 to
            // 3.
            int i = Convert.ToInt32(IdxString) - 1;

            GL_loaded[i] = true;

            // GL calls act on the current context, so the context must be switched to this control
            // before clearing and setting up the viewport.
            glControl.MakeCurrent();
            GL.ClearColor(Color.Black);
            SetupViewport(glControl);
        }

        /// <summary>
        /// Draws one mix channel into the sending control, using the same name-to-index mapping as
        /// gl_Load.
        /// </summary>
        private void gl_Paint(object sender, PaintEventArgs e)
        {
            var glControl = (GLControl)sender;

            var ControlName = glControl.Name;
            var IdxString = ControlName.Substring(ControlName.Length - 1);   // get control number
            int i = Convert.ToInt32(IdxString) - 1;

            // Paint can arrive before Load. Drawing before the context is set up is skipped.
            if (!GL_loaded[i]) return;


            // If the context cannot be made current, the failure is logged and this frame is
            // dropped rather than drawn into another control's context.
            try
            { glControl.MakeCurrent(); }
            catch (Exception)
            {
                Trace.WriteLine("gl_Paint: MakeCurrent failed");
                return;
            }

            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // Modelview matrix
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            if (PropOrGroup != null)
            {
                var mixChannel = (MixChannel)i;
                // The scale is derived from this control's pixel size, so the prop fills each
                // panel separately.
                var r = SharedOutput.SetScaleForEffectPlayback(PropOrGroup, glControl.Size);
                // Only the result channel uses the communication colour, and only while CommClient
                // is enabled. The left and right panels always use their own colours.
                bool UseCommColor = (mixChannel == MixChannel.MixResult) && CommClient.Enabled;
                SharedOutput.PaintMix(rgbMix, mixChannel, r, UseCommColor);
            }
            glControl.SwapBuffers();
        }

        private void gl_Resize(object sender, EventArgs e)
        {
            var c = (GLControl)sender;
            // Recomputes the viewport for the new size, then invalidates so the next Paint uses
            // it.
            SetupViewport(c);
            c.Invalidate();
        }

        /// <summary>
        /// The single mixer behind every panel, slider and favourite. DoTick and
        /// comboBoxProp_SelectedIndexChanged lock on it.
        /// </summary>
        private readonly rgbEffectsMixClass rgbMix = new rgbEffectsMixClass();

        /// <summary>
        /// The default of -1 is passed straight to rgbMix.DoTick. After the tick, all three panels
        /// are invalidated so each repaints its channel from the new frame.
        /// </summary>
        public void DoTick(int actualtick = -1)
        {
            lock (rgbMix)
            {
                rgbMix.DoTick(actualtick);
            }

            glControl1.Invalidate();
            glControl3.Invalidate();
            glControl2.Invalidate();
        }

        public Color GetMixedColor(MixChannel mixIdx, int x, int y)
        {
            // Forwards to rgbMix without taking the lock that DoTick uses.
            return rgbMix.GetMixedColor(mixIdx, x, y);
        }

        public string InfoText
        {
            get { return labelInfo.Text; }
            // InitPropList also writes this when the chosen preview has no props.
            set { labelInfo.Text = value; }
        }

        public string PropName
        {
            get { return comboBoxProp.Text; }
            // Setting the text goes through the combo box. A matching item becomes selected, which
            // raises comboBoxProp_SelectedIndexChanged and retargets rgbMix.
            set { comboBoxProp.Text = value; }
        }

        public string XmlTag
        {
            // Name of the wrapping element that WriteXml writes. ReadXmlObject does not check for
            // it and reacts only to XmlNodeTag elements.
            get { return "FavTree"; }
        }

        public void ClearCollection()
        {
            treeViewFav.Nodes.Clear();
            // The tree is empty after Clear, so InitCollection re-adds the "Favorites" root.
            InitCollection();
        }

        public void InitCollection()
        {
            // don't add root node if there are already nodes in tree - can happen when dragging from TreeView
            if (treeViewFav.Nodes.Count == 0)
                treeViewFav.Nodes.Add("Favorites");
        }

        /// <summary>
        /// Rebuilds the favourites tree from the reader. NodeLevel is the current parent: a
        /// non-empty element becomes the parent of the elements that follow, and its end tag moves
        /// back to its Parent. For example, a favnode A containing an empty favnode B adds A at the
        /// top and sets NodeLevel to A, then adds B under A. A's end tag then sets NodeLevel to
        /// A.Parent, which is null.
        /// </summary>
        public void ReadXmlObject(XmlReader reader)
        {
            try
            {
                // BeginUpdate and EndUpdate sit in try/finally, so the tree resumes drawing even
                // if the reader throws.
                treeViewFav.BeginUpdate();

                TreeNode NodeLevel = null;
                // The loop runs until the reader has no more input, not just to the end of the
                // XmlTag element.
                while (reader.Read())
                {
                    if (reader.IsStartElement(XmlNodeTag))
                    {
                        TreeNode favnode = new TreeNode();
                        // IsEmptyElement is read before the attribute loop because, once the
                        // reader moves onto an attribute, it reports false.
                        bool isEmptyElement = reader.IsEmptyElement;

                        int count = reader.AttributeCount;
                        if (count > 0)
                        {
                            for (int c = 0; c < count; c++)
                            {
                                reader.MoveToAttribute(c);
                                // Only "name" and "effect" are used, and other attributes are
                                // ignored. With no "effect" attribute, Tag stays null and the node
                                // loads as a folder.
                                switch (reader.Name)
                                {
                                    case "name":
                                        favnode.Text = reader.Value;
                                        break;

                                    case "effect":
                                        favnode.Tag = reader.Value;
                                        break;
                                }
                            }
                        }

                        // An element without a name is not added to the tree.
                        if (!string.IsNullOrEmpty(favnode.Text))
                        {
                            if (NodeLevel != null)
                                NodeLevel.Nodes.Add(favnode);
                            else
                                treeViewFav.Nodes.Add(favnode);
                        }

                        // Empty elements have no end tag, so only non-empty elements become the
                        // parent level.
                        if (!isEmptyElement)
                            NodeLevel = favnode;
                    }

                    else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == XmlNodeTag)
                        NodeLevel = NodeLevel.Parent;
                }
            }
            finally
            {
                treeViewFav.EndUpdate();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlTag);
            // The "Favorites" root is itself written as a favnode, so reading the file back
            // restores it. InitCollection then adds no second root.
            SaveFavNodes(treeViewFav.Nodes, writer);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes each node depth-first, nesting child elements inside the parent element before
        /// closing it. Folders get no "effect" attribute, which is how ReadXmlObject tells them
        /// apart from effects.
        /// </summary>
        void SaveFavNodes(TreeNodeCollection nodesCollection, XmlWriter writer)
        {
            for (int i = 0; i < nodesCollection.Count; i++)
            {
                TreeNode node = nodesCollection[i];
                writer.WriteStartElement(XmlNodeTag);
                writer.WriteAttributeString("name", node.Text);
                if (node.Tag != null)
                    writer.WriteAttributeString("effect", node.Tag.ToString());
                if (node.Nodes.Count > 0)
                    SaveFavNodes(node.Nodes, writer);
                writer.WriteEndElement();
            }

        }

        /// <summary>
        /// Blend, EdgeOnly and EdgeBlend disable the percent slider and its L and R labels. Every
        /// other mix type, including any value not listed, leaves them enabled because the flag
        /// starts true.
        /// </summary>
        private void EnableMixPercent()
        {
            bool EnableMixPercent = true;
            switch (rgbMix.MixType)
            {
                case MixType.Left:
                    EnableMixPercent = true;
                    break;
                case MixType.Right:
                    EnableMixPercent = true;
                    break;
                case MixType.Sum:
                    EnableMixPercent = true;
                    break;
                case MixType.Blend:
                    EnableMixPercent = false;
                    break;
                case MixType.Multiply:
                    EnableMixPercent = true;
                    break;
                case MixType.EdgeOnly:
                    EnableMixPercent = false;
                    break;
                case MixType.EdgeBlend:
                    EnableMixPercent = false;
                    break;

            }

            trackBarMixPercent.Enabled = EnableMixPercent;
            labelPctL.Enabled = EnableMixPercent;
            labelPctR.Enabled = EnableMixPercent;

        }
        private void comboBoxMixType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (rgbMix != null)
            {
                // The selected index is cast straight to MixType. This relies on the items being
                // the enum names in value order, as filled by the constructor.
                rgbMix.MixType = (MixType)comboBoxMixType.SelectedIndex;
            }
            EnableMixPercent();

        }

        // set new mix percentage
        private void trackBarMixPercent_Scroll(object sender, EventArgs e)
        {
            // The slider range is 0 to 100, so MixPercent receives a whole-number percentage.
            if (rgbMix != null)
                rgbMix.MixPercent = trackBarMixPercent.Value;
        }

        private void comboBoxPreview_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 after LoadPreviews clears the items, so that case is ignored.
            if (comboBoxPreview.SelectedIndex < 0)
                return;

            InitPropList();
        }

        /// <summary>
        /// Lists only the Pixel-sequenced props of the named preview, followed by all of its prop
        /// groups. comboBoxProp is Sorted, so the shown order follows each item's text. If the
        /// preview is not found, the list stays empty.
        /// </summary>
        private void InitPropList()
        {
            comboBoxProp.Items.Clear();
            var previewClass = SharedObjects.previews.FindByName(comboBoxPreview.Text);
            if (previewClass != null)
            {
                var props = previewClass.props.ObjecList().Where(item => item.SequenceMethod == PropSequenceMethod.Pixel).OrderBy(item => item.Name);
                comboBoxProp.Items.AddRange(props.ToArray());
                comboBoxProp.Items.AddRange(previewClass.propGroups.ObjecList().ToArray());
            }

            // update effects
            var FormEnabled = comboBoxProp.Items.Count > 0;
            if (FormEnabled)
            {
                // Selecting the first item raises comboBoxProp_SelectedIndexChanged, which points
                // rgbMix at that prop or group.
                comboBoxProp.SelectedIndex = 0;
            }
            else
                InfoText = "No Props - effect generation disabled";
            // With no props, both settings panels are disabled so no effect can be edited.
            effectSettingsLeft.Enabled = FormEnabled;
            effectSettingsRight.Enabled = FormEnabled;

        }

        private void comboBoxProp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProp.SelectedIndex < 0)
                return;

            // Locks the same object as DoTick, so a tick never runs while the prop is being
            // switched.
            lock (rgbMix)
            {
                rgbMix.PropOrGroup = (IPropOrGroup)comboBoxProp.SelectedItem;
                // Pulls the prop's stored bulb size into the slider, which must fall in its range:
                // Minimum is 1 and Maximum is the TrackBar default of 10. Setting Value does not
                // raise Scroll, so nothing is written back.
                trackBarBulbSize.Value = rgbMix.PropOrGroup.EffectBulbSize;
            }
        }

        /// <summary>
        /// Refills the preview list and selects the first preview, which cascades through
        /// InitPropList to the prop selection. With an empty array nothing is selected and
        /// InitPropList does not run.
        /// </summary>
        public void LoadPreviews(string[] previewArray)
        {
            comboBoxPreview.Items.Clear();
            comboBoxProp.Items.Clear();
            comboBoxPreview.Items.AddRange(previewArray);
            if (comboBoxPreview.Items.Count > 0)
                comboBoxPreview.SelectedIndex = 0;
        }

        public bool ShowCancel
        {
            get { return buttonCancel.Visible; }

            // Visibility also decides whether buttonSave_Click rejects a form with no effect
            // chosen.
            set { buttonCancel.Visible = value; }
        }

        private void trackBarSparkle_Scroll(object sender, EventArgs e)
        {
            // The slider range is 0 to 100.
            if (rgbMix != null)
                rgbMix.Sparkle = trackBarSparkle.Value;
        }

        private void buttonSwap_Click(object sender, EventArgs e)
        {
            rgbMix.SwapEffects();
            // Both panels are refreshed so they show the swapped effects.
            effectSettingsLeft.UpdateUI();
            effectSettingsRight.UpdateUI();
        }


        public string GetEffectString()
        {
            // Produces the same string format that favourites store in Tag and that LoadEffect
            // parses.
            return rgbMix.Parms2String();
        }

        /// <summary>
        /// Empty strings are ignored. Double-clicking a favourite passes -1 as the duration.
        /// </summary>
        public void LoadEffect(string effectString, long newDuration)
        {
            if (String.IsNullOrEmpty(effectString))
                return;

            Trace.WriteLine("LoadEffect start: " + newDuration);
            rgbMix.String2Parms(effectString, 0, newDuration);
            effectSettingsLeft.UpdateUI();
            effectSettingsRight.UpdateUI();
            // Setting SelectedIndex does not raise SelectionChangeCommitted, so EnableMixPercent
            // is called explicitly at the end.
            comboBoxMixType.SelectedIndex = (int)rgbMix.MixType;
            trackBarMixPercent.Value = rgbMix.MixPercent;
            trackBarSparkle.Value = rgbMix.Sparkle;
            // The brightness value is set before the mode because changing the mode index raises
            // comboBoxBrighnessMode_SelectedIndexChanged. That handler writes the slider value
            // back into rgbMix, so the slider must already hold the loaded value.
            trackBarBrightness.Value = rgbMix.BrightnessModeValue;
            comboBoxBrighnessMode.SelectedIndex = (int)rgbMix.BrightnessMode;
            EnableMixPercent();
          
        }

        /// <summary>
        /// On an effect node, asks before overwriting its Tag with the current parameters. On a
        /// folder node, adds a new effect child under it, named through InputBox with
        /// rgbMix.ShortName() as the default. For example, entering "  Fire " stores a node named
        /// "Fire".
        /// </summary>
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFav.SelectedNode;
            if (node == null)
            {
                MessageBox.Show("Parent folder is not selected!", "Error");
                return;
            }

            // save settings
            if (node.Tag != null)
            {
                if (MessageBox.Show("Overwrite " + node.Text + "?", "Overwrite Effect", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    node.Tag = rgbMix.Parms2String();
                }
            }

            // add new node
            else
            {
                string s;
                if (InputBox.ShowDialog("Create new favorite", "Enter name", rgbMix.ShortName(), out s) == DialogResult.Cancel)
                    return;

                if (String.IsNullOrEmpty(s) || s.Trim().Length == 0)
                {
                    MessageBox.Show("Name cannot be empty!", "Error");
                    return;
                }

                var favnode = new TreeNode(s.Trim());
                favnode.Tag = rgbMix.Parms2String();
                node.Nodes.Add(favnode);
            }
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFav.SelectedNode;
            if (node == null)
            {
                MessageBox.Show("No node is selected!", "Error");
                return;
            }

            // Every top-level node has a null Parent, so none of them can be deleted. Removing a
            // folder also removes everything under it.
            if (node.Parent == null)
            {
                MessageBox.Show("Cannot delete the root node!", "Error");
                return;
            }

            if (MessageBox.Show("Delete " + node.Text + "?",
                                "Confirm", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return;
            }
            node.Remove();
        }

        private void toolStripButtonNewFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFav.SelectedNode;
            if (node == null)
            {
                MessageBox.Show("Parent folder is not selected!", "Error");
                return;
            }
            // Only nodes with a null Tag count as folders.
            if (node.Tag != null)
            {
                MessageBox.Show("Selected item is not a folder!", "Error");
                return;
            }
            string s;
            if (InputBox.ShowDialog("Create new folder", "Enter folder name", "New folder", out s) == DialogResult.Cancel)
                return;

            if (String.IsNullOrEmpty(s) || s.Trim().Length == 0)
            {
                MessageBox.Show("Name cannot be empty!", "Error");
                return;
            }

            // Adding by text creates a node with a null Tag, so the new entry is itself a folder.
            node.Nodes.Add(s.Trim());
        }

        private void toolStripButtonRename_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFav.SelectedNode;
            if (node == null)
            {
                MessageBox.Show("No node is selected!", "Error");
                return;
            }

            string s;
            // Any node can be renamed, including the root. The current name is offered as the
            // default.
            if (InputBox.ShowDialog("Rename Item", "Enter new name", node.Text, out s) == DialogResult.Cancel)
                return;

            if (String.IsNullOrEmpty(s) || s.Trim().Length == 0)
            {
                MessageBox.Show("Name cannot be empty!", "Error");
                return;
            }

            node.Text = s.Trim();
        }

        private void treeViewFav_DoubleClick(object sender, EventArgs e)
        {
            TreeNode node = treeViewFav.SelectedNode;

            // if effect, load it
            if (node != null && node.Tag != null)
                LoadEffect(node.Tag.ToString(), -1);
        }

        /// <summary>
        /// Walks up the ancestors of node2 and returns true when node1 is one of them. For example,
        /// with Root → A → B, ContainsNode(A, B) finds B.Parent equal to A and returns true.
        /// ContainsNode(B, A) reaches Root, whose Parent is null, and returns false.
        /// </summary>
        private bool ContainsNode(TreeNode node1, TreeNode node2)
        {
            //check the parent node of the second node.
            if (node2.Parent == null) return false;
            if (node2.Parent.Equals(node1)) return true;

            //If the parent node is not null or equal to the first node, 
            //call the ContainsNode method recursively using the parent of 
            //the second node.
            return ContainsNode(node1, node2.Parent);
        }

        private void treeViewFav_DragOver(object sender, DragEventArgs e)
        {
            Point targetPoint = treeViewFav.PointToClient(new Point(e.X, e.Y));
            // Folders under the cursor are selected as the user drags over them. Effect nodes
            // leave the selection as it is.
            TreeNode dragToNode = treeViewFav.GetNodeAt(targetPoint);

            // if folder, select it
            if (dragToNode != null && dragToNode.Tag == null)
                treeViewFav.SelectedNode = dragToNode;
        }

        private void treeViewFav_DragEnter(object sender, DragEventArgs e)
        {
            // allow either, force drop action (move or copy) in drag drop
            e.Effect = e.AllowedEffect;
        }

        // save the selected node for Drag and Drop 
        private void treeViewFav_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // A left-button drag offers a move and a right-button drag offers a copy. DragEnter
            // accepts whichever was offered, and that choice then decides the branch taken in
            // DragDrop.
            if (e.Button == MouseButtons.Left)
                DoDragDrop(e.Item, DragDropEffects.Move);
            else if (e.Button == MouseButtons.Right)
                DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        private void treeViewFav_DragDrop(object sender, DragEventArgs e)
        {
            Point targetPoint = treeViewFav.PointToClient(new Point(e.X, e.Y));
            TreeNode dragToNode = treeViewFav.GetNodeAt(targetPoint);
            // The drop is refused when the target is an effect, the dragged node itself, or one of
            // its descendants. This keeps a folder from being moved inside itself.
            TreeNode dragFromNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            // Confirm that the node at the point of the drop exists and it is not a LEAF and
            // it is not the node being moved or one of its children
            if (dragToNode != null && dragFromNode != null && dragToNode.Tag == null && !dragFromNode.Equals(dragToNode) && !ContainsNode(dragFromNode, dragToNode))
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    // It is okay to move the nodes now, update connections
                    dragFromNode.Remove();
                    // The node is removed first because a TreeNode can belong to only one
                    // collection at a time.
                    dragToNode.Nodes.Add(dragFromNode);
                }
                else if (e.Effect == DragDropEffects.Copy)
                {
                    // copy the nodes
                    dragToNode.Nodes.Add((TreeNode)dragFromNode.Clone());

                }

                // Make sure the dragToNode is expanded
                dragToNode.Expand();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The check applies only while Cancel is shown. Resetting DialogResult to None
            // overrides the OK result on buttonSave, so the form stays open.
            if (buttonCancel.Visible && effectSettingsLeft.IsNone && effectSettingsRight.IsNone)
            {
                MessageBox.Show("No effect selected!", "Error", MessageBoxButtons.OK);
                // don't use this form if nothing is selected.
                this.DialogResult = DialogResult.None;
            }

        }

        /// <summary>
        /// Normal hides the brightness slider. The other modes show it with a label for what it
        /// controls. Any other value keeps the slider visible with its last label.
        /// </summary>
        private void comboBoxBrighnessMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            MixBrightnessMode mode = (MixBrightnessMode)comboBoxBrighnessMode.SelectedIndex;
            var enableBrightness = true;
            switch (mode)
            {
                case MixBrightnessMode.Normal:
                    enableBrightness = false;
                    break;

                case MixBrightnessMode.Brightness:
                    labelBrightness.Text = "Brightness";
                    break;

                case MixBrightnessMode.StrobeSpeed:
                    labelBrightness.Text = "Strobe\nSpeed";
                    break;

                case MixBrightnessMode.FadeSpeed:
                    labelBrightness.Text = "Fade\nSpeed";
                    break;
            }
            labelBrightness.Visible = enableBrightness;
            trackBarBrightness.Visible = enableBrightness;

            rgbMix.BrightnessMode = mode;
            // The current slider value (0 to 20) is sent along with the mode, so a mode switch
            // takes effect without moving the slider.
            rgbMix.BrightnessModeValue = trackBarBrightness.Value;
        }

        private void trackBarBrightness_Scroll(object sender, EventArgs e)
        {
            rgbMix.BrightnessModeValue = trackBarBrightness.Value;
        }

        private void buttonRestart_Click(object sender, EventArgs e)
        {
            rgbMix.Restart();
        }

        private void FormEffectSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            Trace.WriteLine("FormEffectSettings_FormClosed()");
        }

        private void FormEffectSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            Trace.WriteLine("FormEffectSettings_FormClosing()");
            // When CommClient is enabled, its lights are switched off as the form closes.
            if (CommClient.Enabled)
            {
                CommClient.LightsOff();
            }

        }

        // on scroll, set new size
        private void trackBarBulbSize_Scroll(object sender, EventArgs e)
        {
            // Writes the new size to the current prop. This does nothing before a prop has been
            // selected.
            if (rgbMix != null && rgbMix.PropOrGroup != null)
                rgbMix.PropOrGroup.EffectBulbSize = trackBarBulbSize.Value;
        }
    }
}
