using Agilent.Analytical.UIShared;
using static Agilent.Analytical.UIShared.Units;
using GCCalculatorsContainer.Properties;
using System;
using System.Threading;
using System.Windows.Forms;

namespace GCCalculatorsContainer
{
    /// <summary>
    /// The values are the command-line numbers, so reordering members changes what each argument
    /// opens.
    /// </summary>
    public enum CalculatorEnum
    {
        None = 0,
        VaporVolume,
        MethodTranslator,
        PressureFlow,
        ElimRate,
    }

    static class Program
    {

        public enum PROCESS_DPI_AWARENESS
        {
            PROCESS_DPI_UNAWARE = 0,
            PROCESS_SYSTEM_DPI_AWARE = 1,
            PROCESS_PER_MONITOR_DPI_AWARE = 2
        }

        [System.Runtime.InteropServices.DllImport("Shcore.dll")]
        public static extern int SetProcessDpiAwareness(int processDpiAwareness);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
            SetProcessDpiAwareness((int)PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE); // we don't want build in scaling, we want our controls to handle the scaling

            int argc = argv.Length;
            CalculatorEnum c;
            bool cultureFound = true;

            if (argc >= 1)
            {
                if (argc > 1)
                {
                    // The optional second argument is a culture name, applied before the first
                    // argument is checked. A name that is not a culture shows the help below.
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(argv[1]);
                    }
                    catch (System.Globalization.CultureNotFoundException)
                    {
                        cultureFound = false;
                    }
                }
                int n;
                // Accepts 0 to 4, where 0 means None and shows the picker. This bound must grow
                // with CalculatorEnum.
                if (!cultureFound || !int.TryParse(argv[0], out n) || n < 0 || n > 4)
                {
                    // Help goes to the console and to a message box, since a Windows Forms process
                    // usually has no visible console.
                    Console.WriteLine(Resources.HELPMSG);
                    MessageBox.Show(Resources.HELPMSG, Environment.CommandLine, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    c = (CalculatorEnum)n;
                }
            }
            else
            {
                c = CalculatorEnum.None;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The "Main" Tag marks this as the launcher, so OnLoad adds the picker.
            Application.Run(new Container { Calculator = c, Tag = "Main" });
        }
    }
}
