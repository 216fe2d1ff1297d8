/*
 * Shows one XSL file in a text editor control and writes it back: the path given to the
 * constructor is loaded when the form loads, and Save writes the editor's text to that same path.
 */
using System;

namespace WordBibliographyAddin
{
    public partial class XSLEditorForm : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private string fileName;

        public XSLEditorForm()
        {
            InitializeComponent();
            this.Text = Utils.TranslateText(this.Text);
        }

        public XSLEditorForm(string fileToLoad)
            : this()
        {
            fileName = fileToLoad;
        }

        private void XSLEditorForm_Load(object sender, EventArgs e)
        {
            txtEditor.LoadFile(fileName);
            btnSave.Text = Utils.TranslateText("Save");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            txtEditor.SaveFile(fileName);
        }
    }
}
