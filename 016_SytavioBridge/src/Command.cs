/*
 * Builds the text of a command line from an object's public properties by reflection, so
 * subclasses declare their command word and arguments as properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sytavio.Bridge
{
    public class Command
    {
        public Command() { }

        /// <summary>
        /// Each value is written with a trailing space unless its text is NOT_DEFINED. A null value
        /// writes NULL and stops the scan. The last space is then removed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder cmd = new StringBuilder();

            foreach (var prop in this.GetType().GetProperties())
            {
                if (prop.GetValue(this, null) == null || prop.GetValue(this, null).ToString() != "NOT_DEFINED")
                {
                    if (prop.GetValue(this, null) != null)
                    {
                        cmd.Append(Convert.ToString(prop.GetValue(this, null)));
                        cmd.Append(" ");
                    }
                    else
                    {
                        cmd.Append("NULL ");
                        break;
                    }
                }
            }

			cmd.Remove(cmd.Length-1, 1);

            return cmd.ToString();
        }

        /// <summary>
        /// For example, "A1B2" gives " $A1 $B2". An input of odd length makes the final Substring
        /// fail.
        /// </summary>
        public string IDCodeFormatting(string idCode)
        {
            StringBuilder sb=new StringBuilder();

            for (int i = 0; i < idCode.Length; i += 2)
            {
                sb.Append(" $");
                sb.Append(idCode.Substring(i, 2));
            }

            return sb.ToString();
        }
    }
}
