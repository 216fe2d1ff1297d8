// Stand-in for VSTO's runtime, which Word hosts and no registry serves: the add-in base, the factory
// (Microsoft.Office.Tools.Word) and the ribbon (Microsoft.Office.Tools.Ribbon). The ribbon shows itself
// as Windows Forms controls: a tab page a tab, a group box a group, a button a button with its tips as
// its tool tip, so that a click raises Click and a change of Label or Enabled shows at once.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase : Component
    {
        /// <summary>The ribbons the add-in hands its host.</summary>
        public RibbonBase[] GetRibbons() => CreateRibbonObjects();

        protected virtual RibbonBase[] CreateRibbonObjects() => new RibbonBase[0];
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public enum RibbonControlIdType
    {
        Custom,
        Office
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    public abstract class RibbonComponent : Component
    {
        /// <summary>The Windows Forms control that shows this part of the ribbon.</summary>
        public Control Control { get; protected set; }
        public string Name { get; set; }
    }

    /// <summary>The parts of a ribbon, tab or group; each one added shows in the owner's control.</summary>
    public class RibbonCollection<T> : Collection<T> where T : RibbonComponent
    {
        private readonly Control owner;

        internal RibbonCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item.Control);
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Control = new TabControl { Dock = DockStyle.Fill };
            Tabs = new RibbonCollection<RibbonTab>(Control);
        }

        public RibbonFactory Factory { get; }
        public RibbonCollection<RibbonTab> Tabs { get; }
        public string RibbonType { get; set; }

        public event RibbonUIEventHandler Load;

        /// <summary>Raised by the host once the ribbon is shown.</summary>
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab()
        {
            var groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
            Control = new TabPage();
            Control.Controls.Add(groups);
            Groups = new RibbonCollection<RibbonGroup>(groups);
        }

        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public RibbonCollection<RibbonGroup> Groups { get; }

        public string Label
        {
            get => Control.Text;
            set => Control.Text = value;
        }
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup()
        {
            var items = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            Control = new GroupBox { AutoSize = true };
            Control.Controls.Add(items);
            Items = new RibbonCollection<RibbonButton>(items);
        }

        public RibbonCollection<RibbonButton> Items { get; }

        public string Label
        {
            get => Control.Text;
            set => Control.Text = value;
        }
    }

    public class RibbonButton : RibbonComponent
    {
        private readonly ToolTip tip = new ToolTip();
        private string screenTip, superTip;

        public RibbonButton()
        {
            Control = new Button { AutoSize = true };
            Control.Click += (sender, e) => Click?.Invoke(this, new RibbonControlEventArgs());
        }

        public event RibbonControlEventHandler Click;

        public string Description { get; set; }

        public string Label
        {
            get => Control.Text;
            set => Control.Text = value;
        }

        public bool Enabled
        {
            get => Control.Enabled;
            set => Control.Enabled = value;
        }

        public string ScreenTip
        {
            get => screenTip;
            set { screenTip = value; ShowTip(); }
        }

        public string SuperTip
        {
            get => superTip;
            set { superTip = value; ShowTip(); }
        }

        private void ShowTip() => tip.SetToolTip(Control, ScreenTip + Environment.NewLine + SuperTip);
    }
}
