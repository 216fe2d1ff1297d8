using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace WordBibliographyAddin.Tests
{
    /// <summary>Each job started as a user starts it: Word's stand-in and the add-in started by the host, and a ribbon click.</summary>
    public class RibbonTests : IDisposable
    {
        private readonly string wordPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private Form window;
        private BibliographyRibbon ribbon;

        public void Dispose()
        {
            Directory.Delete(wordPath, true);
        }

        /// <summary>Runs the test on a Windows Forms thread of its own, in the given UI culture, with the add-in started.</summary>
        private void RunInWord(Action test, string culture = "en-US")
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    window = Host.Program.Start(wordPath, out RibbonBase[] ribbons);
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
                    window?.Close();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "The job did not end");
            if (failure != null)
                throw new Exception("The job failed", failure);
        }

        [Fact]
        public void LoadTranslatesTheRibbonAndEnablesStylesForAdministrators()
        {
            RunInWord(() =>
            {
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
                bool root = Environment.UserName == "root";
                Assert.Equal(root, ribbon.btnAddStyle.Enabled);
                Assert.Equal(root, ribbon.btnEditStyle.Enabled);
            }, "de-DE");
        }
    }
}
