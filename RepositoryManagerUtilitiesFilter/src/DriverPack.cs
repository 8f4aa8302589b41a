/*
 * Flags two driver-pack kinds as a search filter, tags the instance with the DriverPack search
 * criterion, and renders the chosen kinds as a pipe-separated string.
 */
using System;

namespace RepositoryManager.Utilities.Filters
{
    [Serializable]
    public class DriverPack : SearchFilterBase
    {
        private bool pedriver;
        private bool uscdriver;

        public bool Pedriver
        {
            get { return pedriver; }
            set { pedriver = value; }
        }

        public bool Uscdriver
        {
            get { return uscdriver; }
            set { uscdriver = value; }
        }

        /// <summary>
        /// Both flags start false, so ToString on a default instance returns an empty string.
        /// </summary>
        public DriverPack()
            : base()
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.DriverPack;
        }

        public DriverPack(bool pedriver, bool uscdriver)
            : base()
        {
            this.pedriver = pedriver;
            this.uscdriver = uscdriver;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.DriverPack;
        }

        public override string ToString()
        {
            string str = string.Empty;
            // Pedriver is always written before Uscdriver; with both set the result is the PE
            // value, "|", the USC value, "|", and the trailing pipe is kept.
            if(Pedriver)
            {
                str += SearchStrings.PEDRIVERPACK + "|";
            }
            if(Uscdriver)
            {
                str += SearchStrings.USCDRIVERPACK + "|";
            }

            return str;
        }
    }
}
