/*
 * Builds a 260-pixel-wide column of four buttons from four resource titles. Each click raises
 * CalculatorChanged with the calculator tied to that button, and the control keeps no other state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GCCalculatorsContainer.Properties;

namespace GCCalculatorsContainer
{
    /// <summary>The launcher's picker: a button per calculator, raising CalculatorChanged when one is chosen.</summary>
    public class CalcPicker : UserControl
    {
        public event EventHandler<CalculatorEventArgs> CalculatorChanged;

        public CalcPicker()
        {
            Location = new Point(12, 12);
            Size = new Size(260, 184);
            string[] titles = { Resources.title_VaporVolume, Resources.title_MethodTranslator, Resources.title_PressureFlow, Resources.title_ElimRateCalc };
            for (int i = 0; i < titles.Length; i++)
            {
                // A fresh local on each pass, so each click handler captures its own value instead
                // of the shared loop counter. Title index 0 maps to enum value 1 and index 3 to
                // value 4.
                CalculatorEnum calculator = (CalculatorEnum)(i + 1);
                // Buttons are 40 pixels tall on a 46-pixel pitch, so the fourth ends at 178,
                // inside the 184-pixel height.
                Button button = new Button { Text = titles[i], Location = new Point(0, i * 46), Size = new Size(260, 40) };
                button.Click += (sender, e) => CalculatorChanged?.Invoke(this, new CalculatorEventArgs(calculator));
                Controls.Add(button);
            }
        }
    }
}
