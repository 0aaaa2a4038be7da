// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): the controls the forms are built of,
// each a plain Windows Forms control coloured from KryptonManager's current palette.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Plain Windows Forms controls stand in for the Krypton ones: most call
    /// KryptonManager.Recolour from their constructor and again from the style setters that change
    /// their look, and PaletteBack and PaletteBorder send each edit to a callback that recolours
    /// the owning grid. These enums hold only a few values each, where Krypton's list many more
    /// styles and palettes. The PaletteMode properties are stored and never read.
    /// </summary>
    public enum PaletteMode { Global }
    public enum PaletteBackStyle { PanelClient, PanelAlternate, FormMain, GridBackgroundList }
    public enum PaletteDrawBorders { All, None }
    public enum LabelStyle { NormalControl, TitleControl }
    public enum ButtonStyle { Standalone }
    public enum InputControlStyle { Standalone }
    public enum HeaderStyle { Primary, Secondary }
    public enum SeparatorStyle { LowProfile, HighProfile }

    // A list whose owner hears of every change.
    public class KryptonItemCollection<T> : Collection<T>
    {
        readonly Action changed;

        internal KryptonItemCollection(Action changed)
        {
            this.changed = changed;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Items.Add(item);
            changed?.Invoke();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed?.Invoke();
        }
    }

    // Text and image of a label; Text is the control's own Text.
    public class ContentValues
    {
        readonly Control owner;
        readonly Action<Image> setImage;
        Image image;

        internal ContentValues(Control owner, Action<Image> setImage)
        {
            this.owner = owner;
            this.setImage = setImage;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        /// <summary>
        /// ExtraText is kept here but never measured or drawn by KryptonLabel, whereas a Krypton
        /// label shows it beside Text.
        /// </summary>
        public string ExtraText { get; set; } = "";

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                setImage(value);
            }
        }
    }

    public class ButtonValues : ContentValues
    {
        internal ButtonValues(Control owner, Action<Image> setImage) : base(owner, setImage) { }

        public ButtonImageStates ImageStates { get; } = new ButtonImageStates();
    }

    // Images for a checked button; these buttons are never checked.
    public class ButtonImageStates
    {
        public Image ImageCheckedNormal { get; set; }
        public Image ImageCheckedPressed { get; set; }
        public Image ImageCheckedTracking { get; set; }
    }

    public class KryptonForm : Form, IRecolour
    {
        public KryptonForm()
        {
            KryptonManager.Recolour(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            KryptonManager.Recolour(this);
            base.OnLoad(e);
        }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = palette.FormBack;
            ForeColor = palette.TextColor;
        }
    }

    public class KryptonPanel : Panel, ISupportInitialize, IRecolour
    {
        PaletteBackStyle panelBackStyle = PaletteBackStyle.PanelClient;

        public KryptonPanel()
        {
            KryptonManager.Recolour(this);
        }

        public PaletteMode PaletteMode { get; set; }

        public PaletteBackStyle PanelBackStyle
        {
            get { return panelBackStyle; }
            set
            {
                panelBackStyle = value;
                KryptonManager.Recolour(this);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = panelBackStyle == PaletteBackStyle.PanelClient ? palette.ClientBack : palette.FormBack;
            ForeColor = palette.TextColor;
        }
    }

    // A label that sizes itself to its text (a wrap label wraps it within MaximumSize); its colours come
    // from its parent, like a plain Label's.
    public class KryptonLabel : Label
    {
        LabelStyle labelStyle = LabelStyle.NormalControl;
        Size? measured;

        public KryptonLabel()
        {
            Values = new ContentValues(this, image => { Image = image; Fit(); });
            Fit();
        }

        public ContentValues Values { get; }
        public PaletteMode PaletteMode { get; set; }

        public LabelStyle LabelStyle
        {
            get { return labelStyle; }
            set
            {
                labelStyle = value;
                // Here only TitleControl has an effect, setting a 12-point bold font, whereas in
                // Krypton the label style selects its font and colours from the palette.
                if (value == LabelStyle.TitleControl)
                    Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            }
        }

        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set
            {
                base.MaximumSize = value;
                Fit();
            }
        }

        internal virtual bool Wrap
        {
            get { return false; }
        }

        TextFormatFlags Flags
        {
            get { return TextFormatFlags.VerticalCenter | (Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine); }
        }

        Size Measure()
        {
            if (measured.HasValue)
                return measured.Value;
            int imageWidth = Image == null ? 0 : Image.Width + 2;
            int maxWidth = MaximumSize.Width > 0 ? MaximumSize.Width : int.MaxValue;
            var text = TextRenderer.MeasureText(Text.Length == 0 ? " " : Text, Font,
                                                new Size(Wrap ? maxWidth - imageWidth - 4 : int.MaxValue, int.MaxValue), Flags);
            var size = new Size(text.Width + imageWidth + 4, Math.Max(text.Height, Image == null ? 0 : Image.Height) + 5);
            if (MaximumSize.Width > 0)
                size.Width = Math.Min(size.Width, MaximumSize.Width);
            if (MaximumSize.Height > 0)
                size.Height = Math.Min(size.Height, MaximumSize.Height);
            measured = size;
            return size;
        }

        void Fit()
        {
            measured = null;
            Size = Measure();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Measure();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            Size size = Measure();
            base.SetBoundsCore(x, y, size.Width, size.Height, specified);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Fit();
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Fit();
            base.OnFontChanged(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Fit();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = new Rectangle(2, 0, Width - 2, Height);
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, bounds.X, (Height - Image.Height) / 2, Image.Width, Image.Height);
                bounds.X += Image.Width + 2;
                bounds.Width -= Image.Width + 2;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, Flags);
        }
    }

    public class KryptonWrapLabel : KryptonLabel
    {
        internal override bool Wrap
        {
            get { return true; }
        }
    }

    public class KryptonButton : Button, IRecolour
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this, image => Image = image);
            FlatStyle = FlatStyle.Flat;
            KryptonManager.Recolour(this);
        }

        public ButtonValues Values { get; }
        /// <summary>
        /// Stored only, so it leaves the button's look unchanged here, whereas in Krypton the
        /// button style selects its palette styling.
        /// </summary>
        public ButtonStyle ButtonStyle { get; set; }
        public PaletteMode PaletteMode { get; set; }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = palette.ButtonBack;
            ForeColor = palette.TextColor;
            FlatAppearance.BorderColor = palette.BorderColor;
        }
    }

    public class KryptonTextBox : TextBox
    {
        /// <summary>
        /// Stored only, with no effect on the text box here, whereas Krypton styles the input from
        /// the palette by this value.
        /// </summary>
        public InputControlStyle InputControlStyle { get; set; }
        public PaletteMode PaletteMode { get; set; }
    }

    public class PaletteBack
    {
        readonly Action changed;
        Color color1;

        internal PaletteBack(Action changed)
        {
            this.changed = changed;
        }

        public Color Color1
        {
            get { return color1; }
            set
            {
                color1 = value;
                changed();
            }
        }
    }

    public class PaletteBorder
    {
        readonly Action changed;
        PaletteDrawBorders drawBorders;

        internal PaletteBorder(Action changed)
        {
            this.changed = changed;
        }

        public PaletteDrawBorders DrawBorders
        {
            get { return drawBorders; }
            set
            {
                drawBorders = value;
                changed();
            }
        }
    }

    public class PaletteCell
    {
        internal PaletteCell(Action changed)
        {
            Border = new PaletteBorder(changed);
        }

        public PaletteBorder Border { get; }
    }

    // The grid's own look: background colour (when set, it stands over the palette) and cell borders.
    public class GridStateCommon
    {
        internal GridStateCommon(Action changed)
        {
            Background = new PaletteBack(changed);
            DataCell = new PaletteCell(changed);
        }

        public PaletteBack Background { get; }
        /// <summary>
        /// BackStyle is stored but Recolour never reads it here, whereas in Krypton it selects the
        /// grid's background style from the palette.
        /// </summary>
        public PaletteBackStyle BackStyle { get; set; }
        public PaletteCell DataCell { get; }
    }

    public class KryptonDataGridView : DataGridView, IRecolour
    {
        public KryptonDataGridView()
        {
            StateCommon = new GridStateCommon(() => KryptonManager.Recolour(this));
            EnableHeadersVisualStyles = false;
            KryptonManager.Recolour(this);
        }

        public GridStateCommon StateCommon { get; }

        // Mono's image cells cannot show an Icon value, as .NET's can: give them its bitmap.
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            var icon = e.Value as Icon;
            if (icon != null)
            {
                e.Value = icon.ToBitmap();
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        // Mono deselects the rows of a cleared list before it removes them, when they are bound
        // to nothing any more (.NET raises no such change): those changes are left out.
        protected override void OnRowStateChanged(int rowIndex, DataGridViewRowStateChangedEventArgs e)
        {
            if (DataSource != null && e.Row.DataBoundItem == null)
                return;
            base.OnRowStateChanged(rowIndex, e);
        }

        void IRecolour.Recolour(IPalette palette)
        {
            BackgroundColor = StateCommon.Background.Color1.IsEmpty ? palette.ClientBack : StateCommon.Background.Color1;
            GridColor = palette.BorderColor;
            CellBorderStyle = StateCommon.DataCell.Border.DrawBorders == PaletteDrawBorders.None
                ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;
            ColumnHeadersDefaultCellStyle.BackColor = palette.HeaderBack;
            ColumnHeadersDefaultCellStyle.ForeColor = palette.HeaderText;
            DefaultCellStyle.ForeColor = palette.TextColor;
            DefaultCellStyle.SelectionBackColor = palette.HeaderBack;
            DefaultCellStyle.SelectionForeColor = palette.HeaderText;
        }
    }

    public class KryptonSplitContainer : SplitContainer, IRecolour
    {
        SeparatorStyle separatorStyle = SeparatorStyle.LowProfile;

        public KryptonSplitContainer()
        {
            KryptonManager.Recolour(this);
        }

        public SeparatorStyle SeparatorStyle
        {
            get { return separatorStyle; }
            set
            {
                separatorStyle = value;
                KryptonManager.Recolour(this);
            }
        }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = separatorStyle == SeparatorStyle.HighProfile ? palette.BorderColor : palette.FormBack;
            Panel1.BackColor = palette.FormBack;
            Panel2.BackColor = palette.FormBack;
            ForeColor = palette.TextColor;
        }
    }

    // A bordered box; its contents go in Panel, which follows the box's size at once (even while layout
    // is suspended), so that anchored contents keep the margins they were designed with.
    public class KryptonGroup : Panel, ISupportInitialize, IRecolour
    {
        public KryptonGroup()
        {
            Panel = new KryptonPanel();
            Controls.Add(Panel);
            KryptonManager.Recolour(this);
        }

        public KryptonPanel Panel { get; }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Panel != null)
                Panel.Bounds = new Rectangle(1, 1, Math.Max(0, Width - 2), Math.Max(0, Height - 2));
            base.OnSizeChanged(e);
        }

        public void BeginInit() { }
        public void EndInit() { }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = palette.BorderColor;
        }
    }

    public class HeaderValues
    {
        readonly Label header;

        internal HeaderValues(Label header)
        {
            this.header = header;
        }

        public string Heading
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public Image Image
        {
            get { return header.Image; }
            set
            {
                header.Image = value;
                header.Padding = new Padding(value == null ? 4 : value.Width + 8, 0, 0, 0);
            }
        }
    }

    // A bordered box with a heading (ValuesPrimary.Heading) above its Panel; the parts follow the box's
    // size at once, as KryptonGroup's Panel does.
    public class KryptonHeaderGroup : Panel, ISupportInitialize, IRecolour
    {
        readonly Label header = new Label();
        HeaderStyle headerStylePrimary = HeaderStyle.Primary;

        public KryptonHeaderGroup()
        {
            header.TextAlign = ContentAlignment.MiddleLeft;
            header.ImageAlign = ContentAlignment.MiddleLeft;
            header.Padding = new Padding(4, 0, 0, 0);
            ValuesPrimary = new HeaderValues(header);
            Panel = new KryptonPanel();
            Controls.Add(Panel);
            Controls.Add(header);
            HeaderStylePrimary = HeaderStyle.Primary;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            LayoutParts();
            base.OnSizeChanged(e);
        }

        void LayoutParts()
        {
            if (Panel == null)
                return;
            // Header heights are fixed here at 26 pixels for Primary and 21 otherwise, rather than
            // taken from the palette and content as Krypton does.
            int headerHeight = headerStylePrimary == HeaderStyle.Primary ? 26 : 21;
            header.Bounds = new Rectangle(1, 1, Math.Max(0, Width - 2), headerHeight);
            Panel.Bounds = new Rectangle(1, 1 + headerHeight, Math.Max(0, Width - 2), Math.Max(0, Height - 2 - headerHeight));
        }

        public KryptonPanel Panel { get; }
        public HeaderValues ValuesPrimary { get; }
        /// <summary>
        /// No secondary header is built here, so this flag only keeps its value, whereas Krypton's
        /// header group shows a second header bar below the panel while it is true.
        /// </summary>
        public bool HeaderVisibleSecondary { get; set; } = true;

        public HeaderStyle HeaderStylePrimary
        {
            get { return headerStylePrimary; }
            set
            {
                headerStylePrimary = value;
                header.Font = new Font(Font, value == HeaderStyle.Primary ? FontStyle.Bold : FontStyle.Regular);
                LayoutParts();
                KryptonManager.Recolour(this);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        void IRecolour.Recolour(IPalette palette)
        {
            BackColor = palette.BorderColor;
            header.BackColor = palette.HeaderBack;
            header.ForeColor = palette.HeaderText;
        }
    }
}
