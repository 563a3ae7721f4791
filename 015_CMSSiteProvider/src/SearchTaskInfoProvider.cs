using System;
using System.Collections.Generic;

using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Kinds of search tasks.
    /// </summary>
    public enum SearchTaskTypeEnum
    {
        /// <summary>
        /// Index the object again.
        /// </summary>
        Update,

        /// <summary>
        /// Remove the object from the index.
        /// </summary>
        Delete
    }


    /// <summary>
    /// Tasks of the search indexer (table CMS_SearchTask).
    /// </summary>
    public static class SearchTaskInfoProvider
    {
        /// <summary>
        /// Stores a task of the type for each value: the objects of the type whose field has the value.
        /// </summary>
        /// <param name="taskType">Task type</param>
        /// <param name="objectType">Object type</param>
        /// <param name="field">Field identifying the objects</param>
        /// <param name="values">Values of the field</param>
        /// <param name="createWebFarmTask">Not used: no web farm task is left for the other servers</param>
        public static void CreateMultiTask(SearchTaskTypeEnum taskType, string objectType, string field, List<string> values, bool createWebFarmTask)
        {
            foreach (string value in values)
            {
                SqlHelperClass.ExecuteQuery("INSERT INTO CMS_SearchTask (SearchTaskType, SearchTaskObjectType, SearchTaskField, SearchTaskValue, SearchTaskCreated) VALUES (@Type, @ObjectType, @Field, @Value, @Created)",
                    new object[,] { { "@Type", taskType.ToString(), null }, { "@ObjectType", objectType, null }, { "@Field", field, null }, { "@Value", value, null }, { "@Created", DateTime.Now, null } }, QueryTypeEnum.SQLQuery);
            }
        }


        /// <summary>
        /// Processes the waiting search index tasks: no search index is kept here to update (the search documents are made as
        /// objects are saved), so the stored tasks are left as they are.
        /// </summary>
        public static void ProcessTasks()
        {
        }
    }
}
