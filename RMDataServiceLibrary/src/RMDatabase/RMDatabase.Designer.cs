#pragma warning disable 1591

namespace RMDataServiceLibrary.RMDatabase
{
	#region Entities
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="JobFile")]
	public partial class JobFile : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new JobFile object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		/// <param name="jobId">Initial value of the JobId property.</param>
		/// <param name="updateFileId">Initial value of the UpdateFileId property.</param>
		public static JobFile CreateJobFile(global::System.Guid id, global::System.Guid jobId, global::System.Guid updateFileId)
		{
			return new JobFile
			{
				Id = id,
				JobId = jobId,
				UpdateFileId = updateFileId
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.Guid JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				this.ReportPropertyChanging("JobId");
				this._JobId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("JobId");
			}
		}
		private global::System.Guid _JobId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.Guid UpdateFileId
		{
			get
			{
				return this._UpdateFileId;
			}
			set
			{
				this.ReportPropertyChanging("UpdateFileId");
				this._UpdateFileId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("UpdateFileId");
			}
		}
		private global::System.Guid _UpdateFileId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string Param
		{
			get
			{
				return this._Param;
			}
			set
			{
				this.ReportPropertyChanging("Param");
				this._Param = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Param");
			}
		}
		private string _Param;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="JobInputParam")]
	public partial class JobInputParam : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new JobInputParam object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		/// <param name="jobId">Initial value of the JobId property.</param>
		public static JobInputParam CreateJobInputParam(global::System.Guid id, global::System.Guid jobId)
		{
			return new JobInputParam
			{
				Id = id,
				JobId = jobId
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.Guid JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				this.ReportPropertyChanging("JobId");
				this._JobId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("JobId");
			}
		}
		private global::System.Guid _JobId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string Catalog
		{
			get
			{
				return this._Catalog;
			}
			set
			{
				this.ReportPropertyChanging("Catalog");
				this._Catalog = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Catalog");
			}
		}
		private string _Catalog;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string Params
		{
			get
			{
				return this._Params;
			}
			set
			{
				this.ReportPropertyChanging("Params");
				this._Params = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Params");
			}
		}
		private string _Params;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string ReadMe
		{
			get
			{
				return this._ReadMe;
			}
			set
			{
				this.ReportPropertyChanging("ReadMe");
				this._ReadMe = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ReadMe");
			}
		}
		private string _ReadMe;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="JobTaskResult")]
	public partial class JobTaskResult : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new JobTaskResult object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		public static JobTaskResult CreateJobTaskResult(global::System.Guid id)
		{
			return new JobTaskResult
			{
				Id = id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.Guid> JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				this.ReportPropertyChanging("JobId");
				this._JobId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("JobId");
			}
		}
		private global::System.Nullable<global::System.Guid> _JobId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<int> TaskStatus
		{
			get
			{
				return this._TaskStatus;
			}
			set
			{
				this.ReportPropertyChanging("TaskStatus");
				this._TaskStatus = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("TaskStatus");
			}
		}
		private global::System.Nullable<int> _TaskStatus;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string ShortDescription
		{
			get
			{
				return this._ShortDescription;
			}
			set
			{
				this.ReportPropertyChanging("ShortDescription");
				this._ShortDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ShortDescription");
			}
		}
		private string _ShortDescription;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string LongDescription
		{
			get
			{
				return this._LongDescription;
			}
			set
			{
				this.ReportPropertyChanging("LongDescription");
				this._LongDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("LongDescription");
			}
		}
		private string _LongDescription;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="Language")]
	public partial class Language : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new Language object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		public static Language CreateLanguage(global::System.Guid id)
		{
			return new Language
			{
				Id = id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string LangCode
		{
			get
			{
				return this._LangCode;
			}
			set
			{
				this.ReportPropertyChanging("LangCode");
				this._LangCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("LangCode");
			}
		}
		private string _LangCode;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this.ReportPropertyChanging("Name");
				this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Name");
			}
		}
		private string _Name;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="LargeText")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class LargeText : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new LargeText object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		public static LargeText CreateLargeText(global::System.Guid id)
		{
			return new LargeText
			{
				Id = id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LargeTextField
		{
			get
			{
				return this._LargeTextField;
			}
			set
			{
				this.ReportPropertyChanging("LargeTextField");
				this._LargeTextField = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("LargeTextField");
			}
		}
		private string _LargeTextField;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.Guid> Parent_Id
		{
			get
			{
				return this._Parent_Id;
			}
			set
			{
				this.ReportPropertyChanging("Parent_Id");
				this._Parent_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("Parent_Id");
			}
		}
		private global::System.Nullable<global::System.Guid> _Parent_Id;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="LuCategory")]
	public partial class LuCategory : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new LuCategory object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		public static LuCategory CreateLuCategory(global::System.Guid id)
		{
			return new LuCategory
			{
				Id = id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this.ReportPropertyChanging("Name");
				this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Name");
			}
		}
		private string _Name;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				this.ReportPropertyChanging("Code");
				this._Code = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Code");
			}
		}
		private string _Code;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="OperatingSystem")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class OperatingSystem : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new OperatingSystem object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		public static OperatingSystem CreateOperatingSystem(global::System.Guid id)
		{
			return new OperatingSystem
			{
				Id = id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string OsCode
		{
			get
			{
				return this._OsCode;
			}
			set
			{
				this.ReportPropertyChanging("OsCode");
				this._OsCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("OsCode");
			}
		}
		private string _OsCode;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string OsVendor
		{
			get
			{
				return this._OsVendor;
			}
			set
			{
				this.ReportPropertyChanging("OsVendor");
				this._OsVendor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("OsVendor");
			}
		}
		private string _OsVendor;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string MajorVersion
		{
			get
			{
				return this._MajorVersion;
			}
			set
			{
				this.ReportPropertyChanging("MajorVersion");
				this._MajorVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("MajorVersion");
			}
		}
		private string _MajorVersion;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string MinorVersion
		{
			get
			{
				return this._MinorVersion;
			}
			set
			{
				this.ReportPropertyChanging("MinorVersion");
				this._MinorVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("MinorVersion");
			}
		}
		private string _MinorVersion;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string SpMajorVersion
		{
			get
			{
				return this._SpMajorVersion;
			}
			set
			{
				this.ReportPropertyChanging("SpMajorVersion");
				this._SpMajorVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("SpMajorVersion");
			}
		}
		private string _SpMajorVersion;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string SpMinorVersion
		{
			get
			{
				return this._SpMinorVersion;
			}
			set
			{
				this.ReportPropertyChanging("SpMinorVersion");
				this._SpMinorVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("SpMinorVersion");
			}
		}
		private string _SpMinorVersion;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string OsArch
		{
			get
			{
				return this._OsArch;
			}
			set
			{
				this.ReportPropertyChanging("OsArch");
				this._OsArch = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("OsArch");
			}
		}
		private string _OsArch;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this.ReportPropertyChanging("Name");
				this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Name");
			}
		}
		private string _Name;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="OperatingSystemLanguage")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class OperatingSystemLanguage : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new OperatingSystemLanguage object.
		/// </summary>
		/// <param name="operatingSystem_Id">Initial value of the OperatingSystem_Id property.</param>
		/// <param name="languages_Id">Initial value of the Languages_Id property.</param>
		public static OperatingSystemLanguage CreateOperatingSystemLanguage(global::System.Guid operatingSystem_Id, global::System.Guid languages_Id)
		{
			return new OperatingSystemLanguage
			{
				OperatingSystem_Id = operatingSystem_Id,
				Languages_Id = languages_Id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Guid OperatingSystem_Id
		{
			get
			{
				return this._OperatingSystem_Id;
			}
			set
			{
				if (this._OperatingSystem_Id != value)
				{
					this.ReportPropertyChanging("OperatingSystem_Id");
					this._OperatingSystem_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("OperatingSystem_Id");
				}
			}
		}
		private global::System.Guid _OperatingSystem_Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid Languages_Id
		{
			get
			{
				return this._Languages_Id;
			}
			set
			{
				if (this._Languages_Id != value)
				{
					this.ReportPropertyChanging("Languages_Id");
					this._Languages_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Languages_Id");
				}
			}
		}
		private global::System.Guid _Languages_Id;
	
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="RM15DatabaseModel", Name="PciInfo")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class PciInfo : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new PciInfo object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		/// <param name="deviceId">Initial value of the DeviceId property.</param>
		/// <param name="vendorId">Initial value of the VendorId property.</param>
		/// <param name="subDeviceId">Initial value of the SubDeviceId property.</param>
		/// <param name="subVendorId">Initial value of the SubVendorId property.</param>
		/// <param name="device_Id">Initial value of the Device_Id property.</param>
		public static PciInfo CreatePciInfo(global::System.Guid id, global::System.String deviceId, global::System.String vendorId, global::System.String subDeviceId, global::System.String subVendorId, global::System.Guid device_Id)
		{
			return new PciInfo
			{
				Id = id,
				DeviceId = deviceId,
				VendorId = vendorId,
				SubDeviceId = subDeviceId,
				SubVendorId = subVendorId,
				Device_Id = device_Id
			};
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if (this._Id != value)
				{
					this.ReportPropertyChanging("Id");
					this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Guid _Id;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.String DeviceId
		{
			get
			{
				return this._DeviceId;
			}
			set
			{
				this.ReportPropertyChanging("DeviceId");
				this._DeviceId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("DeviceId");
			}
		}
		private global::System.String _DeviceId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.String VendorId
		{
			get
			{
				return this._VendorId;
			}
			set
			{
				this.ReportPropertyChanging("VendorId");
				this._VendorId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("VendorId");
			}
		}
		private global::System.String _VendorId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.String SubDeviceId
		{
			get
			{
				return this._SubDeviceId;
			}
			set
			{
				this.ReportPropertyChanging("SubDeviceId");
				this._SubDeviceId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("SubDeviceId");
			}
		}
		private global::System.String _SubDeviceId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public global::System.String SubVendorId
		{
			get
			{
				return this._SubVendorId;
			}
			set
			{
				this.ReportPropertyChanging("SubVendorId");
				this._SubVendorId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("SubVendorId");
			}
		}
		private global::System.String _SubVendorId;
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Guid Device_Id
		{
			get
			{
				return this._Device_Id;
			}
			set
			{
				this.ReportPropertyChanging("Device_Id");
				this._Device_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("Device_Id");
			}
		}
		private global::System.Guid _Device_Id;
	
	}
	#endregion
}

#pragma warning restore 1591
