// Stand-in for ICSharpCode.TextEditor, which no registry here serves: a multi-line text box that
// loads and saves a file, with the display settings the add-in's designer sets.
using System.IO;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document
{
    public enum LineViewerStyle
    {
        None,
        FullRow
    }
}

namespace ICSharpCode.TextEditor
{
    public class TextEditorControl : TextBox
    {
        public TextEditorControl()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            AcceptsTab = true;
        }

        public Document.LineViewerStyle LineViewerStyle { get; set; }
        public bool ShowEOLMarkers { get; set; }
        public bool ShowHRuler { get; set; }
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool ShowVRuler { get; set; }

        public void LoadFile(string fileName) => Text = File.ReadAllText(fileName);

        public void SaveFile(string fileName) => File.WriteAllText(fileName, Text);
    }
}
