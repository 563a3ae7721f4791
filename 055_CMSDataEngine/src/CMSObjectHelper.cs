using System;
using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Operations over the objects of all modules, and the tables of exported objects.
    /// </summary>
    public static class CMSObjectHelper
    {
        /// <summary>
        /// Drops the cached read-only object of the type: none are cached here (GetObject makes a new one each time).
        /// </summary>
        public static void RemoveReadOnlyObjects(string objectType, bool logTasks)
        {
        }


        /// <summary>
        /// Drops all cached read-only objects: none are cached here.
        /// </summary>
        public static void ClearReadOnlyObjects(bool logTasks)
        {
        }



        /// <summary>
        /// Clears the hashtables of all loaded modules.
        /// </summary>
        /// <param name="logTasks">Log web farm tasks so that the other servers clear theirs</param>
        public static void ClearHashtables(bool logTasks)
        {
            foreach (ModuleInfo module in ModuleEntry.Modules)
            {
                if (module.Module != null)
                {
                    module.Module.ClearHashtables(logTasks);
                }
            }
        }


        /// <summary>
        /// Name of the table (and XML element) of the object's data: its safe class name.
        /// </summary>
        public static string GetTableName(GeneralizedInfo obj)
        {
            return TranslationHelper.GetSafeClassName(obj.ObjectClassName).ToLowerInvariant();
        }


        /// <summary>
        /// New empty object of the registered object type, null for none.
        /// </summary>
        public static BaseInfo GetObject(string objectType)
        {
            return TranslationHelper.GetObject(objectType);
        }


        /// <summary>
        /// Empty tables (GetTableName) for the data of the object's type and, with children, of its child and
        /// binding types included to their parent's data for the operation, down the hierarchy.
        /// </summary>
        public static DataSet GetObjectsDataSet(OperationTypeEnum operation, GeneralizedInfo obj, bool children)
        {
            var ds = new DataSet();
            AddTables(ds, operation, obj, children);
            return ds;
        }


        private static void AddTables(DataSet ds, OperationTypeEnum operation, GeneralizedInfo obj, bool children)
        {
            string tableName = GetTableName(obj);
            if (ds.Tables.Contains(tableName))
            {
                return;
            }
            DataTable table = ClassStructureInfo.GetClassInfo(obj.ObjectClassName).GetNewTable();
            table.TableName = tableName;
            ds.Tables.Add(table);

            if (children)
            {
                string types = obj.ChildObjectTypes + ";" + obj.BindingObjectTypes;
                foreach (string type in types.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    GeneralizedInfo child = TranslationHelper.GetReadOnlyObject(type);
                    if ((child != null) && (child.TypeInfo.IncludeToParentDataSet(operation) != IncludeToParentEnum.None))
                    {
                        AddTables(ds, operation, child, true);
                    }
                }
            }
        }
    }
}
