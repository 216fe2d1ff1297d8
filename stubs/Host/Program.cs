// Stand-in for Word as the add-in's host: it creates Word's object model, starts the add-in as Word does,
// shows the ribbon the add-in hands it in a window, raises the ribbon's Load, and runs.
// Usage: Host.exe [folder Word is installed in]; without one, the program's own folder.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using WordBibliographyAddin;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(Start(args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory, out _));
        }

        /// <summary>Starts Word's stand-in, installed in wordPath, with the add-in in it; returns Word's window.</summary>
        public static Form Start(string wordPath, out RibbonBase[] ribbons)
        {
            Directory.CreateDirectory(Path.Combine(wordPath, "Bibliography", "Style"));
            var word = new Microsoft.Office.Interop.Word.Application { Path = wordPath };
            var addIn = new ThisAddIn(new ApplicationFactory(), word);
            var window = new Form { Text = "Microsoft Word", Width = 640, Height = 200 };
            ribbons = addIn.GetRibbons();
            foreach (RibbonBase ribbon in ribbons)
            {
                window.Controls.Add(ribbon.Control);
                ribbon.OnLoad();
            }
            return window;
        }
    }
}
