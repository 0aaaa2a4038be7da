// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): the palettes and KryptonManager.
// Each palette is a small set of colours; a change of the global palette recolours the open Krypton
// forms and raises KryptonManager.GlobalPaletteChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteModeManager
    {
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        Office2010Black
    }

    // The colours the stand-in controls draw with.
    public interface IPalette
    {
        Color FormBack { get; }     // forms, FormMain and PanelAlternate panels, splitters
        Color ClientBack { get; }   // PanelClient panels, group bodies, ribbon body, menus
        Color BorderColor { get; }
        Color HeaderBack { get; }   // header group headings, grid headers, ribbon group captions
        Color HeaderText { get; }
        Color RibbonBack { get; }   // ribbon tab row
        Color ButtonBack { get; }
        Color TextColor { get; }
    }

    public abstract class PaletteBase : IPalette
    {
        protected PaletteBase(Color formBack, Color clientBack, Color border, Color headerBack, Color headerText,
                              Color ribbonBack, Color buttonBack, Color text)
        {
            FormBack = formBack;
            ClientBack = clientBack;
            BorderColor = border;
            HeaderBack = headerBack;
            HeaderText = headerText;
            RibbonBack = ribbonBack;
            ButtonBack = buttonBack;
            TextColor = text;
        }

        public Color FormBack { get; }
        public Color ClientBack { get; }
        public Color BorderColor { get; }
        public Color HeaderBack { get; }
        public Color HeaderText { get; }
        public Color RibbonBack { get; }
        public Color ButtonBack { get; }
        public Color TextColor { get; }
    }

    public class PaletteOffice2007Blue : PaletteBase
    {
        public PaletteOffice2007Blue()
            : base(Color.FromArgb(191, 219, 255), Color.FromArgb(227, 239, 255), Color.FromArgb(101, 147, 207),
                   Color.FromArgb(141, 178, 227), Color.FromArgb(21, 66, 139), Color.FromArgb(191, 219, 255),
                   Color.FromArgb(214, 232, 255), Color.FromArgb(21, 66, 139)) { }
    }

    public class PaletteOffice2007Silver : PaletteBase
    {
        public PaletteOffice2007Silver()
            : base(Color.FromArgb(208, 212, 221), Color.FromArgb(239, 241, 244), Color.FromArgb(111, 112, 116),
                   Color.FromArgb(180, 187, 197), Color.FromArgb(59, 59, 59), Color.FromArgb(208, 212, 221),
                   Color.FromArgb(228, 231, 236), Color.FromArgb(59, 59, 59)) { }
    }

    public class PaletteOffice2007Black : PaletteBase
    {
        public PaletteOffice2007Black()
            : base(Color.FromArgb(191, 191, 191), Color.FromArgb(235, 235, 235), Color.FromArgb(76, 76, 76),
                   Color.FromArgb(83, 83, 83), Color.White, Color.FromArgb(83, 83, 83),
                   Color.FromArgb(218, 218, 218), Color.Black) { }
    }

    public class PaletteOffice2010Blue : PaletteBase
    {
        public PaletteOffice2010Blue()
            : base(Color.FromArgb(207, 221, 238), Color.FromArgb(240, 245, 251), Color.FromArgb(132, 157, 189),
                   Color.FromArgb(187, 206, 230), Color.FromArgb(30, 57, 91), Color.FromArgb(223, 233, 245),
                   Color.FromArgb(221, 233, 248), Color.FromArgb(30, 57, 91)) { }
    }

    public class PaletteOffice2010Silver : PaletteBase
    {
        public PaletteOffice2010Silver()
            : base(Color.FromArgb(233, 237, 241), Color.FromArgb(250, 250, 250), Color.FromArgb(165, 172, 181),
                   Color.FromArgb(214, 219, 226), Color.FromArgb(59, 59, 59), Color.FromArgb(246, 247, 248),
                   Color.FromArgb(235, 238, 242), Color.FromArgb(59, 59, 59)) { }
    }

    public class PaletteOffice2010Black : PaletteBase
    {
        public PaletteOffice2010Black()
            : base(Color.FromArgb(140, 140, 140), Color.FromArgb(215, 215, 215), Color.FromArgb(50, 50, 50),
                   Color.FromArgb(40, 40, 40), Color.FromArgb(240, 240, 240), Color.FromArgb(65, 65, 65),
                   Color.FromArgb(196, 196, 196), Color.Black) { }
    }

    // Implemented by the stand-in controls that take colours from the palette.
    internal interface IRecolour
    {
        void Recolour(IPalette palette);
    }

    public class KryptonManager : Component
    {
        public static PaletteOffice2007Blue PaletteOffice2007Blue { get; } = new PaletteOffice2007Blue();
        public static PaletteOffice2007Silver PaletteOffice2007Silver { get; } = new PaletteOffice2007Silver();
        public static PaletteOffice2007Black PaletteOffice2007Black { get; } = new PaletteOffice2007Black();
        public static PaletteOffice2010Blue PaletteOffice2010Blue { get; } = new PaletteOffice2010Blue();
        public static PaletteOffice2010Silver PaletteOffice2010Silver { get; } = new PaletteOffice2010Silver();
        public static PaletteOffice2010Black PaletteOffice2010Black { get; } = new PaletteOffice2010Black();

        static IPalette current = PaletteOffice2007Blue;

        public static event EventHandler GlobalPaletteChanged;

        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public static IPalette CurrentGlobalPalette
        {
            get { return current; }
        }

        // Null leaves the palette as it is.
        public IPalette GlobalPalette
        {
            get { return current; }
            set
            {
                if (value != null)
                    SetPalette(value);
            }
        }

        public PaletteModeManager GlobalPaletteMode
        {
            get
            {
                foreach (PaletteModeManager mode in Enum.GetValues(typeof(PaletteModeManager)))
                    if (PaletteFor(mode).GetType() == current.GetType())
                        return mode;
                return PaletteModeManager.Office2007Blue;
            }
            set { SetPalette(PaletteFor(value)); }
        }

        static IPalette PaletteFor(PaletteModeManager mode)
        {
            switch (mode)
            {
                case PaletteModeManager.Office2007Silver: return PaletteOffice2007Silver;
                case PaletteModeManager.Office2007Black: return PaletteOffice2007Black;
                case PaletteModeManager.Office2010Blue: return PaletteOffice2010Blue;
                case PaletteModeManager.Office2010Silver: return PaletteOffice2010Silver;
                case PaletteModeManager.Office2010Black: return PaletteOffice2010Black;
                default: return PaletteOffice2007Blue;
            }
        }

        void SetPalette(IPalette palette)
        {
            if (ReferenceEquals(palette, current))
                return;
            current = palette;
            foreach (var form in Application.OpenForms.Cast<Form>().OfType<KryptonForm>().ToArray())
                Recolour(form);
            GlobalPaletteChanged?.Invoke(this, EventArgs.Empty);
        }

        // Gives the current palette's colours to a control and everything inside it.
        internal static void Recolour(Control control)
        {
            var target = control as IRecolour;
            if (target != null)
                target.Recolour(current);
            foreach (Control child in control.Controls)
                Recolour(child);
            control.Invalidate();
        }
    }
}
