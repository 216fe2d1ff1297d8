/*
 * Drives each ribbon button from start to finish. RunInWord starts the add-in through
 * Host.Program.Start on a thread of its own, then Click presses a button and answers every window
 * that press opens, using a timer. RunInWord sets window and ribbon, which Click and the tests
 * read, so a test may use ribbon only inside the action it passes to RunInWord. Click records
 * message box captions in captions, and tests compare these after RunInWord returns to check which
 * messages appeared and in what order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace WordBibliographyAddin.Tests
{
    /// <summary>Each job started as a user starts it: Word's stand-in and the add-in started by the host, and a ribbon click.</summary>
    public class RibbonTests : IDisposable
    {
        /// <summary>
        /// A new random folder for each test, since xUnit builds a new instance per test; Start
        /// receives it, and the tests expect a Bibliography\Style folder beneath it once Start has
        /// run.
        /// </summary>
        private readonly string wordPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// Captions of every message box Click answered during one test, in the order they were
        /// answered, across all its clicks.
        /// </summary>
        private readonly List<string> captions = new List<string>();
        private Form window;
        private BibliographyRibbon ribbon;

        public void Dispose()
        {
            // Recursive, so styles and .bib files the jobs wrote are removed with the folder.
            Directory.Delete(wordPath, true);
        }

        /// <summary>Runs the test on a Windows Forms thread of its own, in the given UI culture, with the add-in started.</summary>
        private void RunInWord(Action test, string culture = "en-US")
        {
            // Set on the job's thread and read only after Join, which makes that write visible
            // here.
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // Exceptions that Windows Forms routes to ThreadException from this thread's
                // message loops, such as those inside modal dialogs, become the failure too, so an
                // error in a click handler or in the timer still fails the test.
                Application.ThreadException += (sender, e) => failure = e.Exception;
                try
                {
                    // Set before Start, so the ribbon already sees this culture when it loads; the
                    // translation test passes de-DE.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    window = Host.Program.Start(wordPath, out RibbonBase[] ribbons);
                    // Index 0 is the BibliographyRibbon that CreateRibbonObjects returns as its
                    // only entry.
                    ribbon = (BibliographyRibbon)ribbons[0];
                    window.Show();
                    test();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    // Runs even when the test fails; the null check covers a Start that threw
                    // before window was set.
                    window?.Close();
                }
            });
            // Windows Forms dialogs and Word's COM objects need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread, so a job stuck on an unanswered dialog cannot keep the test
            // process alive after the timeout.
            thread.IsBackground = true;
            thread.Start();
            // Waits at most one minute. A recorded failure is reported before a timeout, because a
            // thread that failed has also ended.
            bool ended = thread.Join(TimeSpan.FromMinutes(1));
            if (failure != null)
                throw new Exception("The job failed", failure);
            Assert.True(ended, "The job did not end");
        }

        /// <summary>
        /// Clicks the button and answers, from a timer, each window the job opens: a file dialog with the
        /// file name, typed from the home folder (Mono's dialog takes no name while its folder is missing),
        /// a message box with OK (its caption kept), any other form with onForm.
        /// </summary>
        private void Click(RibbonButton button, string fileName, Action<Form> onForm = null)
        {
            // Seeded with the main window so that window is never answered. HashSet.Add returns
            // false for a form already seen, so each form is handled once even though the timer
            // keeps firing while it stays open.
            var answered = new HashSet<Form> { window };
            // A Windows Forms timer ticks on this thread, inside the message loop of whatever
            // modal dialog the click has opened, which is how it reaches that dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot first, because answering a form can open or close other
                // forms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(answered.Add).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                        captions.Add(form.Text);
                    else if (form.GetType().Name == "DialogForm")
                    {
                        // Finds the places bar and clicks its Personal entry; that control's
                        // PerformClick is non-public, so it is called through reflection.
                        var places = form.Controls.Cast<Control>().Single(control => control.GetType().Name == "PopupButtonPanel");
                        var personal = places.Controls.Cast<Control>().Single(place => place.Text == "Personal");
                        personal.GetType().GetMethod("PerformClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(personal, null);
                        // The first combo box with DropDown style takes the name; the tests always
                        // pass full paths.
                        form.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                    }
                    else
                    {
                        // Other forms go to onForm, which must close them itself, and continue
                        // skips the AcceptButton click. With no onForm given, this call throws,
                        // and ThreadException turns that into the test's failure.
                        onForm(form);
                        continue;
                    }
                    // BeginInvoke posts the click, so this tick finishes its loop before the
                    // dialog closes and returns control to the job.
                    form.BeginInvoke((Action)form.AcceptButton.PerformClick);
                }
            };
            // Started before the click, because PerformClick blocks inside the dialogs the job
            // opens and returns only after they are all closed.
            timer.Start();
            ((Button)button.Control).PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void LoadTranslatesTheRibbonAndEnablesStylesForAdministrators()
        {
            RunInWord(() =>
            {
                // This ribbon never goes through Load, so it keeps the designer's English texts,
                // which serve as the baseline for comparison.
                var designed = new BibliographyRibbon();
                Assert.Equal("Formatvorlage hinzufügen", ribbon.btnAddStyle.Label);
                Assert.Equal("Quellen", ribbon.grpSources.Label);
                Assert.NotEqual(designed.grpStyles.Label, ribbon.grpStyles.Label);
                var buttons = new[] { ribbon.btnAddStyle, ribbon.btnEditStyle, ribbon.btnImportSources, ribbon.btnExportSources };
                var designedButtons = new[] { designed.btnAddStyle, designed.btnEditStyle, designed.btnImportSources, designed.btnExportSources };
                for (int i = 0; i < buttons.Length; i++)
                {
                    Assert.NotEqual(designedButtons[i].Label, buttons[i].Label);
                    Assert.NotEqual(designedButtons[i].Description, buttons[i].Description);
                    Assert.NotEqual(designedButtons[i].ScreenTip, buttons[i].ScreenTip);
                    Assert.NotEqual(designedButtons[i].SuperTip, buttons[i].SuperTip);
                }
                // Both style buttons are expected enabled exactly when the user name is root.
                bool root = Environment.UserName == "root";
                Assert.Equal(root, ribbon.btnAddStyle.Enabled);
                Assert.Equal(root, ribbon.btnEditStyle.Enabled);
            }, "de-DE");
        }

        [Fact]
        public void AddStyleCopiesTheStyleIntoWordsStylesFolderOrShowsWhyNot()
        {
            string style = Path.Combine(wordPath, "apa.xsl"), styles = Path.Combine(wordPath, "Bibliography", "Style");
            File.WriteAllText(style, "<xsl:stylesheet/>");
            RunInWord(() =>
            {
                // Non-recursive Delete needs the folder to exist and be empty. With it gone, the
                // first click must show an error box and must not recreate the folder.
                Directory.Delete(styles);
                Click(ribbon.btnAddStyle, style);
                Assert.False(Directory.Exists(styles));
                Directory.CreateDirectory(styles);
                Click(ribbon.btnAddStyle, style);
            });
            // The error box comes from the first click; after the folder is recreated, the second
            // click copies the file and asks for a restart.
            Assert.Equal(new[] { "An error has occurred", "Restart Microsoft Word" }, captions);
            Assert.Equal("<xsl:stylesheet/>", File.ReadAllText(Path.Combine(styles, "apa.xsl")));
        }

        [Fact]
        public void EditStyleShowsTheStyleAndSavesTheEditBack()
        {
            string style = Path.Combine(wordPath, "Bibliography", "Style", "apa.xsl"), shown = null;
            RunInWord(() =>
            {
                // Written inside the job, after Start has run, into the styles folder beneath
                // wordPath.
                File.WriteAllText(style, "<xsl:stylesheet/>");
                // The editor form reaches onForm, which records the shown text, replaces it, saves
                // with btnSave and closes the editor itself.
                Click(ribbon.btnEditStyle, style, editor =>
                {
                    var text = (TextBox)editor.Controls.Find("txtEditor", true)[0];
                    shown = text.Text;
                    text.Text = "<xsl:stylesheet version=\"1.0\"/>";
                    ((Button)editor.Controls.Find("btnSave", true)[0]).PerformClick();
                    editor.Close();
                });
            });
            Assert.Equal("<xsl:stylesheet/>", shown);
            Assert.Equal("<xsl:stylesheet version=\"1.0\"/>", File.ReadAllText(style));
        }

        [Fact]
        public void ImportSourcesAddsEachBibTeXEntryAsAWordSource()
        {
            string bib = Path.Combine(wordPath, "sources.bib");
            // Text before the entries and the @string entry give no source, while the three
            // entries give three sources. Braces, inner braces and quotes are stripped, so {Knuth,
            // {D}onald} becomes Knuth, Donald; & is escaped as &amp;; Review is mapped to Issue;
            // and acm # {Press} stays literally acm # Press.
            File.WriteAllText(bib, "Text before. @string{acm = \"ACM\"}\n"
                + "@Article{knuth, AUTHOR = {Knuth, {D}onald}, Title = \"Art & {Craft}\", year = 1968, Review = {7}, pages = {1--9}},\n"
                + "@book{wirth, title = {Algorithms}, publisher = acm # {Press}, volume = \"2\"}\n@misc{, title = {Third}}");
            RunInWord(() => Click(ribbon.btnImportSources, bib));
            string[] sources = WordApplication.Instance.Bibliography.Sources.Cast<Microsoft.Office.Interop.Word.Source>().Select(source => source.XML).ToArray();
            Assert.Equal(3, sources.Length);
            // Splitting on the tag elements leaves the tag text at index 1; three distinct tags
            // means no two entries share one, even the entry with an empty key.
            Assert.Equal(3, sources.Select(source => source.Split(new[] { "<b:Tag>", "</b:Tag>" }, StringSplitOptions.None)[1]).Distinct().Count());
            foreach (string field in new[] { "<b:Last>Knuth, Donald</b:Last>", "<b:Title>Art &amp; Craft</b:Title>", "<b:Year>1968</b:Year>", "<b:Issue>7</b:Issue>", "<b:Pages>1--9</b:Pages>" })
                Assert.Contains(field, sources[0]);
            Assert.Contains("<b:Publisher>acm # Press</b:Publisher><b:Volume>2</b:Volume>", sources[1]);
            Assert.Equal(new[] { "Imported Sources" }, captions);
        }

        [Fact]
        public void ExportSourcesWritesEachWordSourceAsAnArticle()
        {
            string bib = Path.Combine(wordPath, "sources.bib");
            RunInWord(() =>
            {
                var sources = WordApplication.Instance.Bibliography.Sources;
                sources.Add("<b:Source xmlns:b=\"http://schemas.microsoft.com/office/word/2004/10/bibliography\"><b:Tag>knuth</b:Tag><b:Author><b:Author><b:NameList><b:Person><b:Last>Knuth</b:Last><b:First>Donald</b:First></b:Person></b:NameList></b:Author></b:Author><b:Title>Art</b:Title><b:Year>1968</b:Year></b:Source>");
                sources.Add("<b:Source xmlns:b=\"http://schemas.microsoft.com/office/word/2004/10/bibliography\"><b:Tag>wirth</b:Tag><b:JournalName>CACM</b:JournalName><b:Issue>7</b:Issue></b:Source>");
                Click(ribbon.btnExportSources, bib);
            });
            string text = File.ReadAllText(bib);
            // Every source is written as a lowercase @article, with one braced field per line,
            // each ending in a comma. Last and First join as Knuth,Donald with no space;
            // JournalName becomes journal and Issue becomes review, the reverse of the import
            // mapping.
            Assert.Contains("@article{knuth,\nauthor = {Knuth,Donald},\ntitle = {Art},\nyear = {1968},\n},\n", text);
            Assert.Contains("@article{wirth,\njournal = {CACM},\nreview = {7},\n},\n", text);
            Assert.Equal(new[] { "Exported Sources" }, captions);
        }
    }
}
