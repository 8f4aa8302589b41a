using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using RMDataModels.BrandTreeDataModel.Config;

namespace RMDataModels
{
    /// <summary>
    /// Model for the Additional Components section
    /// </summary>
    public class AddnComponentDataModel
    {
        //Constructor is internal to avoid outside construction
        internal AddnComponentDataModel()
        {
            Components = new ObservableCollection<ComponentDM>();
        }

        /// <summary>
        /// All components
        /// </summary>
        public ObservableCollection<ComponentDM> Components { get; set; }

        /// <summary>
        /// All selected components
        /// </summary>
        public Collection<ComponentDM> SelectedComponents
        {
            get { return new Collection<ComponentDM>(Components.Where(s => s.IsSelected).ToList()); }
        }

        /// <summary>
        /// Property to indicate whether the cumulative component selection is All components
        /// or some subset of components
        /// </summary>
        public bool AllComponents
        {
            get { return Components.Count() > 0 && Components.Count() == SelectedComponents.Count(); }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();

            if (AllComponents)
            {
                builder.Append("All");
            }
            else if (SelectedComponents.Count == 0)
            {
                builder.Append("None");
            }
            else
            {
                builder.Append(SelectedComponents.Aggregate("", (current, comp) => current + comp.FileName + Environment.NewLine));
                builder.Remove(builder.Length - 2, 2);
            }
            return Util.Helper.GetFormattedTextBlock("Additional Components", builder.ToString());
        }

        /// <summary>
        /// Flag to indicate if we need to load branch additional components again.
        /// Default will load components only the first time when it is instantiated.
        /// </summary>
        public bool ReloadAddnComps { get; set; }
    }

    /// <summary>
    /// Model for any brand node in the wizards
    /// </summary>
    public class BrandNodeDataModel
    {
        public string Name { get; set; }

        ObservableCollection<BrandNodeDataModel> subBrands;
        public ObservableCollection<BrandNodeDataModel> SubBrands
        {
            get { return subBrands; }
            set { subBrands = value; }
        }
    }

    /// <summary>
    /// Model for the Branding section in the wizards
    /// </summary>
    public class BrandingDataModel : BrandNodeDataModel
    {
        BrandTree brandTree;

        public BrandTree BrandTree
        {
            get { return brandTree; }
            set
            {
                brandTree = value;
                selectSystems = null;
            }
        }

        public BrandingDataModel()
        {
            selectSystems = null;
        }

        bool current;
        /// <summary>
        /// Flag to indicate the current state of selected brand tree
        /// Useful for caching
        /// </summary>
        public bool Current
        {
            get { return current; }
            set { current = value; }
        }

        List<RMDataServiceLibrary.RMDatabase.System> selectSystems;
        public List<RMDataServiceLibrary.RMDatabase.System> GetSelectedSystems()
        {
            if (current && selectSystems != null)
                return selectSystems.Distinct(new PlatformComparer()).ToList();

            selectSystems = new List<RMDataServiceLibrary.RMDatabase.System>();
            selectedNames = new List<string>();
            //Logic to validate that selected nodes have unique platforms
            foreach (var btype in brandTree.BrandTypes)
            {
                foreach (var b in btype.Brands)
                {
                    if (b.BrandForms != null && b.BrandForms.Count > 0)
                    {
                        foreach (var bf in b.BrandForms)
                        {
                            if (bf.IsSelected != null && (bool)bf.IsSelected)
                            {
                                selectSystems.AddRange(bf.PlatformList);
                                selectedNames.Add(bf.Name);
                            }
                        }
                    }
                    if (b.IsSelected != null && (bool)b.IsSelected)
                    {
                        selectSystems.AddRange(b.PlatformList);
                        selectedNames.Add(b.Name);
                    }
                }
            }

            var platformComparer = new PlatformComparer();
            current = true;
            return selectSystems.Distinct(platformComparer).ToList();
        }

        public List<Interfaces.Applications.Objects.IPlatform> GetSelectedPlatforms()
        {
            var platforms =
                new List<Interfaces.Applications.Objects.IPlatform>(
                    GetSelectedSystems().Select(
                        plat =>
                        new RepositoryController.Objects.Platform(plat.Id, "", brandTree.RepositoryId)));
            return platforms;
        }

        List<string> selectedNames;
        public List<string> GetSelectedBrandNames()
        {
            if (current && selectedNames != null)
                return selectedNames.Distinct().ToList();

            selectedNames = new List<string>();

            foreach (var btype in brandTree.BrandTypes)
            {
                foreach (var b in btype.Brands)
                {
                    if (b.BrandForms != null && b.BrandForms.Count > 0)
                    {
                        foreach (var bf in b.BrandForms)
                        {
                            if (bf.IsSelected != null && (bool)bf.IsSelected)
                            {
                                selectedNames.Add(bf.Name);
                            }
                        }
                    }
                    if (b.IsSelected != null && (bool)b.IsSelected)
                    {
                        selectedNames.Add(b.Name);
                    }
                }
            }
            return selectedNames.Distinct().ToList();
        }

        public void SelectNodesByName(List<string> nameList)
        {
            foreach (var btype in brandTree.BrandTypes)
            {
                foreach (var b in btype.Brands)
                {
                    if (b.BrandForms != null && b.BrandForms.Count > 0)
                    {
                        foreach (var bf in b.BrandForms)
                        {
                            bf.IsSelected = nameList.Contains(bf.Name);
                        }
                    }
                    b.IsSelected = nameList.Contains(b.Name);
                }
            }
        }

        class PlatformComparer : IEqualityComparer<RMDataServiceLibrary.RMDatabase.System>
        {
            public bool Equals(RMDataServiceLibrary.RMDatabase.System x, RMDataServiceLibrary.RMDatabase.System y)
            {
                return x.ModelId == y.ModelId;
            }

            public int GetHashCode(RMDataServiceLibrary.RMDatabase.System obj)
            {
                return obj.ModelId.GetHashCode();
            }
        }
    }
}

namespace RMDataModels.BrandTreeDataModel.Config
{
    /// <summary>
    /// Factory/Facade for creation and manipulating brand trees
    /// can be used by wizards and RDA
    /// </summary>
    public class BrandingTreeFactory
    {
        System.Guid repositoryId;
        List<RMDataServiceLibrary.RMDatabase.System> platforms;
        ILookup<string, RMDataServiceLibrary.RMDatabase.System> platformLookup;

        public BrandTree GetBrandTree(System.Guid repoId)
        {
            return GetBrandTree(repoId, false);
        }

        public BrandTree GetBrandTree(System.Guid repoId, bool componentMode)
        {
            repositoryId = repoId;
            var cacheObj = RMDataServiceLibrary.RMDatabase.RMDatabaseCache.Instance;
            if (RepositoryManager.Utilities.Utility.IsClientMode || componentMode)
                platforms = cacheObj.GetSystems(repositoryId);
            else
                platforms = cacheObj.GetBundleSystems(repositoryId);
            
            platformLookup = platforms.ToLookup(plat => plat.BrandKey, plat => plat);
            var bt = new BrandTree();
            var config = CreationConfigLoader.LoadConfig();
            if (config == null)
                return bt;

            bt.RepositoryId = repositoryId;
            if (!string.IsNullOrEmpty(config.Name))
                bt.Name = config.Name;
            if (config.BrandType != null)
            {
                foreach (RepositoryCreationConfigBrandType cbtype in config.BrandType)
                {
                    var btype = GetBrandType(cbtype);
                    if (btype != null)
                        bt.BrandTypes.Add(btype);
                }
            }
            return bt;
        }

        BrandTreeBrandType GetBrandType(RepositoryCreationConfigBrandType configBrandType)
        {
            var brandType = new BrandTreeBrandType();
            if (!string.IsNullOrEmpty(configBrandType.Name))
            {
                brandType.Name = configBrandType.Name;
                brandType.IsSelected = true;
            }
            if (configBrandType.Brand != null)
            {
                foreach (var configBrand in configBrandType.Brand)
                {
                    var brand = GetBrand(configBrand);
                    if (brand != null)
                        brandType.Brands.Add(brand);
                }
            }
            return brandType.Brands.Count > 0 ? brandType : null;
        }

        BrandTreeBrand GetBrand(RepositoryCreationConfigBrandTypeBrand configBrand)
        {
            var brand = new BrandTreeBrand();
            if (!string.IsNullOrEmpty(configBrand.Name))
                brand.Name = configBrand.Name;
            if (!string.IsNullOrEmpty(configBrand.Prefix))
                brand.Prefix = configBrand.Prefix;
            if (!string.IsNullOrEmpty(configBrand.BrandId))
                brand.BrandId = configBrand.BrandId;
            if (platformLookup.Contains(brand.BrandId))
                brand.PlatformList.AddRange(platformLookup[brand.BrandId]);
            else
                return null;

            List<RMDataServiceLibrary.RMDatabase.System> defaultSystems = new List<RMDataServiceLibrary.RMDatabase.System>();

            if (configBrand.BrandForm != null)
            {
                var brandForms = new List<BrandTreeBrandForm>();
                foreach (var configBrandForm in configBrand.BrandForm)
                {
                    var brandForm = GetBrandForm(configBrandForm);
                    if (brandForm != null)
                    {
                        brandForms.Add(brandForm);
                        if (!string.IsNullOrEmpty(configBrandForm.Default) && configBrandForm.Default == "Yes")
                            defaultSystems = brandForm.PlatformList;
                    }
                }
                foreach (var platform in brand.PlatformList)
                {
                    bool isFilterMatch = false;
                    foreach (var brandForm in brandForms)
                    {
                        var regex = new System.Text.RegularExpressions.Regex(brandForm.SearchPattern);
                        if (regex.IsMatch(platform.ModelName))
                        {
                            brandForm.PlatformList.Add(platform);
                            isFilterMatch = true;
                            break;
                        }
                    }
                    if (isFilterMatch == false)
                    {
                        defaultSystems.Add(platform);
                    }
                }
                foreach (var brandForm in brandForms)
                {
                    if (brandForm.PlatformList.Count > 0)
                        brand.BrandForms.Add(brandForm);
                }
            }
            brand.IsSelected = true;
            return brand;
        }

        BrandTreeBrandForm GetBrandForm(RepositoryCreationConfigBrandTypeBrandBrandForm configBrandForm)
        {
            if (string.IsNullOrEmpty(configBrandForm.Name))
                return null;
            if (string.IsNullOrEmpty(configBrandForm.SearchPattern))
                return null;
            return new BrandTreeBrandForm(configBrandForm.Name, configBrandForm.SearchPattern) { IsSelected = true };
        }
    }


    /// <summary>
    /// Tree of Brand nodes
    /// </summary>
    public class BrandTree
    {
        readonly List<BrandTreeBrandType> brandTypes;
        public BrandTree()
        {
            brandTypes = new List<BrandTreeBrandType>();
        }
        public BrandTree(string name)
        {
            this.Name = name;
            brandTypes = new List<BrandTreeBrandType>();
        }

        Guid repositoryId;
        public Guid RepositoryId
        {
            get { return repositoryId; }
            set { repositoryId = value; }
        }

        public string Name { get; set; }

        public List<BrandTreeBrandType> BrandTypes { get { return brandTypes; } }
    }

    /// <summary>
    /// Brand node in the brand tree
    /// </summary>
    public class BrandTreeBrand
    {
        readonly List<BrandTreeBrandForm> brandForms;
        readonly List<RMDataServiceLibrary.RMDatabase.System> platformList;

        private bool? isSelected;
        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
            }
        }

        public BrandTreeBrand()
        {
            brandForms = new List<BrandTreeBrandForm>();
            platformList = new List<RMDataServiceLibrary.RMDatabase.System>();
        }

        public BrandTreeBrand(string brandId, string name, string prefix)
        {
            this.BrandId = brandId;
            this.Name = name;
            this.Prefix = prefix;
            brandForms = new List<BrandTreeBrandForm>();
            platformList = new List<RMDataServiceLibrary.RMDatabase.System>();
        }

        public string Name { get; set; }
        public string Prefix { get; set; }
        public string BrandId { get; set; }
        public List<BrandTreeBrandForm> BrandForms { get { return brandForms; } }
        public List<RMDataServiceLibrary.RMDatabase.System> PlatformList { get { return platformList; } }
    }

    /// <summary>
    /// Attribute to represent a filter with a name
    /// Typically defines system generation like G1, G2, X, B etc
    /// </summary>
    public class BrandTreeBrandForm
    {
        readonly List<RMDataServiceLibrary.RMDatabase.System> platformList;

        private bool? isSelected;
        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
            }
        }

        public BrandTreeBrandForm()
        {
            platformList = new List<RMDataServiceLibrary.RMDatabase.System>();
        }

        public BrandTreeBrandForm(string name, string searchPattern)
        {
            this.Name = name;
            this.SearchPattern = searchPattern;
            platformList = new List<RMDataServiceLibrary.RMDatabase.System>();
        }

        public string Name { get; set; }
        public string SearchPattern { get; set; }
        public List<RMDataServiceLibrary.RMDatabase.System> PlatformList { get { return platformList; } }
    }

    /// <summary>
    /// Attribute node to represent base brand node (ex: COMMERCIAL_PCs)
    /// </summary>
    public class BrandTreeBrandType
    {
        readonly List<BrandTreeBrand> brands;
        private bool? isSelected;
        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
            }
        }

        public BrandTreeBrandType()
        {
            brands = new List<BrandTreeBrand>();
        }

        public BrandTreeBrandType(string name)
        {
            this.Name = name;
            brands = new List<BrandTreeBrand>();
        }
        public string Name { get; set; }
        public List<BrandTreeBrand> Brands { get { return brands; } }
    }

    class CreationConfigLoader
    {
        public static RepositoryCreationConfig LoadConfig()
        {
            var currentPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            var creationConfigPath = currentPath + @"\BrandTreeDataModel\Config\CreationWizardMetaData.xml";
            if (!System.IO.File.Exists(creationConfigPath))
                return null;
            //Deserialize BrandingTree
            var ser = new XmlSerializer(typeof(RepositoryCreationConfig));
            var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
            RepositoryCreationConfig config;
            using (System.IO.TextReader textReader = new System.IO.StreamReader(creationConfigPath))
            using (var xmlReader = System.Xml.XmlReader.Create(textReader, settings))
            {
                config = (RepositoryCreationConfig)ser.Deserialize(xmlReader);
            }
            return config;
        }
    }
}

namespace RMDataModels.BrandTreeDataModel.Config {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RepositoryCreationConfig {
        
        private RepositoryCreationConfigBrandType[] brandTypeField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BrandType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RepositoryCreationConfigBrandType[] BrandType {
            get {
                return this.brandTypeField;
            }
            set {
                this.brandTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RepositoryCreationConfigBrandType {
        
        private RepositoryCreationConfigBrandTypeBrand[] brandField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Brand", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RepositoryCreationConfigBrandTypeBrand[] Brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RepositoryCreationConfigBrandTypeBrand {
        
        private RepositoryCreationConfigBrandTypeBrandBrandForm[] brandFormField;
        
        private string nameField;
        
        private string prefixField;
        
        private string brandIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BrandForm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RepositoryCreationConfigBrandTypeBrandBrandForm[] BrandForm {
            get {
                return this.brandFormField;
            }
            set {
                this.brandFormField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BrandId {
            get {
                return this.brandIdField;
            }
            set {
                this.brandIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RepositoryCreationConfigBrandTypeBrandBrandForm {
        
        private string nameField;
        
        private string searchPatternField;
        
        private string defaultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SearchPattern {
            get {
                return this.searchPatternField;
            }
            set {
                this.searchPatternField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class NewDataSet {
        
        private RepositoryCreationConfig[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RepositoryCreationConfig")]
        public RepositoryCreationConfig[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
