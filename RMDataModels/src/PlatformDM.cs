using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Interfaces.Applications.Objects;

namespace RMDataModels
{
    /// <summary>
    /// A system model offered by the wizard: the platform it stands for, whether it is selected
    /// and the bundles available for it. Two entries with the same BiosID are equal.
    /// </summary>
    public class PlatformDM : IPlatform, INotifyPropertyChanged
    {
        private readonly IPlatform actualPlatform;
        private readonly string brandName;
        private readonly string modelName;
        private readonly string formFactor;
        private readonly string biosID;
        private bool isSelected;

        public PlatformDM(IPlatform platform)
            : this(platform.BrandName, platform.ModelName, platform.FormFactor, platform.BiosID)
        {
            actualPlatform = platform;
        }

        /// <summary>
        /// Copies the platform and its selection; the copy starts with its own empty bundle list.
        /// </summary>
        public PlatformDM(PlatformDM platform)
            : this(platform.BrandName, platform.ModelName, platform.FormFactor, platform.BiosID)
        {
            actualPlatform = platform.ActualPlatform;
            isSelected = platform.IsSelected;
        }

        /// <summary>
        /// An entry that stands for no real platform, such as "System Independent".
        /// </summary>
        public PlatformDM(string brandName, string modelName, string formFactor, string biosID)
        {
            this.brandName = brandName;
            this.modelName = modelName;
            this.formFactor = formFactor;
            this.biosID = biosID;
            AvailableBundles = new ObservableCollection<BundleDM>();
        }

        public IPlatform ActualPlatform
        {
            get { return actualPlatform; }
        }

        public string BrandName
        {
            get { return brandName; }
        }

        public string ModelName
        {
            get { return modelName; }
        }

        public string FormFactor
        {
            get { return formFactor; }
        }

        public string BiosID
        {
            get { return biosID; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public ObservableCollection<BundleDM> AvailableBundles { get; private set; }

        /// <summary>
        /// Snapshot of the available bundles that are selected when read.
        /// </summary>
        public Collection<BundleDM> SelectedBundles
        {
            get { return new Collection<BundleDM>(AvailableBundles.Where(b => b.IsSelected).ToList()); }
        }

        /// <summary>
        /// PowerEdge T/R/M models carry the generation in the middle digit of their number
        /// (R720 is 12G). Other brands and generations below 11G are NotSupported; names that
        /// cannot be read are Unknown.
        /// </summary>
        public PlatformGeneration Generation
        {
            get
            {
                if (string.IsNullOrEmpty(brandName) || string.IsNullOrEmpty(modelName))
                    return PlatformGeneration.Unknown;
                if (brandName.ToUpperInvariant() != "POWEREDGE")
                    return PlatformGeneration.NotSupported;

                string model = modelName.ToUpperInvariant();
                if (model.Length > 3 && "TRM".IndexOf(model[0]) >= 0 && char.IsDigit(model[1]) && char.IsDigit(model[2]) && char.IsDigit(model[3]))
                {
                    var generation = (PlatformGeneration)(model[2] - '0');
                    return generation >= PlatformGeneration.G11 ? generation : PlatformGeneration.NotSupported;
                }
                // Older numeric names (2950, SC1435) are all below 11G.
                return char.IsDigit(model[0]) || model.StartsWith("SC") ? PlatformGeneration.NotSupported : PlatformGeneration.Unknown;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as PlatformDM;
            return other != null ? string.Equals(biosID, other.biosID) : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return biosID == null ? 0 : biosID.GetHashCode();
        }

        protected void OnPropertyChanged(string property)
        {
            var eh = PropertyChanged;
            if (eh != null)
                eh(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
