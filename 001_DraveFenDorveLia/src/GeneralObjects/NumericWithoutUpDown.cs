/*
 * Turns the WinForms numeric up-down into a plain number box that accepts any int value and hides
 * its spin buttons.
 */
using System.Windows.Forms;

namespace DraveFen.DorveLia.GeneralObjects
{
    internal sealed class NumericWithoutUpDown : NumericUpDown
    {
        public NumericWithoutUpDown()
        {
            Accelerations.Clear();
            Accelerations.AddRange(new NumericUpDownAcceleration[1]
            {
        new NumericUpDownAcceleration(int.MaxValue, 0)
            });
            // Widening both bounds to the full int range means typed values are not clipped to the
            // default 0 to 100 range.
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
            Controls[0].Visible = false;
        }
    }
}
