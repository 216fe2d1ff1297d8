using System.IO;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace WordBibliographyAddin
{
    internal static class Utils
    {
        private static readonly ResourceManager Translations =
            new ResourceManager("WordBibliographyAddin.Strings", typeof(Utils).Assembly);

        /// <summary>
        /// Returns the text in the current UI culture's language, or the text itself where the
        /// translation table has none.
        /// </summary>
        public static string TranslateText(string text)
        {
            return Translations.GetString(text) ?? text;
        }

        public static bool HasAdminPrivileges()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>The folder Word reads its bibliography styles from.</summary>
        public static string GetWordBibliographyStylesFolder()
        {
            return Path.Combine(WordApplication.Instance.Path, "Bibliography", "Style");
        }

        public static void ShowKryptonDialog(string caption, string message, MessageBoxIcon icon, params object[] args)
        {
            KryptonMessageBox.Show(string.Format(TranslateText(message), args), TranslateText(caption), MessageBoxButtons.OK, icon);
        }
    }
}
