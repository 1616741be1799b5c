/*
 * Lets the user pick an xLights 3 XML file, keeps it in xLightsXML and fills a grid with one row
 * per model column of its first row, each offering the Preview's Pixel Editor prop and group
 * names. Preview has to be set before the file is browsed, or each drop-down offers only the empty
 * choice. After the dialog closes, callers read xLightsXML and GetMapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ZenteTro;

namespace SelroVo
{
    /// <summary>
    /// Import from xLights 3: opens an xLights 3 sequence (rows "tr" of cells "td"; the first row names the columns:
    /// start time, label, then one column per xLights model) and maps its model columns to the preview's Pixel Editor props
    /// </summary>
    public partial class FormXlightsImport : Form
    {
        /// <summary>
        /// The empty first choice of each drop-down; rows left on it are skipped by GetMapping.
        /// </summary>
        private const string NoProp = "";

        public FormXlightsImport()
        {
            InitializeComponent();
        }

        public PreviewClass Preview { get; set; }

        public XDocument xLightsXML { get; private set; }

        /// <summary>xLights column index to the name of the Pixel Editor prop it goes to, for the mapped columns</summary>
        public Dictionary<int, string> GetMapping()
        {
            // Commits a drop-down still being edited, so its choice is included in the mapping.
            dataGridViewMapping.EndEdit();
            Dictionary<int, string> mapping = new Dictionary<int, string>();
            foreach (DataGridViewRow row in dataGridViewMapping.Rows)
            {
                string propName = row.Cells[ColumnProp.Index].Value as string;
                if (!String.IsNullOrEmpty(propName))
                {
                    // Each row's Tag holds its column index, set in LoadXlightsFile. The grid is
                    // cleared before rows are added and each column gets one row, so Add meets no
                    // duplicate key.
                    mapping.Add((int)row.Tag, propName);
                }
            }
            return mapping;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "xLights 3 sequences (*.xml)|*.xml|All files (*.*)|*.*";
                openFileDialog.Title = "Open xLights 3 Sequence";
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadXlightsFile(openFileDialog.FileName);
                }
            }
        }

        private void LoadXlightsFile(string filename)
        {
            XDocument xmldoc;
            try
            {
                xmldoc = XDocument.Load(filename);
            }
            catch (Exception ex)
            {
                // On a load failure, the earlier file name, grid rows and xLightsXML stay as they
                // were.
                MessageBox.Show(this, ex.Message, "xLights Import");
                return;
            }

            xLightsXML = xmldoc;
            textBoxFile.Text = filename;

            List<string> propNames = new List<string>() { NoProp };
            if (Preview != null)
            {
                propNames.AddRange(Preview.props.ObjecList().Where(p => p.SequenceMethod == PropSequenceMethod.PixelEditor).Select(p => p.Name));
                propNames.AddRange(Preview.propGroups.ObjecList().Where(g => g.SequenceMethod == PropSequenceMethod.PixelEditor).Select(g => g.Name));
            }
            ColumnProp.Items.Clear();
            ColumnProp.Items.AddRange(propNames.ToArray());

            dataGridViewMapping.Rows.Clear();
            // With no "tr" row the grid stays empty, though the file and prop list are already
            // set.
            XElement header = xmldoc.Root.Elements("tr").FirstOrDefault();
            if (header == null)
            {
                return;
            }
            List<XElement> cells = header.Elements("td").ToList();
            // Columns 0 and 1 are start time and label, so a header with 5 cells gives rows for
            // columns 2, 3 and 4.
            for (int col = 2; col < cells.Count; ++col)
            {
                string model = cells[col].Value.Trim();
                // A model whose name equals a listed prop or group name is preselected; otherwise
                // the row starts unmapped.
                int rowIdx = dataGridViewMapping.Rows.Add(model, propNames.Contains(model) ? model : NoProp);
                dataGridViewMapping.Rows[rowIdx].Tag = col;
            }
        }
    }
}
