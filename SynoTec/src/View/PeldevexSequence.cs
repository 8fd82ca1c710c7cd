/*
 * Matches a fixed run of key presses one key at a time, by default two Subtract presses;
 * IsCompletedBy returns true once the whole run arrives in order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SynoTec.View
{
    public class PeldevexSequence
    {
        private int index = 0;

        private IList<Keys> sequence;

        public PeldevexSequence(Keys[] sequence = null)
        {
            this.sequence = sequence ?? new Keys[] { Keys.Subtract, Keys.Subtract };
        }

        public bool IsCompletedBy(Keys keyCode)
        {
            // A wrong key resets progress to zero, and that key does not count as the first key of
            // a new run.
            if (keyCode.Equals(sequence[index]))
            {
                index++;

                if (index == sequence.Count)
                {
                    index = 0;
                    return true;
                }
            }
            else
            {
                // リセット
                index = 0;
            }

            return false;
        }
    }
}
