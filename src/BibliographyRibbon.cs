/*
 * Adds two ribbon groups to Word. One group copies or edits XSL bibliography style files, and the
 * other moves bibliography sources between BibTeX files and Word's source list. On load, every
 * button and group text is replaced by its translation from Utils.TranslateText, and the two style
 * buttons are enabled only when Utils.HasAdminPrivileges returns true. Import parses a .bib file,
 * builds one b:Source XML fragment per entry and hands each fragment to Word. Export reads each
 * Word source's XML by plain text search and writes BibTeX @article blocks, mapping the same ten
 * fields back, including the pairing of BibTeX "review" with Word's Issue element.
 */
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using bibtex.parser;
using bibtex.dom;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;

namespace WordBibliographyAddin
{
    public partial class BibliographyRibbon : RibbonBase
    {
        internal RibbonGroup grpStyles;
        internal RibbonButton btnAddStyle;
        internal RibbonButton btnEditStyle;
        internal RibbonGroup grpSources;
        internal RibbonButton btnImportSources;
        internal RibbonButton btnExportSources;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base class needs the ribbon factory from Globals, and InitializeComponent must run
        /// before the Load and click handlers touch the button and group fields above.
        /// </summary>
        public BibliographyRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the label, description, supertip and screentip of each of the four buttons, and
        /// the label of both groups, with the text Utils.TranslateText returns for the current
        /// value.
        /// </summary>
        private void BibliographyRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            btnAddStyle.Label = Utils.TranslateText(btnAddStyle.Label);
            btnAddStyle.Description = Utils.TranslateText(btnAddStyle.Description);
            btnAddStyle.SuperTip = Utils.TranslateText(btnAddStyle.SuperTip);
            btnAddStyle.ScreenTip = Utils.TranslateText(btnAddStyle.ScreenTip);

            btnEditStyle.Label = Utils.TranslateText(btnEditStyle.Label);
            btnEditStyle.Description = Utils.TranslateText(btnEditStyle.Description);
            btnEditStyle.SuperTip = Utils.TranslateText(btnEditStyle.SuperTip);
            btnEditStyle.ScreenTip = Utils.TranslateText(btnEditStyle.ScreenTip);

            btnImportSources.Label = Utils.TranslateText(btnImportSources.Label);
            btnImportSources.Description = Utils.TranslateText(btnImportSources.Description);
            btnImportSources.SuperTip = Utils.TranslateText(btnImportSources.SuperTip);
            btnImportSources.ScreenTip = Utils.TranslateText(btnImportSources.ScreenTip);

            btnExportSources.Label = Utils.TranslateText(btnExportSources.Label);
            btnExportSources.Description = Utils.TranslateText(btnExportSources.Description);
            btnExportSources.SuperTip = Utils.TranslateText(btnExportSources.SuperTip);
            btnExportSources.ScreenTip = Utils.TranslateText(btnExportSources.ScreenTip);

            grpStyles.Label = Utils.TranslateText(grpStyles.Label);
            grpSources.Label = Utils.TranslateText(grpSources.Label);

            // Adding copies into Word's styles folder and editing opens a dialog there, so both
            // style buttons follow the same admin check.
            btnAddStyle.Enabled = Utils.HasAdminPrivileges();
            btnEditStyle.Enabled = btnAddStyle.Enabled;
        }

        /// <summary>
        /// The button stays disabled while the two modal dialogs are open. DoEvents lets the ribbon
        /// repaint the changed enabled state before the dialog blocks the thread, and again after
        /// it is re-enabled.
        /// </summary>
        private void btnEditStyle_Click(object sender, RibbonControlEventArgs e)
        {
            btnEditStyle.Enabled = false;
            System.Windows.Forms.Application.DoEvents();

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Utils.TranslateText("Edit Bibliography Style");
                dlg.AddExtension = true;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "xsl";
                dlg.Filter = "XSL Files (*.xsl)|*.xsl";
                dlg.InitialDirectory = Utils.GetWordBibliographyStylesFolder();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The editor form loads the chosen file when it opens and writes back to the
                    // same path on Save; the using block disposes it once the modal dialog closes.
                    using (XSLEditorForm editor = new XSLEditorForm(dlg.FileName))
                    {
                        editor.ShowDialog();
                    }
                }
            }

            btnEditStyle.Enabled = true;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Drops line breaks and BibTeX braces, then escapes the five XML special characters so the
        /// value can sit inside an element. For example "{Smith} &amp; Co\n" becomes "Smith
        /// &amp;amp; Co". Export's HtmlDecode turns the escapes back.
        /// </summary>
        private string CleanText(string txt)
        {
            return System.Security.SecurityElement.Escape(txt.Replace("\n", "").Replace("\r", "").Replace("{", "").Replace("}", ""));
        }

        private void btnImportSource_Click(object sender, RibbonControlEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Utils.TranslateText("Import Bibliography Sources");
                dlg.AddExtension = true;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "bib";
                dlg.Filter = "BibTeX Files (*.bib)|*.bib";
                dlg.InitialDirectory = Utils.GetWordBibliographyStylesFolder();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    BibtexFile bibtex = new BibtexFile();
                    // The parser fills the BibtexFile in place; its entries are then read back as
                    // a Java-style list.
                    BibtexParser parser = new BibtexParser(false);
                    parser.parse(bibtex, dlg.FileName);
                    // Counts only sources that Word accepted, so the final message can show fewer
                    // than the entries in the file.
                    long count = 0;

                    java.util.List entries = bibtex.getEntries();
                    // The Java list is walked by index with size and get, and that same index goes
                    // into each tag, so tag numbers may skip over non-entry nodes.
                    for (int i = 0; i < entries.size(); i++)
                    {
                        // Xml fragment string to be added into WordApplication.Instance.Bibliography.Sources
                        string xmlStr = "<b:Source xmlns:b=\"http://schemas.microsoft.com/office/word/2004/10/bibliography\">";

                        // The list can also hold nodes that are not entries; the cast to
                        // BibtexEntry skips those.
                        BibtexEntry entry = entries.get(i) as BibtexEntry;
                        if (entry != null)
                        {
                            BibtexAbstractValue value = null;

                            // The tag comes from the clock down to hundredths of a second and the
                            // entry's position in the file, so each tag of an import is unique.
                            xmlStr += "<b:Tag>Bib" + DateTime.Now.ToString("yyyyMMddHmmssff") + "_" + i + "</b:Tag>";
                            // The whole author field goes into one Last element and First stays
                            // empty. For example "Knuth, Donald and Lamport, Leslie" becomes a
                            // single Last value with all names in it.
                            value = entry.getFieldValue("author"); if (value != null) xmlStr += "<b:Author><b:Author><b:NameList><b:Person><b:Last>" + CleanText(value.toString()) + "</b:Last><b:First></b:First></b:Person></b:NameList></b:Author></b:Author>";
                            value = entry.getFieldValue("title"); if (value != null) xmlStr += "<b:Title>" + CleanText(value.toString()) + "</b:Title>";
                            value = entry.getFieldValue("journal"); if (value != null) xmlStr += "<b:JournalName>" + CleanText(value.toString()) + "</b:JournalName>";
                            value = entry.getFieldValue("year"); if (value != null) xmlStr += "<b:Year>" + CleanText(value.toString()) + "</b:Year>";
                            value = entry.getFieldValue("month"); if (value != null) xmlStr += "<b:Month>" + CleanText(value.toString()) + "</b:Month>";
                            value = entry.getFieldValue("city"); if (value != null) xmlStr += "<b:City>" + CleanText(value.toString()) + "</b:City>";
                            value = entry.getFieldValue("publisher"); if (value != null) xmlStr += "<b:Publisher>" + CleanText(value.toString()) + "</b:Publisher>";
                            value = entry.getFieldValue("volume"); if (value != null) xmlStr += "<b:Volume>" + CleanText(value.toString()) + "</b:Volume>";
                            // BibTeX "review" is stored as Word's Issue, and export writes Issue
                            // back as "review", so the pair survives a round trip.
                            value = entry.getFieldValue("review"); if (value != null) xmlStr += "<b:Issue>" + CleanText(value.toString()) + "</b:Issue>";
                            value = entry.getFieldValue("pages"); if (value != null) xmlStr += "<b:Pages>" + CleanText(value.toString()) + "</b:Pages>";

                            xmlStr += "</b:Source>";

                            // A source that Word rejects is reported with Word's message; the loop
                            // goes on to the next entry.
                            try
                            {
                                // Word parses the fragment itself; malformed XML or a rejected
                                // source throws here and lands in the catch below.
                                WordApplication.Instance.Bibliography.Sources.Add(xmlStr);
                                count++;
                            }
                            catch (Exception exc) { Utils.ShowKryptonDialog("An error has occurred", exc.Message, MessageBoxIcon.Error); }
                        }
                    }

                    // The count is passed for the {0} placeholder of the message.
                    Utils.ShowKryptonDialog("Imported Sources", "A total of {0} bibliography sources are imported.", MessageBoxIcon.Information, count);
                }
            }
        }

        private void btnExportSources_Click(object sender, RibbonControlEventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = Utils.TranslateText("Export Bibliography Sources");
                dlg.AddExtension = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "bib";
                dlg.Filter = "BibTeX Files (*.bib)|*.bib";
                dlg.InitialDirectory = Utils.GetWordBibliographyStylesFolder();
                dlg.FileName = "bibliography-sources";
                // With no overwrite prompt and File.CreateText truncating an existing file,
                // choosing an existing file replaces its contents without asking.
                dlg.OverwritePrompt = false;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();
                    // Each source's XML is searched as text. IndexOf finds only the first
                    // occurrence of each element, so when a source holds several persons, just the
                    // first Last and First are exported.
                    foreach (Source src in WordApplication.Instance.Bibliography.Sources)
                    {
                        string xml = src.XML;
                        int sIndex = 0, eIndex = 0;

                        // The offset 7 is the length of "<b:Tag>". For example, in
                        // "<b:Tag>Bib1</b:Tag>" the start index is 0 and the end index is 11,
                        // giving Substring(7, 4) = "Bib1". Without a tag the block opens as
                        // "@article{," with an empty key.
                        sIndex = xml.IndexOf("<b:Tag>");
                        eIndex = xml.IndexOf("</b:Tag>");
                        sb.Append("@article{");
                        if (sIndex != -1)
                            sb.AppendLine(System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 7, eIndex - sIndex - 7)) + ",");
                        else
                            sb.AppendLine(",");

                        // The offset 8 is the length of "<b:Last>". First is appended after a
                        // comma, so a source imported by this ribbon, whose First is empty,
                        // exports as "author = {Smith,},".
                        sIndex = xml.IndexOf("<b:Last>");
                        eIndex = xml.IndexOf("</b:Last>");
                        if (sIndex != -1)
                        {
                            string author = System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 8, eIndex - sIndex - 8));
                            sIndex = xml.IndexOf("<b:First>");
                            eIndex = xml.IndexOf("</b:First>");
                            if (sIndex != -1) author += "," + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 9, eIndex - sIndex - 9));
                            sb.AppendLine("author = {" + author + "},");
                        }

                        // Each field repeats the same pattern: the added constant is the opening
                        // tag's length, 9 for "<b:Title>", and HtmlDecode reverses the escaping
                        // done on import, so "&amp;" becomes "&".
                        sIndex = xml.IndexOf("<b:Title>");
                        eIndex = xml.IndexOf("</b:Title>");
                        if (sIndex != -1) sb.AppendLine("title = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 9, eIndex - sIndex - 9)) + "},");

                        // 15 is the length of "<b:JournalName>".
                        sIndex = xml.IndexOf("<b:JournalName>");
                        eIndex = xml.IndexOf("</b:JournalName>");
                        if (sIndex != -1) sb.AppendLine("journal = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 15, eIndex - sIndex - 15)) + "},");

                        sIndex = xml.IndexOf("<b:Month>");
                        eIndex = xml.IndexOf("</b:Month>");
                        if (sIndex != -1) sb.AppendLine("month = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 9, eIndex - sIndex - 9)) + "},");

                        sIndex = xml.IndexOf("<b:City>");
                        eIndex = xml.IndexOf("</b:City>");
                        if (sIndex != -1) sb.AppendLine("city = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 8, eIndex - sIndex - 8)) + "},");

                        sIndex = xml.IndexOf("<b:Year>");
                        eIndex = xml.IndexOf("</b:Year>");
                        if (sIndex != -1) sb.AppendLine("year = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 8, eIndex - sIndex - 8)) + "},");

                        sIndex = xml.IndexOf("<b:Publisher>");
                        eIndex = xml.IndexOf("</b:Publisher>");
                        if (sIndex != -1) sb.AppendLine("publisher = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 13, eIndex - sIndex - 13)) + "},");

                        sIndex = xml.IndexOf("<b:Volume>");
                        eIndex = xml.IndexOf("</b:Volume>");
                        if (sIndex != -1) sb.AppendLine("volume = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 10, eIndex - sIndex - 10)) + "},");

                        // Word's Issue is written under the BibTeX name "review" to mirror the
                        // import mapping.
                        sIndex = xml.IndexOf("<b:Issue>");
                        eIndex = xml.IndexOf("</b:Issue>");
                        if (sIndex != -1) sb.AppendLine("review = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 9, eIndex - sIndex - 9)) + "},");

                        sIndex = xml.IndexOf("<b:Pages>");
                        eIndex = xml.IndexOf("</b:Pages>");
                        if (sIndex != -1) sb.AppendLine("pages = {" + System.Net.WebUtility.HtmlDecode(xml.Substring(sIndex + 9, eIndex - sIndex - 9)) + "},");

                        // Every field line and every entry closes with a trailing comma, the last
                        // ones included.
                        sb.AppendLine("},");
                    }

                    // The whole text is built first and written in one go once every source has
                    // been read.
                    using (StreamWriter sw = File.CreateText(dlg.FileName))
                    {
                        sw.WriteLine(sb.ToString());
                    }

                    // The number shown is the size of Word's source list, which equals the number
                    // of blocks written because the loop visits each source.
                    Utils.ShowKryptonDialog("Exported Sources", "A total of {0} bibliography sources are exported.", MessageBoxIcon.Information, WordApplication.Instance.Bibliography.Sources.Count);
                }
            }
        }

        /// <summary>
        /// Unlike editing, this handler disables the button without DoEvents, so the disabled state
        /// may not repaint before the dialog opens.
        /// </summary>
        private void btnAddStyle_Click(object sender, RibbonControlEventArgs e)
        {
            btnAddStyle.Enabled = false;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Utils.TranslateText("Import Bibliography Style");
                dlg.AddExtension = true;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "xsl";
                dlg.Filter = "XSL Files (*.xsl)|*.xsl";
                dlg.InitialDirectory = Utils.GetWordBibliographyStylesFolder();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only the file name is kept, so the copy lands in Word's styles folder under
                    // the same name, and the overwrite flag replaces any style file already there
                    // with that name.
                    string destination = Path.GetFileName(dlg.FileName);
                    destination = Path.Combine(Utils.GetWordBibliographyStylesFolder(), destination);
                    try
                    {
                        File.Copy(dlg.FileName, destination, true);
                        // The restart notice is shown only after the copy succeeds; a failed copy
                        // reports the exception's message instead.
                        Utils.ShowKryptonDialog("Restart Microsoft Word", "In order for your changes to take effect, please restart Microsoft Word.", MessageBoxIcon.Information);
                    }
                    catch (Exception exc)
                    {
                        Utils.ShowKryptonDialog("An error has occurred", exc.Message, MessageBoxIcon.Error);
                    }
                }
            }

            btnAddStyle.Enabled = true;
        }
    }
}
