/*
 * Lets the user choose the effect of one rgbEffectsClass generator, edit the six-entry colour
 * palette of its buffer and edit the current effect's writable e_ properties, writing each change
 * into the generator as it happens. UpdateUI fills the controls from the generator with m_Updating
 * set, so the change handlers fired during that load do not write the values back. The palette
 * rows are built once in the constructor, while the parameter rows are rebuilt by reflection each
 * time the effect changes. Named palettes are copied to and from SharedObjects.palettes as strings
 * through Palette2String and String2Palette.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FenbeVio;
using SelroVo;
using ZenteTro;

namespace SelroVoControls
{
    /// <summary>
    /// Edits one effect generator: the effect, its palette and its e_ parameters.
    /// Every change goes to the EffectGenerator at once; UpdateUI reloads the controls from it.
    /// </summary>
    public partial class PE_EffectSettings_Control : UserControl
    {
        private const int PaletteSize = 6;
        /// <summary>
        /// Fallback colours for palette slots the buffer has no entry for; index i fills slot i, so
        /// the array must hold at least PaletteSize colours.
        /// </summary>
        private static readonly Color[] DefaultColors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.White, Color.Black };

        /// <summary>
        /// Row i of the palette is checkBoxActive[i], buttonStartColor[i] and buttonEndColor[i];
        /// each colour is kept only as the button's BackColor.
        /// </summary>
        private readonly CheckBox[] checkBoxActive = new CheckBox[PaletteSize];
        private readonly Button[] buttonStartColor = new Button[PaletteSize];
        private readonly Button[] buttonEndColor = new Button[PaletteSize];

        // true while the controls are loaded from the generator
        private bool m_Updating;

        public PE_EffectSettings_Control()
        {
            InitializeComponent();

            string[] names = rgbEffectsClass.GetEffectNames();
            // The list is sorted so the effect drop-down is alphabetical no matter what order
            // GetEffectNames returns.
            Array.Sort(names);
            comboBoxEffect.Items.AddRange(names);

            for (int i = 0; i < PaletteSize; i++)
            {
                checkBoxActive[i] = new CheckBox { AutoSize = true, Margin = new Padding(3, 5, 0, 0) };
                checkBoxActive[i].CheckedChanged += palette_Changed;
                toolTip1.SetToolTip(checkBoxActive[i], "Use color " + (i + 1));

                buttonStartColor[i] = NewColorButton(new Padding(0, 2, 1, 0));
                toolTip1.SetToolTip(buttonStartColor[i], "Color " + (i + 1));

                buttonEndColor[i] = NewColorButton(new Padding(0, 2, 6, 0));
                toolTip1.SetToolTip(buttonEndColor[i], "End color " + (i + 1));

                // Adding the three controls in this order lays each slot out as checkbox, start
                // colour, end colour within the flow panel.
                flowLayoutPanelColors.Controls.Add(checkBoxActive[i]);
                flowLayoutPanelColors.Controls.Add(buttonStartColor[i]);
                flowLayoutPanelColors.Controls.Add(buttonEndColor[i]);
            }
        }

        private Button NewColorButton(Padding margin)
        {
            // UseVisualStyleBackColor is turned off so that BackColor, which holds the slot's
            // colour, is actually painted.
            var button = new Button { Size = new Size(20, 20), Margin = margin, FlatStyle = FlatStyle.Flat, UseVisualStyleBackColor = false };
            button.Click += colorButton_Click;
            return button;
        }

        public rgbEffectsClass EffectGenerator { get; set; }

        public bool IsNone
        {
            get { return EffectGenerator.IsNone(); }
        }

        public void UpdateUI()
        {
            // Blocks comboBoxEffect_SelectedIndexChanged, palette_Changed and SetParm while the
            // controls are filled, so loading never restarts the effect or rewrites the palette.
            m_Updating = true;
            comboBoxEffect.SelectedItem = EffectGenerator.CurrentEffectName;
            LoadPalette();
            LoadParms();
            m_Updating = false;
        }

        private void comboBoxEffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            var buffer = EffectGenerator.buffer;
            // The new effect is started over the same span the buffer already covers, from
            // StartTick to StartTick + ExpectedTicks; this must come before LoadParms, which reads
            // CurrentEffectObj.
            EffectGenerator.StartEffect((string)comboBoxEffect.SelectedItem, buffer.StartTick, buffer.StartTick + buffer.ExpectedTicks);
            EffectGenerator.ResetParms();
            // Writes the palette currently shown into the buffer again after the effect is
            // restarted.
            SavePalette();
            LoadParms();
        }

        #region Palette

        private void LoadPalette()
        {
            bool defaultsShown = false;
            for (int i = 0; i < PaletteSize; i++)
            {
                Color startColor, endColor;
                bool active;
                // A slot with no buffer entry gets its default colour as both start and end, and
                // only the first two slots are switched on; with an empty buffer, Red and Lime are
                // checked and the other four are not.
                if (!EffectGenerator.buffer.GetPaletteEntry(i, out startColor, out endColor, out active))
                {
                    startColor = endColor = DefaultColors[i];
                    active = i < 2;
                    defaultsShown = true;
                }
                checkBoxActive[i].Checked = active;
                buttonStartColor[i].BackColor = startColor;
                buttonEndColor[i].BackColor = endColor;
            }
            checkBoxStartEnd.Checked = EffectGenerator.buffer.StartEndColors;
            EnableEndColors();

            // the default colours shown become the generator's palette
            if (defaultsShown)
                SavePalette();
        }

        // the palette shown goes to the generator
        private void SavePalette()
        {
            var buffer = EffectGenerator.buffer;
            // The palette is cleared and rebuilt in slot order, so entry i of the buffer always
            // matches row i of the controls.
            buffer.ClearPalette();
            for (int i = 0; i < PaletteSize; i++)
                buffer.AddPaletteEntry(buttonStartColor[i].BackColor, buttonEndColor[i].BackColor, checkBoxActive[i].Checked);
            buffer.StartEndColors = checkBoxStartEnd.Checked;
        }

        private void EnableEndColors()
        {
            foreach (var button in buttonEndColor)
                button.Visible = checkBoxStartEnd.Checked;
        }

        private void palette_Changed(object sender, EventArgs e)
        {
            if (!m_Updating)
                SavePalette();
        }

        private void checkBoxStartEnd_CheckedChanged(object sender, EventArgs e)
        {
            EnableEndColors();
            // Runs after the visibility change so the new StartEndColors flag is written to the
            // buffer unless a load is in progress.
            palette_Changed(sender, e);
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            // Shared by every start and end button; the clicked button's BackColor is both the
            // dialog's starting colour and where the chosen colour is stored.
            var button = (Button)sender;
            colorDialog1.Color = button.BackColor;
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;

            button.BackColor = colorDialog1.Color;
            SavePalette();
        }

        private void comboBoxPalettes_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt each time it opens, so palettes saved since the last opening
            // appear.
            comboBoxPalettes.Items.Clear();
            comboBoxPalettes.Items.AddRange(SharedObjects.palettes.NameList().ToArray());
        }

        private void comboBoxPalettes_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var palette = SharedObjects.palettes.FindByName((string)comboBoxPalettes.SelectedItem);
            if (palette == null)
                return;

            // The named palette is copied into the buffer through its string form, and the
            // controls are then reloaded from the buffer with m_Updating set so the checkbox
            // events do not save in the middle of the load.
            EffectGenerator.buffer.String2Palette(palette.Palette2String());
            m_Updating = true;
            LoadPalette();
            m_Updating = false;
        }

        private void buttonSavePalette_Click(object sender, EventArgs e)
        {
            string s;
            // The prompt starts with the name shown in the palette combo box.
            if (InputBox.ShowDialog("Save palette", "Enter palette name", comboBoxPalettes.Text, out s) == DialogResult.Cancel)
                return;

            // Surrounding spaces are removed, so a name of only spaces counts as empty.
            s = s.Trim();
            if (s.Length == 0)
            {
                MessageBox.Show("Name cannot be empty!", "Error");
                return;
            }

            var palette = SharedObjects.palettes.FindByName(s);
            if (palette != null)
            {
                // Saving under an existing name replaces that palette's colours only if the user
                // agrees; otherwise a new palette with this name is added.
                if (MessageBox.Show("Overwrite " + palette.Name + "?", "Overwrite Palette", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
            }
            else
            {
                palette = new PaletteClass { Name = s };
                SharedObjects.palettes.Add(palette);
            }
            palette.String2Palette(EffectGenerator.buffer.Palette2String());

            // The list is refilled so that a newly added name exists in it before it is selected.
            comboBoxPalettes_DropDown(sender, e);
            comboBoxPalettes.SelectedItem = palette.Name;
        }

        #endregion

        #region Parameters

        // one row (name, control, value or browse button) for each e_ property of the current effect
        private void LoadParms()
        {
            tableLayoutPanelParms.SuspendLayout();
            while (tableLayoutPanelParms.Controls.Count > 0)
                tableLayoutPanelParms.Controls[0].Dispose();
            tableLayoutPanelParms.RowStyles.Clear();
            tableLayoutPanelParms.RowCount = 0;

            var effect = EffectGenerator.CurrentEffectObj;
            foreach (PropertyInfo pi in effect.GetType().GetProperties())
            {
                // Only writable properties whose names start with "e_" are shown, in the order
                // reflection returns them.
                if (pi.Name.StartsWith("e_") && pi.CanWrite)
                    AddParm(effect, pi);
            }

            tableLayoutPanelParms.ResumeLayout(true);
        }

        private void AddParm(EffectBaseClass effect, PropertyInfo pi)
        {
            object value = pi.GetValue(effect, null);
            Control control;
            Control extra = null;

            if (pi.PropertyType == typeof(int))
            {
                var range = (IntRange)Attribute.GetCustomAttribute(pi, typeof(IntRange));
                var trackBar = new TrackBar { AutoSize = false, Height = 24, TickStyle = TickStyle.None };
                trackBar.Minimum = RangeValue(range, "minValue");
                trackBar.Maximum = RangeValue(range, "maxValue");
                // One tenth of the range per page step, but never below 1; a range of 0 to 100
                // gives 10, and 0 to 5 gives 1.
                trackBar.LargeChange = Math.Max(1, (trackBar.Maximum - trackBar.Minimum) / 10);
                // The value is clamped into the track bar's range because TrackBar does not accept
                // a Value outside Minimum..Maximum.
                trackBar.Value = Math.Min(Math.Max((int)value, trackBar.Minimum), trackBar.Maximum);
                var label = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = value.ToString() };
                // Each handler is attached after the control's starting value is set, so building
                // a row does not write to the effect.
                trackBar.ValueChanged += (sender, e) =>
                {
                    label.Text = trackBar.Value.ToString();
                    SetParm(pi, trackBar.Value);
                };
                control = trackBar;
                extra = label;
            }
            else if (pi.PropertyType.IsEnum)
            {
                var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                comboBox.Items.AddRange(Enum.GetNames(pi.PropertyType));
                comboBox.SelectedItem = value.ToString();
                comboBox.SelectedIndexChanged += (sender, e) => SetParm(pi, Enum.Parse(pi.PropertyType, (string)comboBox.SelectedItem));
                control = comboBox;
            }
            else if (pi.PropertyType == typeof(bool))
            {
                var checkBox = new CheckBox { AutoSize = true, Checked = (bool)value };
                checkBox.CheckedChanged += (sender, e) => SetParm(pi, checkBox.Checked);
                control = checkBox;
            }
            else if (pi.PropertyType == typeof(decimal))
            {
                var numeric = new NumericUpDown { DecimalPlaces = 1, Maximum = 100000, Value = (decimal)value };
                numeric.ValueChanged += (sender, e) => SetParm(pi, numeric.Value);
                control = numeric;
            }
            else
            {
                // Every property type not matched above is edited as text, and its value is cast
                // to string.
                var textBox = new TextBox { Text = (string)value };
                textBox.TextChanged += (sender, e) => SetParm(pi, textBox.Text);
                control = textBox;

                // movie and picture files
                if (pi.Name.EndsWith("_File"))
                {
                    var button = new Button { Text = "...", Size = new Size(30, 23) };
                    // made on click: Mono writes its file dialog settings when one is made
                    button.Click += (sender, e) =>
                    {
                        using (var dialog = new OpenFileDialog())
                        {
                            dialog.Filter = pi.Name.Contains("Movie")
                                ? "AVI files (*.avi)|*.avi|All files (*.*)|*.*"
                                : "Image files|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files (*.*)|*.*";
                            dialog.FileName = textBox.Text;
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                                textBox.Text = dialog.FileName;
                        }
                    };
                    extra = button;
                }
            }

            // Each property adds one auto-sized row: its name in column 0, the editor in column 1
            // and an optional value label or browse button in column 2.
            int row = tableLayoutPanelParms.RowCount++;
            tableLayoutPanelParms.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            control.Dock = DockStyle.Fill;
            // The "e_" prefix is removed and underscores become spaces, so e_Movie_File shows as
            // "Movie File".
            tableLayoutPanelParms.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = pi.Name.Substring(2).Replace('_', ' ') }, 0, row);
            tableLayoutPanelParms.Controls.Add(control, 1, row);
            if (extra != null)
                tableLayoutPanelParms.Controls.Add(extra, 2, row);
        }

        // IntRange keeps its bounds in private fields
        private static int RangeValue(IntRange range, string fieldName)
        {
            // Reads minValue or maxValue from the attribute instance by reflection.
            return (int)typeof(IntRange).GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(range);
        }

        private void SetParm(PropertyInfo pi, object value)
        {
            if (!m_Updating)
                pi.SetValue(EffectGenerator.CurrentEffectObj, value, null);
        }

        #endregion
    }
}
