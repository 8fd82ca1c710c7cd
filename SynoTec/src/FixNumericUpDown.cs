/*
 * Divides the wheel delta by the system scroll-line setting before the base handler sees it; a 120
 * delta with 3 lines becomes 40.
 */
using System.Windows.Forms;

namespace SynoTec
{
    public class FixNumericUpDown : NumericUpDown
    {
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int lines = e.Delta / SystemInformation.MouseWheelScrollLines;
            var newEventArgs = new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, lines);
            base.OnMouseWheel(newEventArgs);
        }
    }
}
