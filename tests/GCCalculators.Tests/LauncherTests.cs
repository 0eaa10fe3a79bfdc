/*
 * Shows the launcher with no calculator chosen and checks that it holds exactly one picker and the
 * main title. It also checks that the picker's fourth and second buttons raise the
 * elimination-rate and method-translator choices.
 */
using System.Linq;
using System.Windows.Forms;
using GCCalculatorsContainer;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void TheLauncherHoldsThePickerWhichRaisesTheChosenCalculator()
    {
        using (var launcher = new Container { Calculator = CalculatorEnum.None, Tag = "Main" })
        {
            launcher.Show();
            CalcPicker picker = launcher.Controls.OfType<CalcPicker>().Single();
            Assert.Equal(GCCalculatorsContainer.Properties.Resources.title_GCCalculators, launcher.Text);

            CalculatorEnum chosen = CalculatorEnum.None;
            picker.CalculatorChanged += (sender, e) => chosen = e.Calculator;
            Button[] buttons = picker.Controls.OfType<Button>().ToArray();
            Assert.Equal(4, buttons.Length);
            // Buttons are in the picker's title order, so index 3 is the fourth calculator and
            // index 1 the second.
            buttons[3].PerformClick();
            Assert.Equal(CalculatorEnum.ElimRate, chosen);
            buttons[1].PerformClick();
            Assert.Equal(CalculatorEnum.MethodTranslator, chosen);
            launcher.Close();
        }
    }
}
