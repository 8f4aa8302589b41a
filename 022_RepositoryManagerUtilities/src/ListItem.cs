using System;
using RollingLog;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// A display item for list controls. ToString returns Text, so controls show Text.
    /// </summary>
    public class ListItem
    {
        public string Text;
        public object Value;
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
        /// Two items are equal when Text matches and Value.ToString() matches, both ignoring case.
        /// Any other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ListItem)
            {
                ListItem objItem = (ListItem)obj;
                return
                (string.Compare(this.Text, objItem.Text, StringComparison.InvariantCultureIgnoreCase) == 0
                && (
                    this.Value.ToString().Equals(objItem.Value.ToString(), StringComparison.InvariantCultureIgnoreCase)
                    )
                );
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash is the reference-based one, so equal items can have different hashes in
            // dictionaries and sets.
            return base.GetHashCode();
        }
    }
}
