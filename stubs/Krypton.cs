// Stand-in for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), which no registry here serves:
// thin Windows Forms subclasses and a message box, with only the members the add-in uses.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();

        public void EndInit() => ResumeLayout();
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this);
        }

        public ButtonValues Values { get; }
    }

    /// <summary>The button's content; its Text is the button's text.</summary>
    public class ButtonValues
    {
        private readonly Button button;

        internal ButtonValues(Button button)
        {
            this.button = button;
        }

        public string Text
        {
            get => button.Text;
            set => button.Text = value;
        }
    }

    public static class KryptonMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => MessageBox.Show(text, caption, buttons, icon);
    }
}
