using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.GlobalEventHelper;


namespace CMS.DataEngine
{
    /// <summary>
    /// Abstract info object. Inherits from BaseInfo and contains data container storing the table row data.
    /// </summary>
    [Serializable]
    public abstract class AbstractInfo : BaseInfo, ISearchable
    {
        #region "Variables"

        /// <summary>
        /// Instance of class providing data access methods for the object.
        /// </summary>
        protected IDataClass mDataClass = null;


        /// <summary>
        /// Indicates whether to update version GUID.
        /// </summary>
        protected bool mUpdateVersionGUID = true;


        /// <summary>
        /// Indicates whether binary files should be deleted.
        /// </summary>
        private bool mDeleteFiles = true;

        #endregion


        #region "Properties"

        /// <summary>
        /// Instance of class providing data access methods for the object.
        /// </summary>
        public virtual IDataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }


        /// <summary>
        /// The public access of an info object, which exposes its data container.
        /// </summary>
        protected override GeneralizedInfo CreateGeneralized()
        {
            return new GeneralizedAbstractInfo(this);
        }


        /// <summary>
        /// Value of the specified column.
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public virtual object this[string columnName]
        {
            get
            {
                return GetValue(columnName);
            }
            set 
            { 
                SetValue(columnName, value); 
            }
        }


        /// <summary>
        /// Indicates whether to update version GUID.
        /// </summary>
        public virtual bool UpdateVersionGUID
        {
            get
            {
                return this.mUpdateVersionGUID;
            }
            set
            {
                this.mUpdateVersionGUID = value;
            }
        }


        /// <summary>
        /// Gets or sets the DataConnection object used for the data operations.
        /// </summary>
        public virtual GeneralConnection Connection
        {
            get
            {
                if (mDataClass != null)
                {
                    return mDataClass.Connection;
                }
                return null;
            }
            set
            {
                if (mDataClass != null)
                {
                    mDataClass.Connection = value;
                }
            }
        }


        /// <summary>
        /// GUID of the info object.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                // "[Unknown]" marks a type without a GUID column; reads then return Guid.Empty and
                // writes are ignored instead of failing.
                if (this.GUIDColumn == "[Unknown]")
                {
                    return Guid.Empty;
                }
                else
                {
                    // The GUID column may hold null or a non-GUID value; both read back as
                    // Guid.Empty, so Empty means "no GUID" rather than a stored value.
                    return ValidationHelper.GetGuid(this[this.GUIDColumn], Guid.Empty);
                }
            }
            set
            {
                if (this.GUIDColumn != "[Unknown]")
                {
                    if (value == Guid.Empty)
                    {
                        // Guid.Empty is written as null so the column stays empty, which lets
                        // Insert and Update detect it and generate a new GUID.
                        this[this.GUIDColumn] = null;
                    }
                    else
                    {
                        this[this.GUIDColumn] = value;
                    }
                }
            }
        }


        /// <summary>
        /// Last modified time of the info object.
        /// </summary>
        public virtual DateTime LastModified
        {
            get
            {
                if (this.TimeStampColumn == "[Unknown]")
                {
                    return DateTimeHelper.ZERO_TIME;
                }
                else
                {
                    // A missing or unparsable time stamp reads as ZERO_TIME, which Insert and
                    // Update treat as "not set" and replace with the current time.
                    return ValidationHelper.GetDateTime(this[this.TimeStampColumn], DateTimeHelper.ZERO_TIME);
                }
            }
            set
            {
                if (this.TimeStampColumn != "[Unknown]")
                {
                    if (value == DateTimeHelper.ZERO_TIME)
                    {
                        // ZERO_TIME is stored as null, so assigning it clears the stamp and the
                        // next save writes DateTime.Now even when UpdateTimeStamp is off.
                        this[this.TimeStampColumn] = null;
                    }
                    else
                    {
                        this[this.TimeStampColumn] = value;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the column names (even if column doesn't have non-NULL value in DataRow).
        /// If the DataRow is not set, returns null.
        /// </summary>
        protected override List<string> GetColumnNames()
        {
            // Object can have only one data row, so do not join with parent.
            if (mDataClass == null)
            {
                return null;
            }
            else
            {
                return new List<string>(mDataClass.ColumnNames);
            }
        }


        /// <summary>
        /// True when the column's value was changed since the object was read or saved.
        /// </summary>
        public virtual bool ItemChanged(string columnName)
        {
            return (mDataClass != null) && mDataClass.ItemChanged(columnName);
        }


        /// <summary>
        /// Names of the columns whose values differ from those loaded or last saved.
        /// </summary>
        public override List<string> ChangedColumns()
        {
            return (mDataClass == null) ? new List<string>() : new List<string>(Array.FindAll(mDataClass.ColumnNames, mDataClass.ItemChanged));
        }


        /// <summary>
        /// Indicates whether binary files should be deleted or not. 
        /// Code only property. All binary files (images, attachments) should be automatically deleted by default.
        /// </summary>
        public virtual bool DeleteFiles
        {
            get
            {
                return mDeleteFiles;
            }
            set
            {
                mDeleteFiles = value;
            }
        }

        #endregion


        #region "Overriden methods"

        /// <summary>
        /// Deletes the object
        /// </summary>
        protected override void DeleteObject()
        {
            this.Delete();
        }
        
        
        /// <summary>
        /// Inserts or updates given object
        /// </summary>
        protected override void SetObject()
        {
            if (IDColumn != "[Unknown]")
            {
                // An ID of zero or less means the row has not been saved yet, so it is inserted;
                // any positive ID is updated in place.
                if (ObjectID > 0)
                {
                    // Update existing object
                    Update();
                }
                else
                {
                    // Insert as new object
                    Insert();
                }
            }
            else
            {
                // Verify existence of the data
                IInfoObject copy = this.GetExisting();
                // Without an ID column the only way to tell a new row from a stored one is to look
                // it up, so existence decides between Insert and Update.
                if (copy == null)
                {
                    Insert();
                }
                else
                {
                    Update();
                }
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor - Creates a new instance of first registered type info.
        /// NOTE: Do not use this constructor for info objects, use it only for abstract info of the infoprovider.
        /// </summary>
        public AbstractInfo()
            : this(null, false)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="createData">Indicates whether data container should be automatically created</param>
        protected AbstractInfo(TypeInfo typeInfo, bool createData)
            : base(typeInfo)
        {
            // Create the data only if required
            if (createData)
            {
                // Do not create the data container for empty infos
                if (ObjectClassName != "[Unknown]")
                {
                    // Create the data container with the defaults of a new object
                    mDataClass = DataClassFactory.NewDataClass(ObjectClassName);
                    LoadDefaultData();
                }
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        protected AbstractInfo(TypeInfo typeInfo)
            : this(typeInfo, true)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dr">Data row with object data</param>
        protected AbstractInfo(TypeInfo typeInfo, DataRow dr)
            : base(typeInfo)
        {
            if (ObjectClassName != "[Unknown]")
            {
                mDataClass = DataClassFactory.NewDataClass(ObjectClassName, dr);
            }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dr">Data row with the object data</param>
        /// <param name="conn">Database connection to use for updates</param>
        protected AbstractInfo(TypeInfo typeInfo, DataRow dr, GeneralConnection conn)
            : base(typeInfo)
        {
            // Do not create data when no class name defined
            if (ObjectClassName != "[Unknown]")
            {
                // Create the data container
                mDataClass = DataClassFactory.NewDataClass(ObjectClassName, dr, conn);

                // Load the default data if data row is null
                if (dr == null)
                {
                    // Defaults are loaded only for a brand new object with no row; a supplied row
                    // keeps its own values.
                    LoadDefaultData();
                }
            }
        }


        /// <summary>
        /// Constructor - Initializes the class instance with the given IDataClass.
        /// Does not set the binding to the sourceData, creates new instance based on the sourceData.
        /// </summary>
        /// <param name="sourceData">Source data</param>
        public AbstractInfo(IDataClass sourceData)
            : this(null, sourceData, false)
        {
        }


        /// <summary>
        /// Constructor - Initializes the class instance with the given IDataClass.
        /// </summary>
        /// <param name="typeInfo">Type information</param>
        /// <param name="sourceData">Source data</param>
        /// <param name="keepSourceData">If false, the constructor does not set the binding to the sourceData, creates new instance based on the sourceData</param>
        protected AbstractInfo(TypeInfo typeInfo, IDataClass sourceData, bool keepSourceData)
            : this(typeInfo, false)
        {
            if (sourceData == null)
            {
                // Both the cloning and the direct binding below need a source, so a null source
                // fails here rather than leaving the info without a data container.
                throw new Exception("[AbstractInfo]: Source data cannot be null.");
            }

            if (keepSourceData)
            {
                // Use the source data directly
                mDataClass = sourceData;   
            }
            else
            {
                // Clone the source data
                mDataClass = sourceData.Clone();
            }
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected AbstractInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Key names and types must match GetObjectData exactly, or deserialization fails.
            mDataClass = (IDataClass)info.GetValue("DataClass", typeof(IDataClass));
            mUpdateVersionGUID = (bool)info.GetValue("UpdateVersionGUID", typeof(bool));
        }


        /// <summary>
        /// Initializes the serialization info with the object data
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>        
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DataClass", mDataClass);
            info.AddValue("UpdateVersionGUID", mUpdateVersionGUID);
        }

        #endregion


        #region "Other methods"

        /// <summary>
        /// Loads the default data
        /// </summary>
        protected override void LoadDefaultData()
        {
            // Nothing
        }


        /// <summary>
        /// (Re)sets the database connection for the info object to use for further data access.
        /// </summary>
        /// <param name="conn">High-level connection object</param>
        public virtual void UpdateConnection(GeneralConnection conn)
        {
            if (conn != null)
            {
                this.Connection = conn;
            }
        }


        /// <summary>
        /// Returns true if object contains the given column. If object is generalized, it tests also related data column
        /// </summary>
        /// <param name="columnName">Column name</param>
        public override bool ContainsColumn(string columnName)
        {
            bool result = false;
            if (this.mDataClass != null)
            {
                result = this.mDataClass.ContainsColumn(columnName);
            }

            object relatedData = this.RelatedData;
            // Columns missing from the own data are looked up in RelatedData, so a generalized
            // object answers for both sources; own columns win.
            if (!result && (relatedData != null) && (relatedData is IDataContainer))
            {
                result = (relatedData as IDataContainer).ContainsColumn(columnName);
            }
            
            return result;
        }


        /// <summary>
        /// Deletes current instance of BaseInfo
        /// </summary>
        public virtual void Delete()
        {
            // Delete process
            TypeInfo.RaiseOnBeforeDelete(this);
            // Before-delete handlers run first and can still read the row; after-delete handlers
            // see the removed state.
            this.DataClass.Delete(true);
            TypeInfo.RaiseOnAfterDelete(this);

            // Update the time stamp
            if (this.TouchCacheDependencies)
            {
                // Cache keys are touched only after the database change, so dependent caches never
                // reload stale data.
                this.TouchKeys();
            }
        }


        /// <summary>
        /// Inserts current instance of BaseInfo
        /// </summary>
        public virtual void Insert()
        {
            // Update the GUID
            if ((GUIDColumn != "[Unknown]") && (ObjectGUID == Guid.Empty))
            {
                // Every inserted row gets a GUID when the type has a GUID column and none was
                // assigned.
                ObjectGUID = Guid.NewGuid();
            }

            // Update the time stamp
            if (this.TimeStampColumn != "[Unknown]")
            {
                // If Last modified time not set or UpdateTimeStamp enabled
                if (this.UpdateTimeStamp || (ObjectLastModified == DateTimeHelper.ZERO_TIME))
                {
                    // The stamp is refreshed on every save when UpdateTimeStamp is on; otherwise
                    // only a missing stamp is filled, which keeps explicitly set times such as
                    // imported ones.
                    SetValue(this.TimeStampColumn, DateTime.Now);
                }
            }

            // Insert process
            TypeInfo.RaiseOnBeforeInsert(this);
            // GUID and time stamp are set before the before-insert event so handlers see the final
            // values.
            this.DataClass.Insert();
            TypeInfo.RaiseOnAfterInsert(this);

            // Update the time stamp
            if (this.TouchCacheDependencies)
            {
                this.TouchKeys();
            }
        }


        /// <summary>
        /// Updates current instance of BaseInfo
        /// </summary>
        public override void Update()
        {
            // Update the GUID
            if ((GUIDColumn != "[Unknown]") && (ObjectGUID == Guid.Empty))
            {
                ObjectGUID = Guid.NewGuid();
            }

            // Update the time stamp
            if (this.TimeStampColumn != "[Unknown]")
            {
                // If Last modified time not set or UpdateTimeStamp enabled
                if (this.UpdateTimeStamp || (ObjectLastModified == DateTimeHelper.ZERO_TIME))
                {
                    // Same rule as Insert: a time already set is kept unless UpdateTimeStamp is
                    // on.
                    SetValue(this.TimeStampColumn, DateTime.Now);
                }
            }

            // Update process
            TypeInfo.RaiseOnBeforeUpdate(this);
            this.DataClass.Update();
            TypeInfo.RaiseOnAfterUpdate(this);
            

            // Update the time stamp
            if (this.TouchCacheDependencies)
            {
                this.TouchKeys();
            }
        }


        /// <summary>
        /// Sets value of the specified column.
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <param name="value">Column value</param>
        public override bool SetValue(string columnName, object value)
        {
            bool result = false;
            if (mDataClass != null)
            {
                // Returns true only if some container accepted the column; when neither does, the
                // value is dropped and false is returned.
                result = this.mDataClass.SetValue(columnName, value);
            }

            object relatedData = this.RelatedData;
            if (!result && (relatedData != null) && (relatedData is IDataContainer))
            {
                result = (relatedData as IDataContainer).SetValue(columnName, value);
            }

            return result;
        }


        /// <summary>
        /// Tries to get the value from the current info or related.
        /// </summary>
        /// <param name="columnName">Column name to get</param>
        /// <param name="value">Result value</param>
        public override bool TryGetValue(string columnName, out object value)
        {
            bool result = false;
            value = null;
            if (mDataClass != null)
            {
                result = this.mDataClass.TryGetValue(columnName, out value);
            }

            object relatedData = this.RelatedData;
            if (!result && (relatedData != null) && (relatedData is IDataContainer))
            {
                // RelatedData is read only when the own data lacks the column, so own columns hide
                // same-named related ones.
                result = (relatedData as IDataContainer).TryGetValue(columnName, out value);
            }

            return result;
        }


        /// <summary>
        /// Returns value of the specified column. 
        /// </summary>
        /// <param name="columnName">Column name to get</param>
        public override object GetValue(string columnName)
        {
            object result = null;
            // A missing column yields null, which callers cannot tell apart from a stored null;
            // use TryGetValue to distinguish them.
            TryGetValue(columnName, out result);

            return result;
        }


        /// <summary>
        /// Updates the time stamp.
        /// </summary>
        public void TouchKeys()
        {
            if (this.TouchCacheDependencies)
            {
                // Keys are touched only when TouchCacheDependencies is set; web farm task logging
                // follows LogWebFarmTasks.
                CacheHelper.TouchKeys(this.GetDependencyCacheKeys(null, null), this.LogWebFarmTasks, false);
            }
        }

        #endregion
       
        #region "ISearchable Members"
        
        /// <summary>
        /// Gets or sets the type of the individual search document.
        /// Use standardized T.OBJECTCODE.COLUMNNAME naming convention recommended.
        /// </summary>
        public virtual string SearchType
        {
            // For BaseInfo, type is by default fixed to ObjectClassName
            get
            {
                // The search type is always the class name; the setter ignores assigned values.
                return ObjectClassName;
            }
            // Can't be changed for BaseInfo object
            set
            {
            }
        }


        /// <summary>
        /// Gets document with the item for indexing and fills document with object content.
        /// </summary>
        /// <param name="info">Extra info which can be added to the search document</param>
        public virtual Lucene.Net.Documents.Document GetSearchDocument(ISearchIndexInfo info)
        {
            // Returns null when no class definition is found, so callers must handle a missing
            // document.
            DataClassInfo dci = DataClassInfoProvider.GetDataClass(ObjectClassName, this.mDataClass.Connection);
            if (dci != null)
            {
                Dictionary<Guid, SearchSettingsInfo> specialSettings = null;
                if ((dci.ClassSearchSettingsInfos != null) && (dci.ClassSearchSettingsInfos.Items != null))
                {
                    specialSettings = dci.ClassSearchSettingsInfos.Items;
                }

                DateTime datePublished = DateTimeHelper.ZERO_TIME;

                // The creation date is read only when the configured column really exists in the
                // row; otherwise the document gets ZERO_TIME.
                if ((dci != null) && !string.IsNullOrEmpty(dci.ClassSearchCreationDateColumn) && mDataClass.DataRow.Table.Columns.Contains(dci.ClassSearchCreationDateColumn))
                {
                    datePublished = ValidationHelper.GetDateTime(GetValue(dci.ClassSearchCreationDateColumn), DateTimeHelper.ZERO_TIME);
                }

                object[] param = { SearchType, this.ObjectID.ToString(), "invariantifieldivaluei", datePublished, "invariantifieldivaluei" };

                Lucene.Net.Documents.Document doc = ModuleEntry.ProcessModuleCommand("cms.site", "createsearchfield", param) as Lucene.Net.Documents.Document;
                // The ID column name is stored in the document so an index hit can be mapped back
                // to its row.
                object[] paramId = { doc, "_idcolumnname", TypeInfo.IDColumn, true, false };

                ModuleEntry.ProcessModuleCommand("cms.site", "addsearchfield", paramId);

                if (specialSettings != null)
                {
                    StringBuilder sb = new StringBuilder(1024);

                    // BaseInfo - searchable fields are taken from settings
                    foreach (SearchSettingsInfo settingInfo in specialSettings.Values)
                    {
                        if (settingInfo != null)
                        {
                            object rtfContent = this.GetValue(settingInfo.Name);
                            string fieldContent = Convert.ToString(rtfContent);

                            // Only fields marked as content and non-empty are merged into the
                            // combined text, each with a leading space as a separator.
                            if (settingInfo.Content && !string.IsNullOrEmpty(fieldContent))
                            {
                                object[] parameters = { fieldContent, false };
                                string embeddedContent = Convert.ToString(ModuleEntry.ProcessModuleCommand("cms.site", "preparesearchcontentvalue", parameters));

                                sb.Append(" ");
                                sb.Append(embeddedContent);
                            }

                            // Add other data fields
                            if (settingInfo.Searchable)
                            {
                                // A field can be both merged into the content and stored
                                // separately; these are two independent flags.
                                object[] paramsCustom = { doc, settingInfo.Name, this.GetValue(settingInfo.Name), settingInfo.Searchable, settingInfo.Tokenized };
                                ModuleEntry.ProcessModuleCommand("cms.site", "addsearchfield", paramsCustom);
                            }
                        }
                    }

                    string content = sb.ToString();
                    sb = null;
                    // Handlers receive the combined content before the custom handler can replace
                    // it; the after-handler value is what gets indexed.
                    TypeInfo.RaiseOnGetContent(this, content);

                    // Evaluate event from the provider
                    if (SettingsKeyProvider.UseCustomHandlers)
                    {
                        // Content event
                        content = EventHelper.GetDataHandler().OnGetContent(this, content);
                    }

                    // An empty combined content adds no "_content" field at all.
                    if (!String.IsNullOrEmpty(content))
                    {
                        object[] paramsCustom = { doc, "_content", content, false, true };
                        ModuleEntry.ProcessModuleCommand("cms.site", "addsearchfield", paramsCustom);
                    }
                }

                return doc;
            }

            return null;
        }


        #endregion
    }
}
