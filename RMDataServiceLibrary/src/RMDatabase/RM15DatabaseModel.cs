/*
 * Defines Entity Framework entity classes that derive from EntityObject and map entity types of
 * the RM15DatabaseModel conceptual model. The mapped types are Bundle, Component, Category and
 * BundleO, plus three link entities, each keyed on a pair of Guids: BundleBundleO, BundleComponent
 * and BundleSystem. Each class has a static factory that fills its key and required columns. Every
 * property setter wraps its field write between ReportPropertyChanging and ReportPropertyChanged,
 * so an ObjectContext tracking the object can record the edit. No navigation properties are
 * declared, so rows relate only through Guid columns that callers must match in their own queries.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace RMDataServiceLibrary.RMDatabase
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="Bundle")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Bundle : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Bundle object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="repository_Id">Initial value of the Repository_Id property.</param>
        public static Bundle CreateBundle(global::System.Guid id, global::System.Guid repository_Id)
        {
            // Builds a detached Bundle with only the key and the one required id filled in. Every
            // other column keeps its default, so the strings and nullable values start as null.
            // The assignments go through the public setters, so they run the same
            // notify-and-validate path as any later edit. Example: CreateBundle(a, r) returns an
            // object with Id == a, Repository_Id == r, Name == null and Size == null.
            Bundle bundle = new Bundle();
            bundle.Id = id;
            bundle.Repository_Id = repository_Id;
            return bundle;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// EntityKeyProperty=true makes Id the identity Entity Framework uses to track and save
        /// this row. DataMemberAttribute includes it when the object is serialized as a data
        /// contract. IsReference=true on the class keeps shared instances as single references in
        /// that output.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The equality guard makes assigning the current value a no-op with no
                // notifications. Entity Framework refuses key changes on an attached entity, so
                // only detached or newly added objects should have their key changed.
                if (_Id != value)
                {
                    // The changing report must precede the write so the tracker can capture the
                    // original value. The changed report after it records the new value; swapping
                    // them would log the wrong original.
                    this.ReportPropertyChanging("Id");
                    // For a Guid, SetValidValue returns the value as given; it performs no range
                    // or emptiness check.
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;

        /// <summary>
        /// IsNullable=true here matches the true passed to SetValidValue below, so the model and
        /// the setter agree that Name may be null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Non-key setters have no equality guard, so every assignment raises both
                // notifications, even one that stores the value already held.
                this.ReportPropertyChanging("Name");
                // With isNullable true, SetValidValue lets null through and stores it. With false,
                // as in Category.Name, it throws a ConstraintException on null instead.
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        /// <summary>
        /// Optional free-text column; any string, including null or empty, is accepted as is, with
        /// no length check here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // The notification pair surrounds the write in the same order as every other
                // setter in these classes.
                this.ReportPropertyChanging("Description");
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;

        /// <summary>
        /// Type is held as a plain string rather than an enum, so its allowed values are not
        /// checked by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                this.ReportPropertyChanging("Type");
                this._Type = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Type");
            }
        }
        private global::System.String _Type;

        /// <summary>
        /// Path is an unvalidated string; nothing here checks its format or normalizes separators.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Path
        {
            get
            {
                return _Path;
            }
            set
            {
                this.ReportPropertyChanging("Path");
                this._Path = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Path");
            }
        }
        private global::System.String _Path;

        /// <summary>
        /// ImportantInfoUrl is stored as text only; it is not parsed or checked as a URI before
        /// being saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ImportantInfoUrl
        {
            get
            {
                return _ImportantInfoUrl;
            }
            set
            {
                this.ReportPropertyChanging("ImportantInfoUrl");
                this._ImportantInfoUrl = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ImportantInfoUrl");
            }
        }
        private global::System.String _ImportantInfoUrl;

        /// <summary>
        /// RevisionHistory is a single nullable string column; any structure inside it is left to
        /// the callers that write and read it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RevisionHistory
        {
            get
            {
                return _RevisionHistory;
            }
            set
            {
                this.ReportPropertyChanging("RevisionHistory");
                this._RevisionHistory = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RevisionHistory");
            }
        }
        private global::System.String _RevisionHistory;

        /// <summary>
        /// Nullable DateTime, so a bundle may have no recorded add date; the factory leaves it
        /// null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateAdded
        {
            get
            {
                return _DateAdded;
            }
            set
            {
                this.ReportPropertyChanging("DateAdded");
                // The one-argument SetValidValue overload for a nullable DateTime stores the
                // value, null included, without changing it.
                this._DateAdded = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DateAdded");
            }
        }
        private Nullable<global::System.DateTime> _DateAdded;

        /// <summary>
        /// ReleaseId is text, not a Guid, so it is compared and stored as an ordinary string.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ReleaseId
        {
            get
            {
                return _ReleaseId;
            }
            set
            {
                this.ReportPropertyChanging("ReleaseId");
                this._ReleaseId = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ReleaseId");
            }
        }
        private global::System.String _ReleaseId;

        /// <summary>
        /// Optional description paired in name with ImportantInfoUrl; the two columns are set
        /// independently, and nothing keeps them in step.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ImportantInfoDescription
        {
            get
            {
                return _ImportantInfoDescription;
            }
            set
            {
                this.ReportPropertyChanging("ImportantInfoDescription");
                this._ImportantInfoDescription = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ImportantInfoDescription");
            }
        }
        private global::System.String _ImportantInfoDescription;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

        /// <summary>
        /// Required foreign id: the attribute says IsNullable=false and the type is a non-nullable
        /// Guid, so every Bundle carries some value. The factory is where callers must supply it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Guid Repository_Id
        {
            get { return _Repository_Id; }
            set
            {
                // Unlike the Id setter, this one has no equality guard, so reassigning the same
                // repository id still marks the property as changed.
                this.ReportPropertyChanging("Repository_Id");
                this._Repository_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Repository_Id");
            }
        }
        private global::System.Guid _Repository_Id;

        /// <summary>
        /// Optional link column: Nullable&lt;Guid&gt; lets a bundle have no category. With no
        /// navigation property, the matching Category must be found by comparing this value with
        /// Category.Id.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> Category_Id
        {
            get { return _Category_Id; }
            set
            {
                this.ReportPropertyChanging("Category_Id");
                // Null passes through SetValidValue unchanged for a nullable Guid, so clearing the
                // category is done by assigning null.
                this._Category_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Category_Id");
            }
        }
        private Nullable<global::System.Guid> _Category_Id;
        /// <summary>
        /// Nullable Guid for the bundle's system reference; independent of the BundleSystem link
        /// entities, which hold their own pairs and are not kept in sync by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> Systems_Id
        {
            get { return _Systems_Id; }
            set
            {
                this.ReportPropertyChanging("Systems_Id");
                this._Systems_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Systems_Id");
            }
        }
        private Nullable<global::System.Guid> _Systems_Id;

        /// <summary>
        /// Optional here, whereas Component.ComponentType_Id is a required Guid; code copying
        /// between the two must handle the null case.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> ComponentType_Id
        {
            get { return _ComponentType_Id; }
            set
            {
                this.ReportPropertyChanging("ComponentType_Id");
                this._ComponentType_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ComponentType_Id");
            }
        }
        private Nullable<global::System.Guid> _ComponentType_Id;
        /// <summary>
        /// Size is a nullable 64-bit integer; null and any long value, negative included, are
        /// stored without a range check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> Size
        {
            get { return _Size; }
            set
            {
                this.ReportPropertyChanging("Size");
                this._Size = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Size");
            }
        }
        private Nullable<global::System.Int64> _Size;
        /// <summary>
        /// VendorVersion is kept as free text, so version ordering cannot be derived from it
        /// without parsing elsewhere.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VendorVersion
        {
            get
            {
                return _VendorVersion;
            }
            set
            {
                this.ReportPropertyChanging("VendorVersion");
                this._VendorVersion = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("VendorVersion");
            }
        }
        private global::System.String _VendorVersion;
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="BundleBundleO")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BundleBundleO : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BundleBundleO object.
        /// </summary>
        /// <param name="bundle_Id">Initial value of the Bundle_Id property.</param>
        /// <param name="bundleOS_Id">Initial value of the BundleOS_Id property.</param>
        public static BundleBundleO CreateBundleBundleO(global::System.Guid bundle_Id, global::System.Guid bundleOS_Id)
        {
            // Both arguments become key parts, so the pair (bundle_Id, bundleOS_Id) is this row's
            // identity. Creating the same pair twice describes the same link row, not a second
            // one.
            BundleBundleO bundleBundleO = new BundleBundleO();
            bundleBundleO.Bundle_Id = bundle_Id;
            bundleBundleO.BundleOS_Id = bundleOS_Id;
            return bundleBundleO;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// First part of a two-part key. EntityKeyProperty is true on both Guid properties, and
        /// neither may be null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Bundle_Id
        {
            get
            {
                return _Bundle_Id;
            }
            set
            {
                // The guard skips notification when the value is unchanged, which matters for key
                // parts that must not change on an attached entity.
                if (_Bundle_Id != value)
                {
                    this.ReportPropertyChanging("Bundle_Id");
                    this._Bundle_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Bundle_Id");
                }
            }
        }
        private global::System.Guid _Bundle_Id;

        /// <summary>
        /// Second key part; together with Bundle_Id it forms the composite key of this link entity.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid BundleOS_Id
        {
            get
            {
                return _BundleOS_Id;
            }
            set
            {
                // Same guard as the first key part: only an actual change raises notifications.
                if (_BundleOS_Id != value)
                {
                    this.ReportPropertyChanging("BundleOS_Id");
                    this._BundleOS_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BundleOS_Id");
                }
            }
        }
        private global::System.Guid _BundleOS_Id;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="BundleComponent")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BundleComponent : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BundleComponent object.
        /// </summary>
        /// <param name="bundle_Id">Initial value of the Bundle_Id property.</param>
        /// <param name="components_Id">Initial value of the Components_Id property.</param>
        public static BundleComponent CreateBundleComponent(global::System.Guid bundle_Id, global::System.Guid components_Id)
        {
            // Fills both parts of the composite key. A link row carries no other data, so these
            // two Guids are its whole content.
            BundleComponent bundleComponent = new BundleComponent();
            bundleComponent.Bundle_Id = bundle_Id;
            bundleComponent.Components_Id = components_Id;
            return bundleComponent;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Key part holding a bundle id; no navigation property resolves it, so joins are made by
        /// matching Guids in queries.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Bundle_Id
        {
            get
            {
                return _Bundle_Id;
            }
            set
            {
                // Equal values return early, leaving the change tracker untouched.
                if (_Bundle_Id != value)
                {
                    this.ReportPropertyChanging("Bundle_Id");
                    this._Bundle_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Bundle_Id");
                }
            }
        }
        private global::System.Guid _Bundle_Id;

        /// <summary>
        /// Second key part. Several BundleComponent rows may share one Bundle_Id, each with a
        /// different Components_Id.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Components_Id
        {
            get
            {
                return _Components_Id;
            }
            set
            {
                // Guarded like every key setter in these classes, so reassigning the current value
                // is silent.
                if (_Components_Id != value)
                {
                    this.ReportPropertyChanging("Components_Id");
                    this._Components_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Components_Id");
                }
            }
        }
        private global::System.Guid _Components_Id;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="BundleO")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BundleO : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BundleO object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static BundleO CreateBundleO(global::System.Guid id)
        {
            // Only the key is required; the three string columns start as null.
            BundleO bundleO = new BundleO();
            bundleO.Id = id;
            return bundleO;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// Identity of a BundleO row. It is the value a BundleBundleO.BundleOS_Id would need to
        /// hold to pair with it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The guard avoids raising key-change notifications when the same Guid is assigned
                // again.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;

        /// <summary>
        /// Nullable string column stored without validation; null and empty are both accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OsCode
        {
            get
            {
                return _OsCode;
            }
            set
            {
                this.ReportPropertyChanging("OsCode");
                this._OsCode = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OsCode");
            }
        }
        private global::System.String _OsCode;

        /// <summary>
        /// Another optional text column; set independently of OsCode and Name, with no cross-field
        /// rule.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OsVendor
        {
            get
            {
                return _OsVendor;
            }
            set
            {
                this.ReportPropertyChanging("OsVendor");
                this._OsVendor = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OsVendor");
            }
        }
        private global::System.String _OsVendor;

        /// <summary>
        /// Optional here, unlike Category.Name, which is required and rejects null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="BundleSystem")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BundleSystem : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BundleSystem object.
        /// </summary>
        /// <param name="bundle_Id">Initial value of the Bundle_Id property.</param>
        /// <param name="system_Id">Initial value of the System_Id property.</param>
        public static BundleSystem CreateBundleSystem(global::System.Guid bundle_Id, global::System.Guid system_Id)
        {
            // Sets the two key parts of a bundle-to-system link; nothing here checks that either
            // id exists in another table.
            BundleSystem bundleSystem = new BundleSystem();
            bundleSystem.Bundle_Id = bundle_Id;
            bundleSystem.System_Id = system_Id;
            return bundleSystem;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// Composite key part; both Bundle_Id and System_Id carry EntityKeyProperty=true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Bundle_Id
        {
            get
            {
                return _Bundle_Id;
            }
            set
            {
                // Unchanged values skip the changing and changed reports entirely.
                if (_Bundle_Id != value)
                {
                    this.ReportPropertyChanging("Bundle_Id");
                    this._Bundle_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Bundle_Id");
                }
            }
        }
        private global::System.Guid _Bundle_Id;

        /// <summary>
        /// Second key part of the pair that identifies a BundleSystem row.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid System_Id
        {
            get
            {
                return _System_Id;
            }
            set
            {
                // The same guard pattern as the other key setters, so assigning the value already
                // held has no effect.
                if (_System_Id != value)
                {
                    this.ReportPropertyChanging("System_Id");
                    this._System_Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("System_Id");
                }
            }
        }
        private global::System.Guid _System_Id;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="Category")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Category : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Category object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Category CreateCategory(global::System.Guid id, global::System.String name)
        {
            // Name is required by the model, so the factory takes it up front. Passing null makes
            // the Name setter throw a ConstraintException, and no Category is returned.
            Category category = new Category();
            category.Id = id;
            category.Name = name;
            return category;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Key of Category; Component.Category_Id, Component.LuCategory_Id and Bundle.Category_Id
        /// are plain Guids that callers can compare with it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The guard keeps repeated assignment of the current key from reaching the change
                // tracker.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;

        /// <summary>
        /// IsNullable=false here pairs with the false passed to SetValidValue below; the two must
        /// stay in agreement.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // With isNullable false, SetValidValue throws a ConstraintException on null. An
                // empty string is not null, so it is still accepted.
                this._Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        /// <summary>
        /// Code is optional, unlike Name; null is stored as is.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                this.ReportPropertyChanging("Code");
                this._Code = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Code");
            }
        }
        private global::System.String _Code;

        #endregion


        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="Component")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Component : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Component object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="category_Id">Initial value of the Category_Id property.</param>
        /// <param name="repository_Id">Initial value of the Repository_Id property.</param>
        /// <param name="componentType_Id">Initial value of the ComponentType_Id property.</param>
        /// <param name="luCategory_Id">Initial value of the LuCategory_Id property.</param>
        public static Component CreateComponent(global::System.Guid id, global::System.Guid category_Id, global::System.Guid repository_Id, global::System.Guid componentType_Id, global::System.Guid luCategory_Id)
        {
            // All five arguments are non-nullable Guids: the key plus four required reference ids.
            // Every Component is therefore created with a value for each. The string and date
            // columns stay null until set.
            Component component = new Component();
            component.Id = id;
            component.Category_Id = category_Id;
            component.Repository_Id = repository_Id;
            component.ComponentType_Id = componentType_Id;
            component.LuCategory_Id = luCategory_Id;
            return component;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// Entity key of Component, used by the change tracker to identify the row and by
        /// data-contract serialization as a member.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Early exit on an equal value; only a real key change raises notifications.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;

        /// <summary>
        /// Optional component name; null allowed both by the attribute and by the true passed to
        /// SetValidValue.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        /// <summary>
        /// ReleaseId is a string here as on Bundle, so the two can be compared as text.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ReleaseId
        {
            get
            {
                return _ReleaseId;
            }
            set
            {
                this.ReportPropertyChanging("ReleaseId");
                this._ReleaseId = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ReleaseId");
            }
        }
        private global::System.String _ReleaseId;

        /// <summary>
        /// PackageId is free text with no format enforced by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PackageId
        {
            get
            {
                return _PackageId;
            }
            set
            {
                this.ReportPropertyChanging("PackageId");
                this._PackageId = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PackageId");
            }
        }
        private global::System.String _PackageId;

        /// <summary>
        /// HashMD5 is stored as a string; this class neither computes it nor checks its length or
        /// characters.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String HashMD5
        {
            get
            {
                return _HashMD5;
            }
            set
            {
                this.ReportPropertyChanging("HashMD5");
                this._HashMD5 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("HashMD5");
            }
        }
        private global::System.String _HashMD5;

        /// <summary>
        /// Optional storage path held as text, set and read independently of Bundle.Path.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Path
        {
            get
            {
                return _Path;
            }
            set
            {
                this.ReportPropertyChanging("Path");
                this._Path = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Path");
            }
        }
        private global::System.String _Path;

        /// <summary>
        /// Nullable date; null means no value was set, since the factory never fills it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                this.ReportPropertyChanging("CreationDate");
                this._CreationDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreationDate");
            }
        }
        private Nullable<global::System.DateTime> _CreationDate;

        /// <summary>
        /// Separate from CreationDate; no ordering between the two dates is enforced here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ReleaseDate
        {
            get
            {
                return _ReleaseDate;
            }
            set
            {
                this.ReportPropertyChanging("ReleaseDate");
                this._ReleaseDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ReleaseDate");
            }
        }
        private Nullable<global::System.DateTime> _ReleaseDate;

        /// <summary>
        /// Vendor version string; stored without parsing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VendorVersion
        {
            get
            {
                return _VendorVersion;
            }
            set
            {
                this.ReportPropertyChanging("VendorVersion");
                this._VendorVersion = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("VendorVersion");
            }
        }
        private global::System.String _VendorVersion;

        /// <summary>
        /// Another version string beside VendorVersion; the two are independent columns with no
        /// rule linking them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TorritixVersion
        {
            get
            {
                return _TorritixVersion;
            }
            set
            {
                this.ReportPropertyChanging("TorritixVersion");
                this._TorritixVersion = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TorritixVersion");
            }
        }
        private global::System.String _TorritixVersion;

        /// <summary>
        /// PackageType is an unchecked string, so any value a caller assigns is saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PackageType
        {
            get
            {
                return _PackageType;
            }
            set
            {
                this.ReportPropertyChanging("PackageType");
                this._PackageType = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PackageType");
            }
        }
        private global::System.String _PackageType;

        /// <summary>
        /// Optional description; accepts null, empty or any text.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;

        /// <summary>
        /// ValidStatus is held as a free string rather than a flag or enum, so the set of valid
        /// states is not enforced by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ValidStatus
        {
            get
            {
                return _ValidStatus;
            }
            set
            {
                this.ReportPropertyChanging("ValidStatus");
                this._ValidStatus = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ValidStatus");
            }
        }
        private global::System.String _ValidStatus;

        /// <summary>
        /// VersionHash is stored as given; this class does not compute it from the version fields.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VersionHash
        {
            get
            {
                return _VersionHash;
            }
            set
            {
                this.ReportPropertyChanging("VersionHash");
                this._VersionHash = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("VersionHash");
            }
        }
        private global::System.String _VersionHash;

        /// <summary>
        /// ImportantInfo holds text directly, whereas Bundle splits similar data into
        /// ImportantInfoUrl and ImportantInfoDescription.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ImportantInfo
        {
            get
            {
                return _ImportantInfo;
            }
            set
            {
                this.ReportPropertyChanging("ImportantInfo");
                this._ImportantInfo = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ImportantInfo");
            }
        }
        private global::System.String _ImportantInfo;

        /// <summary>
        /// Optional add date, left null by the factory.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateAdded
        {
            get
            {
                return _DateAdded;
            }
            set
            {
                this.ReportPropertyChanging("DateAdded");
                this._DateAdded = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DateAdded");
            }
        }
        private Nullable<global::System.DateTime> _DateAdded;

        /// <summary>
        /// Criticality is kept as a string, so comparing or ranking values is left to callers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Criticality
        {
            get
            {
                return _Criticality;
            }
            set
            {
                this.ReportPropertyChanging("Criticality");
                this._Criticality = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Criticality");
            }
        }
        private global::System.String _Criticality;

        /// <summary>
        /// Required here, unlike Bundle.Category_Id: a non-nullable Guid that the factory always
        /// sets.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Category_Id
        {
            get
            {
                return _Category_Id;
            }
            set
            {
                // No equality guard, so each assignment, even of an equal Guid, reports a change.
                this.ReportPropertyChanging("Category_Id");
                this._Category_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Category_Id");
            }
        }
        private global::System.Guid _Category_Id;

        /// <summary>
        /// Required repository id, supplied through the factory and never null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Repository_Id
        {
            get
            {
                return _Repository_Id;
            }
            set
            {
                this.ReportPropertyChanging("Repository_Id");
                this._Repository_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Repository_Id");
            }
        }
        private global::System.Guid _Repository_Id;

        /// <summary>
        /// Required component type id; the factory is the point where it must be given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ComponentType_Id
        {
            get
            {
                return _ComponentType_Id;
            }
            set
            {
                this.ReportPropertyChanging("ComponentType_Id");
                this._ComponentType_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ComponentType_Id");
            }
        }
        private global::System.Guid _ComponentType_Id;

        /// <summary>
        /// Required Guid alongside Category_Id. Both are plain columns, so a caller can set them
        /// independently of each other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid LuCategory_Id
        {
            get
            {
                return _LuCategory_Id;
            }
            set
            {
                // The same changing-write-changed sequence as every other setter, so the tracker
                // sees this edit like the rest.
                this.ReportPropertyChanging("LuCategory_Id");
                this._LuCategory_Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LuCategory_Id");
            }
        }
        private global::System.Guid _LuCategory_Id;

        #endregion

        #region Navigation Properties
        #endregion

        #region Primitive Types' Read-Only Properties
        #endregion

        #region Complex Type Properties
        #endregion



    }

    #endregion

}
