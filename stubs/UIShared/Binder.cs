// Stand-in for the shared UI library's Binder.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    public static class Binder
    {
        /// <summary>
        /// Keeps the control's existing binding of controlProperty showing the source property:
        /// when the source raises its "sourcePropertyChanged" event, the binding reads the value
        /// again. No second binding is added.
        /// </summary>
        public static void Bind(NumericUpDown control, string controlProperty, object source, string sourceProperty)
        {
            Binding binding = control.DataBindings[controlProperty];
            EventInfo changed = source.GetType().GetEvent(sourceProperty + "Changed");
            if (binding != null && changed != null)
            {
                changed.AddEventHandler(source, new EventHandler((sender, e) => binding.ReadValue()));
            }
        }
    }
}
