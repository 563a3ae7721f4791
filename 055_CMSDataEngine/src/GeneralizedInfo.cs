using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Public access to the general operations and values of an info object.
    /// </summary>
    public class GeneralizedInfo : ICMSObject, IDataContainer
    {
        private readonly BaseInfo mInfo;
        private InfoObjectCollections mChildren;
        private InfoObjectCollections mBindings;
        private InfoObjectCollections mOtherBindings;
        private InfoObjectCollections mChildDependencies;


        /// <summary>
        /// Data container of the object; null for objects that have none.
        /// </summary>
        public virtual IDataClass DataClass
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Class name of the object's data.
        /// </summary>
        public string ObjectClassName
        {
            get
            {
                return mInfo.ObjectClassName;
            }
        }


        /// <summary>
        /// Creates the access to the given object.
        /// </summary>
        protected internal GeneralizedInfo(BaseInfo info)
        {
            mInfo = info;
        }


        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public void SetObject()
        {
            mInfo.CallSetObject();
        }


        /// <summary>
        /// Deletes the object.
        /// </summary>
        public void DeleteObject()
        {
            mInfo.CallDeleteObject();
        }


        /// <summary>
        /// Deletes the row of the object from its table, without the actions of its provider.
        /// </summary>
        public void DeleteData()
        {
            ConnectionHelper.GetConnection().ExecuteQuery(mInfo.TypeInfo.ObjectClassName + ".delete", new object[,] { { "@ID", ObjectID, null } });
        }


        /// <summary>
        /// ID of the object.
        /// </summary>
        public int ObjectID
        {
            get
            {
                return mInfo.ObjectID;
            }
        }


        /// <summary>
        /// GUID of the object.
        /// </summary>
        public Guid ObjectGUID
        {
            get
            {
                return mInfo.ObjectGUID;
            }
        }


        /// <summary>
        /// Code name of the object.
        /// </summary>
        public string ObjectCodeName
        {
            get
            {
                return mInfo.ObjectCodeName;
            }
        }


        /// <summary>
        /// Display name of the object.
        /// </summary>
        public string ObjectDisplayName
        {
            get
            {
                return mInfo.ObjectDisplayName;
            }
        }


        /// <summary>
        /// Site ID of the object.
        /// </summary>
        public int ObjectSiteID
        {
            get
            {
                return mInfo.ObjectSiteID;
            }
        }


        /// <summary>
        /// Last modification time of the object.
        /// </summary>
        public DateTime ObjectLastModified
        {
            get
            {
                return mInfo.ObjectLastModified;
            }
        }


        /// <summary>
        /// GUID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string GUIDColumn
        {
            get { return mInfo.GUIDColumn; }
        }


        /// <summary>
        /// Code name column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string CodeNameColumn
        {
            get { return mInfo.CodeNameColumn; }
        }


        /// <summary>
        /// Site ID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string SiteIDColumn
        {
            get { return mInfo.SiteIDColumn; }
        }


        /// <summary>
        /// The first object of the same type meeting the WHERE condition (all objects for an empty one), null for none.
        /// </summary>
        public BaseInfo GetObject(string where)
        {
            var objects = new InfoObjectCollection(mInfo.TypeInfo.ObjectType) { WhereCondition = where, TopN = 1 };
            return objects.Cast<BaseInfo>().FirstOrDefault();
        }


        #region "Conversions"

        /// <summary>
        /// The object of the access.
        /// </summary>
        public static implicit operator BaseInfo(GeneralizedInfo info)
        {
            return (info != null) ? info.mInfo : null;
        }


        /// <summary>
        /// The general access of the object.
        /// </summary>
        public static implicit operator GeneralizedInfo(BaseInfo info)
        {
            return (info != null) ? info.Generalized : null;
        }

        #endregion


        #region "Type information"

        /// <summary>
        /// Type information of the object.
        /// </summary>
        public TypeInfo TypeInfo
        {
            get { return mInfo.TypeInfo; }
        }


        /// <summary>
        /// Object type name.
        /// </summary>
        public string ObjectType
        {
            get { return mInfo.TypeInfo.ObjectType; }
        }


        /// <summary>
        /// ID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string IDColumn
        {
            get { return mInfo.IDColumn; }
        }


        /// <summary>
        /// Parent ID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string ParentIDColumn
        {
            get { return TypeInfo.ParentIDColumn; }
        }


        /// <summary>
        /// Object type of the parent, "[Unknown]" for none.
        /// </summary>
        public string ParentObjectType
        {
            get { return TypeInfo.ParentObjectType; }
        }


        /// <summary>
        /// ID of the parent object, 0 for none.
        /// </summary>
        public int ObjectParentID
        {
            get { return (ParentIDColumn == TypeInfo.COLUMN_NAME_UNKNOWN) ? 0 : mInfo.GetIntegerValue(ParentIDColumn, 0); }
        }


        /// <summary>
        /// Dependencies of the type (TypeInfo.DependsOn), a row each: column, object type, required (bool?); null for none.
        /// </summary>
        public object[,] ObjectDependencies
        {
            get
            {
                List<ObjectDependency> deps = TypeInfo.DependsOn;
                if ((deps == null) || (deps.Count == 0))
                {
                    return null;
                }
                var result = new object[deps.Count, 3];
                for (int i = 0; i < deps.Count; i++)
                {
                    result[i, 0] = deps[i].DependencyColumn;
                    result[i, 1] = deps[i].DependencyObjectType;
                    result[i, 2] = (bool?)(deps[i].DependencyType == ObjectDependencyEnum.Required);
                }
                return result;
            }
        }


        /// <summary>
        /// Object type of the dependency with the index (see ObjectDependencies).
        /// </summary>
        public string GetDependencyObjectType(int index)
        {
            return (string)ObjectDependencies[index, 1];
        }


        /// <summary>
        /// Dependency columns whose objects are exported with the object, separated by ";" (none).
        /// </summary>
        public string ChildDependencyColumns
        {
            get { return ""; }
        }


        /// <summary>
        /// Registered object types whose parent is this type (not bindings), separated by ";".
        /// </summary>
        public string ChildObjectTypes
        {
            get { return string.Join(";", GetRelatedTypes(false)); }
        }


        /// <summary>
        /// Registered binding types whose parent is this type, separated by ";".
        /// </summary>
        public string BindingObjectTypes
        {
            get { return string.Join(";", GetRelatedTypes(true)); }
        }


        private IEnumerable<string> GetRelatedTypes(bool bindings)
        {
            return TypeInfo.GetObjectTypes().Where(type =>
            {
                TypeInfo ti = TypeInfo.GetTypeInfo(type);
                return (ti != null) && !ti.Inherited && (ti.IsBinding == bindings) && string.Equals(ti.ParentObjectType, ObjectType, StringComparison.OrdinalIgnoreCase);
            });
        }

        #endregion


        #region "Collections"

        /// <summary>
        /// Child objects by child type.
        /// </summary>
        public InfoObjectCollections Children
        {
            get { return mChildren ?? (mChildren = new InfoObjectCollections(this, GetRelatedTypes(false))); }
        }


        /// <summary>
        /// Binding objects by binding type.
        /// </summary>
        public InfoObjectCollections Bindings
        {
            get { return mBindings ?? (mBindings = new InfoObjectCollections(this, GetRelatedTypes(true))); }
        }


        /// <summary>
        /// Bindings where the object is the other side (none are declared).
        /// </summary>
        public InfoObjectCollections OtherBindings
        {
            get { return mOtherBindings ?? (mOtherBindings = new InfoObjectCollections(this, new string[0])); }
        }


        /// <summary>
        /// Objects of the child dependencies (ChildDependencyColumns) by object type.
        /// </summary>
        public InfoObjectCollections ChildDependencies
        {
            get { return mChildDependencies ?? (mChildDependencies = new InfoObjectCollections(this, new string[0])); }
        }


        /// <summary>
        /// Meta files of the object; null as no type declares them (TypeInfo.HasMetaFiles).
        /// </summary>
        public InfoObjectCollection MetaFiles
        {
            get { return null; }
        }


        /// <summary>
        /// Related objects; null as no type declares them (TypeInfo.HasObjectRelationships).
        /// </summary>
        public InfoObjectCollection RelatedObjects
        {
            get { return null; }
        }


        /// <summary>
        /// Scheduled tasks of the object; null as no type declares them (TypeInfo.HasScheduledTasks).
        /// </summary>
        public InfoObjectCollection ScheduledTasks
        {
            get { return null; }
        }


        /// <summary>
        /// Processes of the object; null as no type declares them (TypeInfo.HasProcesses).
        /// </summary>
        public InfoObjectCollection Processes
        {
            get { return null; }
        }


        /// <summary>
        /// True once disconnected: the collections hold only the objects loaded into them, nothing is read.
        /// </summary>
        public bool IsDisconnected { get; private set; }


        /// <summary>
        /// Disconnects the object from the database (see IsDisconnected); its collections are emptied.
        /// </summary>
        public void Disconnect()
        {
            IsDisconnected = true;
            mChildren = mBindings = mOtherBindings = mChildDependencies = null;
        }

        #endregion


        #region "Copies"

        /// <summary>
        /// True for a copy made by Clone.
        /// </summary>
        public bool IsClone { get; private set; }


        /// <summary>
        /// New object of the same class with the same values.
        /// </summary>
        public GeneralizedInfo Clone()
        {
            var clone = (BaseInfo)Activator.CreateInstance(mInfo.GetType());
            foreach (string column in ColumnNames ?? new List<string>())
            {
                clone.SetValue(column, mInfo.GetValue(column));
            }
            clone.Generalized.IsClone = true;
            return clone.Generalized;
        }


        /// <summary>
        /// Inserts a copy of the object as a new object (no ID, a new GUID, the names of the settings when given) and returns it.
        /// </summary>
        /// <param name="settings">Cloning settings</param>
        /// <param name="result">Cloning results</param>
        public BaseInfo InsertAsClone(CloneSettings settings, CloneResult result)
        {
            var clone = Clone();
            clone.SetValue(IDColumn, null);
            if (GUIDColumn != TypeInfo.COLUMN_NAME_UNKNOWN)
            {
                clone.SetValue(GUIDColumn, Guid.NewGuid());
            }
            if (!string.IsNullOrEmpty(settings.CodeName))
            {
                clone.SetValue(CodeNameColumn, settings.CodeName);
            }
            if (!string.IsNullOrEmpty(settings.DisplayName))
            {
                clone.SetValue(mInfo.TypeInfo.DisplayNameColumn, settings.DisplayName);
            }
            clone.mInfo.CallInsertAsClone(settings, result, mInfo);
            settings.Translations.RegisterNewID(ObjectType, ObjectID, clone.ObjectID);
            clone.mInfo.CallInsertAsClonePostprocessing(settings, result, mInfo);
            if (result != null)
            {
                result.Clone = clone.mInfo;
            }
            return clone.mInfo;
        }


        /// <summary>
        /// Inserts the row of the object into its table, without the actions of its provider.
        /// </summary>
        public void InsertData()
        {
            ((AbstractInfo)mInfo).Insert();
        }


        /// <summary>
        /// Value of the column (property) of the object, or null.
        /// </summary>
        public object GetProperty(string columnName)
        {
            return GetValue(columnName);
        }


        /// <summary>
        /// Swaps the order (orderColumn, by default the type's OrderColumn) of the object with the previous sibling
        /// (same parent and site); the first object stays.
        /// </summary>
        public void MoveObjectUp(string orderColumn = null)
        {
            MoveObject(orderColumn ?? mInfo.TypeInfo.OrderColumn, true);
        }


        /// <summary>
        /// Swaps the order (orderColumn, by default the type's OrderColumn) of the object with the next sibling
        /// (same parent and site); the last object stays.
        /// </summary>
        public void MoveObjectDown(string orderColumn = null)
        {
            MoveObject(orderColumn ?? mInfo.TypeInfo.OrderColumn, false);
        }


        private void MoveObject(string orderColumn, bool up)
        {
            int order = CMS.GlobalHelper.ValidationHelper.GetInteger(GetValue(orderColumn), 0);
            string where = "[" + orderColumn + "] " + (up ? "<" : ">") + " " + order;
            foreach (string column in new[] { ParentIDColumn, SiteIDColumn })
            {
                if (column != TypeInfo.COLUMN_NAME_UNKNOWN)
                {
                    int value = CMS.GlobalHelper.ValidationHelper.GetInteger(GetValue(column), 0);
                    where += " AND [" + column + "]" + ((value > 0) ? " = " + value : " IS NULL");
                }
            }
            var neighbours = new InfoObjectCollection(ObjectType) { WhereCondition = where, OrderBy = "[" + orderColumn + "]" + (up ? " DESC" : " ASC"), TopN = 1 };
            BaseInfo neighbour = neighbours.Cast<BaseInfo>().FirstOrDefault();
            if (neighbour == null)
            {
                return;
            }
            SetValue(orderColumn, neighbour.GetValue(orderColumn));
            neighbour.SetValue(orderColumn, order);
            SetObject();
            neighbour.Generalized.SetObject();
        }


        /// <summary>
        /// The object of the same type with the ID, or null.
        /// </summary>
        public BaseInfo GetObject(int id)
        {
            return GetObject(IDColumn + " = " + id);
        }

        #endregion


        #region "Serialization"

        /// <summary>
        /// The object's values as an XML element (the class's safe name for no root name), a child element per
        /// non-null column in XML form; binary columns (base64) only with binary.
        /// </summary>
        public string ToXML(string rootName, bool binary)
        {
            rootName = rootName ?? TranslationHelper.GetSafeClassName(ObjectClassName);
            var sb = new StringBuilder("<" + rootName + ">");
            foreach (var column in GetExportedValues(binary))
            {
                string text;
                object value = column.Value;
                if (value is DateTime)
                {
                    text = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
                }
                else if (value is byte[])
                {
                    text = Convert.ToBase64String((byte[])value);
                }
                else if (value is bool)
                {
                    text = XmlConvert.ToString((bool)value);
                }
                else
                {
                    text = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                sb.Append("<" + column.Key + ">" + SecurityElement.Escape(text) + "</" + column.Key + ">");
            }
            return sb.Append("</" + rootName + ">").ToString();
        }


        /// <summary>
        /// The object's non-null values as a JSON object (wrapped in a key for a root name); dates in the
        /// round-trip format, binary columns (base64) only with binary.
        /// </summary>
        public string ToJSON(string rootName, bool binary)
        {
            var values = new Dictionary<string, object>();
            foreach (var column in GetExportedValues(binary))
            {
                object value = column.Value;
                if (value is DateTime)
                {
                    value = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                }
                else if (value is byte[])
                {
                    value = Convert.ToBase64String((byte[])value);
                }
                else if (value is Guid)
                {
                    value = value.ToString();
                }
                values[column.Key] = value;
            }
            string json = new JavaScriptSerializer().Serialize(values);
            return string.IsNullOrEmpty(rootName) ? json : "{\"" + rootName + "\":" + json + "}";
        }


        private IEnumerable<KeyValuePair<string, object>> GetExportedValues(bool binary)
        {
            foreach (string column in ColumnNames ?? new List<string>())
            {
                object value = mInfo.GetValue(column);
                if ((value != null) && (value != DBNull.Value) && (binary || !(value is byte[])))
                {
                    yield return new KeyValuePair<string, object>(column, value);
                }
            }
        }

        #endregion


        #region "IDataContainer"

        public List<string> ColumnNames
        {
            get { return mInfo.ColumnNames; }
        }


        public object this[string columnName]
        {
            get { return mInfo.GetValue(columnName); }
            set { mInfo.SetValue(columnName, value); }
        }


        public object GetValue(string columnName)
        {
            return mInfo.GetValue(columnName);
        }


        public bool SetValue(string columnName, object value)
        {
            return mInfo.SetValue(columnName, value);
        }


        public bool TryGetValue(string columnName, out object value)
        {
            return mInfo.TryGetValue(columnName, out value);
        }


        public bool ContainsColumn(string columnName)
        {
            return mInfo.ContainsColumn(columnName);
        }

        #endregion
    }
}
