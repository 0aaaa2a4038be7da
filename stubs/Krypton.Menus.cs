// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): the context menus, shown as a
// ContextMenuStrip built from their items each time they open.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public abstract class KryptonContextMenuItemBase : Component
    {
        internal abstract void AddTo(ToolStripItemCollection strip);
    }

    // A section of items; sections are set apart by separators.
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonItemCollection<KryptonContextMenuItemBase> Items { get; } =
            new KryptonItemCollection<KryptonContextMenuItemBase>(null);

        internal override void AddTo(ToolStripItemCollection strip)
        {
            if (strip.Count > 0)
                strip.Add(new ToolStripSeparator());
            foreach (var item in Items)
                item.AddTo(strip);
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        ToolStripMenuItem view;
        string text = "";
        Image image;
        bool isChecked;
        bool enabled = true;

        public event EventHandler Click;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (view != null)
                    view.Text = value;
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (view != null)
                    view.Image = value;
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (view != null)
                    view.Checked = value;
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (view != null)
                    view.Enabled = value;
            }
        }

        // Raises Click as choosing the item does (nothing when it is disabled).
        public void PerformClick()
        {
            if (enabled)
                Click?.Invoke(this, EventArgs.Empty);
        }

        internal override void AddTo(ToolStripItemCollection strip)
        {
            view = new ToolStripMenuItem(text, image) { Checked = isChecked, Enabled = enabled };
            view.Click += (sender, e) => PerformClick();
            strip.Add(view);
        }
    }

    public class KryptonContextMenu : Component
    {
        ContextMenuStrip strip;

        public KryptonItemCollection<KryptonContextMenuItemBase> Items { get; } =
            new KryptonItemCollection<KryptonContextMenuItemBase>(null);

        public event EventHandler Opened;

        // Opens the menu at the mouse.
        public void Show(object caller)
        {
            ShowAt(Control.MousePosition);
        }

        internal void ShowAt(Point screenLocation)
        {
            if (strip != null)
                strip.Dispose();
            var palette = KryptonManager.CurrentGlobalPalette;
            strip = new ContextMenuStrip
            {
                Renderer = new ToolStripProfessionalRenderer(new MenuColours(palette)),
                Font = Control.DefaultFont,
                ForeColor = palette.TextColor
            };
            foreach (var item in Items)
                item.AddTo(strip.Items);
            strip.Show(screenLocation);
            Opened?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && strip != null)
                strip.Dispose();
            base.Dispose(disposing);
        }

        class MenuColours : ProfessionalColorTable
        {
            readonly IPalette palette;

            public MenuColours(IPalette palette)
            {
                this.palette = palette;
            }

            public override Color ToolStripDropDownBackground
            {
                get { return palette.ClientBack; }
            }

            public override Color MenuBorder
            {
                get { return palette.BorderColor; }
            }
        }
    }
}
