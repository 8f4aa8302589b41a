/*
 * Pairs display text with an arbitrary value, so the item shows its Text through ToString and is
 * matched case-insensitively on both text and value.
 */
using System;
using RollingLog;

namespace RepositoryManager.Utilities
{
    public class ListItem
    {
        public string Text;
        public object Value;
        /// <summary>
        /// Free extra data that plays no part in equality or hashing.
        /// </summary>
        public object Tag;

        public ListItem(string strText, object objValue)
        {
            Text = strText;
            Value = objValue;
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Two ListItems are equal when their Text and the string forms of their Value match
        /// ignoring case, so ("Disk", 5) equals ("DISK", "5"). Any other object falls back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ListItem)
            {
                ListItem objItem = (ListItem)obj;
                return
                (string.Compare(this.Text, objItem.Text, StringComparison.InvariantCultureIgnoreCase) == 0
                && (
                    string.Equals(this.Value == null ? null : this.Value.ToString(), objItem.Value == null ? null : objItem.Value.ToString(), StringComparison.InvariantCultureIgnoreCase)
                    )
                );
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash uses Text and Value.ToString() ignoring case, matching Equals.
            string strValue = this.Value == null ? null : this.Value.ToString();
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Text ?? string.Empty)
                ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(strValue ?? string.Empty);
        }
    }
}
