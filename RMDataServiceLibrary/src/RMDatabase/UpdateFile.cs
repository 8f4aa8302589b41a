/*
 * Defines the Entity Framework entity for an update-file record in the RM15DatabaseModel model,
 * with a key, an MD5 hash, three location strings, a size and an optional download date. Each
 * property setter wraps its field assignment in ReportPropertyChanging and ReportPropertyChanged,
 * so an attached object context records the edit and writes it on the next save. CreateUpdateFile
 * builds an instance with all required values set. Warning 1591 is switched off here because these
 * public members have no meaningful XML documentation.
 */
#pragma warning disable 1591

namespace  RMDataServiceLibrary.RMDatabase
{
    using global::System;
    using global::System.Data.Objects.DataClasses;
    using global::System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes data contract serialization keep object identity instead of copying a
    /// shared entity. The EdmEntityType namespace and name must match the conceptual model, or the
    /// context cannot map this class.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="UpdateFile")]
    public class UpdateFile : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Sets every property marked IsNullable=false. DownloadDate is nullable, so it stays null
        /// until assigned.
        /// </summary>
        public static UpdateFile CreateUpdateFile(global::System.Guid id, global::System.String mD5Hash, global::System.String baseLocation, global::System.String path, global::System.String actualLocation, global::System.Int64 size)
        {
            UpdateFile updateFile = new UpdateFile();
            updateFile.Id = id;
            updateFile.MD5Hash = mD5Hash;
            updateFile.BaseLocation = baseLocation;
            updateFile.Path = path;
            updateFile.ActualLocation = actualLocation;
            updateFile.Size = size;
            return updateFile;
        }

        private global::System.Guid _Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Only the key setter skips notification when the value is unchanged. Assigning
                // the same Id therefore does not mark the entity as modified.
                if (this._Id != value)
                {
                    // Changing must be reported before the field is written so the tracker can
                    // capture the original value. Changed is reported afterwards to mark the
                    // property dirty.
                    this.ReportPropertyChanging("Id");
                    // The Guid overload of SetValidValue has no null case and stores the value as
                    // given.
                    this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        private global::System.String _MD5Hash;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String MD5Hash
        {
            get
            {
                return this._MD5Hash;
            }
            set
            {
                this.ReportPropertyChanging("MD5Hash");
                // Passing false as isNullable makes SetValidValue reject null. A null hash throws
                // here rather than failing later at save time.
                this._MD5Hash = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("MD5Hash");
            }
        }

        private global::System.String _BaseLocation;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BaseLocation
        {
            get
            {
                return this._BaseLocation;
            }
            set
            {
                this.ReportPropertyChanging("BaseLocation");
                // BaseLocation follows the same non-null rule as MD5Hash, and so do Path and
                // ActualLocation below.
                this._BaseLocation = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("BaseLocation");
            }
        }

        private global::System.String _Path;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Path
        {
            get
            {
                return this._Path;
            }
            set
            {
                this.ReportPropertyChanging("Path");
                this._Path = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Path");
            }
        }

        private global::System.String _ActualLocation;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ActualLocation
        {
            get
            {
                return this._ActualLocation;
            }
            set
            {
                this.ReportPropertyChanging("ActualLocation");
                this._ActualLocation = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ActualLocation");
            }
        }

        private global::System.Int64 _Size;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                this.ReportPropertyChanging("Size");
                // Size is a 64-bit count, so values above Int32.MaxValue are stored without loss.
                this._Size = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Size");
            }
        }

        /// <summary>
        /// DownloadDate is held as a string, not a DateTime. Callers must convert it themselves.
        /// </summary>
        private global::System.String _DownloadDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DownloadDate
        {
            get
            {
                return this._DownloadDate;
            }
            set
            {
                this.ReportPropertyChanging("DownloadDate");
                // Passing true as isNullable lets null through, so a missing download date can be
                // saved.
                this._DownloadDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DownloadDate");
            }
        }

    }

}

#pragma warning restore 1591
