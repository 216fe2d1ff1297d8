namespace WordBibliographyAddin
{
    internal static class WordApplication
    {
        /// <summary>The Word application that the add-in runs in.</summary>
        public static Microsoft.Office.Interop.Word.Application Instance => Globals.ThisAddIn.Application;
    }
}
