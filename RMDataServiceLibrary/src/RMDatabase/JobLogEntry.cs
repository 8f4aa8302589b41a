#pragma warning disable 1591

namespace RMDataServiceLibrary.RMDatabase
{
    /// <summary>
    /// One log line of a job, in the JobLogEntries set.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="JobLogEntry")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class JobLogEntry : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new JobLogEntry object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static JobLogEntry CreateJobLogEntry(global::System.Guid id)
        {
            // Only the key is set; JobId, EntryTime and both descriptions stay null until they are
            // assigned.
            JobLogEntry jobLogEntry = new JobLogEntry();
            jobLogEntry.Id = id;
            return jobLogEntry;
        }

        /// <summary>
        /// EntityKeyProperty=true makes Id the entity key, and IsNullable=false matches the
        /// non-nullable Guid.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the value Id already holds raises no change notifications, while the
                // other setters report even an unchanged value.
                if (_Id != value)
                {
                    // The change tracker is told before the store and again after it, in that
                    // order.
                    this.ReportPropertyChanging("Id");
                    this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;

        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> JobId
        {
            get
            {
                return _JobId;
            }
            set
            {
                // Null is a valid value here, as IsNullable=true on the attribute allows.
                this.ReportPropertyChanging("JobId");
                this._JobId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("JobId");
            }
        }
        private global::System.Nullable<global::System.Guid> _JobId;

        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> EntryTime
        {
            get
            {
                return _EntryTime;
            }
            set
            {
                this.ReportPropertyChanging("EntryTime");
                this._EntryTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EntryTime");
            }
        }
        private global::System.Nullable<global::System.DateTime> _EntryTime;

        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShortDescription
        {
            get
            {
                return _ShortDescription;
            }
            set
            {
                this.ReportPropertyChanging("ShortDescription");
                // The second argument, true, lets null through; if it were false, SetValidValue
                // would throw for a null string.
                this._ShortDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ShortDescription");
            }
        }
        private global::System.String _ShortDescription;

        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String LongDescription
        {
            get
            {
                return _LongDescription;
            }
            set
            {
                this.ReportPropertyChanging("LongDescription");
                // The same null rule applies as for ShortDescription, and no length limit is
                // checked here.
                this._LongDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LongDescription");
            }
        }
        private global::System.String _LongDescription;
    }
}
