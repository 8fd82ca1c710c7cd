/*
 * Shows a vertical scrollbar only while the wrapped text is too tall for the box, and checks again
 * on every text change and resize. mShowScrollBar holds the last applied state, so ScrollBars is
 * set only when the result changes. Both width and height are reduced by a border allowance of 14
 * pixels for Fixed3D and 10 otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SynoTec;

namespace SynoTec
{
    public class FixTextBox : TextBox
    {
        private bool mShowScrollBar;

        private void checkForScrollBars()
        {
            bool enableScrollBars = false;
            int padding = BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D ? 14 : 10;

            // Calculate the textsize using Graphics.MeasureString 
            using (Graphics gr = this.CreateGraphics())
            {
                SizeF txtSize = gr.MeasureString(Text, Font, Bounds.Width - padding);
                // MeasureString does not count the empty line after a trailing newline, so one
                // line height is added for it.
                if (Text.EndsWith(Environment.NewLine))
                {

                    txtSize.Height += gr.MeasureString("A", Font).Height;
                }

                enableScrollBars = Math.Ceiling(txtSize.Height) >= Bounds.Height - padding;
                if (enableScrollBars != mShowScrollBar)
                {
                    mShowScrollBar = enableScrollBars;
                    // The caret and selection are saved and restored around the ScrollBars change
                    // so the user's position is kept.
                    int s = SelectionStart;
                    int sl = SelectionLength;

                    // Show or hide the scrollbar
                    ScrollBars = enableScrollBars ? ScrollBars.Vertical : ScrollBars.None;
                    Select(s, sl);
                }
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            checkForScrollBars();
            base.OnTextChanged(e);
        }

        protected override void OnResize(System.EventArgs e)
        {
            checkForScrollBars();
            base.OnResize(e);
        }
    }
}
