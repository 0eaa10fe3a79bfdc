// Stand-in for the shared UI library's Lucid look: the calculators' font and colours.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    public static class Lucid
    {
        public static readonly Color Background = Color.GhostWhite;
        public static readonly Color Foreground = Color.DarkSlateGray;

        public static void StyleForm(Form form)
        {
            SetControlFont(form);
            SetBackground(form);
        }

        public static void SetControlFont(Control control)
        {
            control.Font = new Font(FontFamily.GenericSansSerif, 8.25f);
        }

        public static void SetBackground(Control control)
        {
            control.BackColor = Background;
        }

        /// <summary>Gives input and group controls the Lucid colours; text boxes stay white.</summary>
        public static void SetAppearance(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                control.ForeColor = Foreground;
                control.BackColor = control is GroupBox || control is RadioButton ? Background : Color.White;
            }
        }
    }
}
