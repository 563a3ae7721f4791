/*
 * Four macro methods each take an object collection plus one argument and return a clone of that
 * collection with one query setting applied: sort order, an extra filter condition, a row limit or
 * a column list. Each requires exactly two parameters and returns null when the first is not an
 * AbstractObjectCollection. For sort, filter and columns, a caller who is not a global
 * administrator may pass only text that matches the corresponding SqlSecurityHelper pattern. Every
 * change is made on the clone, never on the collection passed in, and the clone is marked for
 * read-only data access first.
 */
using System;

using CMS.Base;
using CMS.DataEngine;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Abstract object collection methods.
    /// </summary>
    internal class AbstractObjectCollectionMethods : MacroMethodContainer
    {
        #region "Methods"

        /// <summary>
        /// Changes the order of the items in collection.
        /// </summary>
        /// <param name="context">Method execution evaluation context</param>
        /// <param name="parameters">Method parameters</param>
        [MacroMethod(typeof(AbstractObjectCollection), "Order by on collection.", 2)]
        [MacroMethodParam(0, "collection", typeof(AbstractObjectCollection), "Collection to order.")]
        [MacroMethodParam(1, "orderBy", typeof(string), "ORDER BY column(s).")]
        public static object OrderBy(EvaluationContext context, params object[] parameters)
        {
            // Any other count throws rather than returning null, so a malformed call is reported
            // while a missing collection is not.
            if (parameters.Length != 2)
            {
                throw new NotSupportedException();
            }

            var abstractCollection = parameters[0] as AbstractObjectCollection;
            if (abstractCollection == null)
            {
                return null;
            }

            // The argument is turned into text using the evaluation context's culture. An empty or
            // null result returns null rather than an unsorted clone.
            string orderBy = GetStringParam(parameters[1], context.Culture);
            if (string.IsNullOrEmpty(orderBy))
            {
                return null;
            }

            // The user is looked up by the context's user name. If no record is found, the caller
            // counts as not an administrator, so the pattern check still applies.
            var user = (IUserInfo)BaseAbstractInfoProvider.GetInfoByName("cms.user", context.UserName, false);
            bool isAdmin = user != null && user.UserIsGlobalAdministrator;

            // Administrators skip the pattern check entirely. For everyone else, a non-matching
            // ORDER BY aborts the macro with an exception.
            if (!isAdmin && !SqlSecurityHelper.OrderByRegex.IsMatch(orderBy))
            {
                throw new NotSupportedException("[OrderBy]: Potentially harmful ORDER BY statement not allowed.");
            }

            var newCollection = abstractCollection.CloneCollection();
            newCollection.EnforceReadOnlyDataAccess = true;
            // This replaces any existing sort on the clone, so chained OrderBy calls keep only the
            // last one.
            newCollection.OrderBy = orderBy;
            return newCollection;
        }


        /// <summary>
        /// Filters the collection items by given condition.
        /// </summary>
        /// <param name="context">Method execution evaluation context</param>
        /// <param name="parameters">Method parameters</param>
        [MacroMethod(typeof(AbstractObjectCollection), "Where on collection.", 2)]
        [MacroMethodParam(0, "collection", typeof(AbstractObjectCollection), "Collection to filter.")]
        [MacroMethodParam(1, "where", typeof(string), "WHERE condition.")]
        public static object Where(EvaluationContext context, params object[] parameters)
        {
            if (parameters.Length != 2)
            {
                throw new NotSupportedException();
            }

            var abstractCollection = parameters[0] as AbstractObjectCollection;
            if (abstractCollection == null)
            {
                return null;
            }

            // As in OrderBy, an empty or null condition returns null instead of the collection.
            string where = GetStringParam(parameters[1], context.Culture);
            if (string.IsNullOrEmpty(where))
            {
                return null;
            }

            var user = (IUserInfo)BaseAbstractInfoProvider.GetInfoByName("cms.user", context.UserName, false);
            bool isAdmin = user != null && user.UserIsGlobalAdministrator;

            if (!isAdmin && !SqlSecurityHelper.WhereRegex.IsMatch(where))
            {
                throw new NotSupportedException("[Where]: Potentially harmful WHERE condition not allowed.");
            }

            var newCollection = abstractCollection.CloneCollection();
            newCollection.EnforceReadOnlyDataAccess = true;
            // The new condition is combined with the clone's existing one rather than replacing
            // it, so chained Where calls narrow the result step by step.
            newCollection.WhereCondition = SqlHelper.AddWhereCondition(newCollection.WhereCondition, where);
            return newCollection;
        }


        /// <summary>
        /// Filters only TopN items from given collection.
        /// </summary>
        /// <param name="context">Method execution evaluation context</param>
        /// <param name="parameters">Method parameters</param>
        [MacroMethod(typeof(AbstractObjectCollection), "TopN on collection.", 2)]
        [MacroMethodParam(0, "collection", typeof(AbstractObjectCollection), "Collection to filter.")]
        [MacroMethodParam(1, "topn", typeof(int), "TOP N parameter.")]
        public static object TopN(EvaluationContext context, params object[] parameters)
        {
            if (parameters.Length != 2)
            {
                throw new NotSupportedException();
            }

            var abstractCollection = parameters[0] as AbstractObjectCollection;
            if (abstractCollection == null)
            {
                return null;
            }

            // The argument is read as an integer and assigned unchecked. There is no administrator
            // or pattern test here, unlike the three text-based methods.
            int topN = GetIntParam(parameters[1]);

            var newCollection = abstractCollection.CloneCollection();
            newCollection.EnforceReadOnlyDataAccess = true;
            newCollection.TopN = topN; 
            return newCollection;
        }


        /// <summary>
        /// Sets the columns filter of the collection.
        /// </summary>
        /// <param name="context">Method execution evaluation context</param>
        /// <param name="parameters">Method parameters</param>
        [MacroMethod(typeof(AbstractObjectCollection), "Columns on collection.", 2)]
        [MacroMethodParam(0, "collection", typeof(AbstractObjectCollection), "Collection to filter.")]
        [MacroMethodParam(1, "columns", typeof(string), "Columns parameter.")]
        public static object Columns(EvaluationContext context, params object[] parameters)
        {
            if (parameters.Length != 2)
            {
                throw new NotSupportedException();
            }

            var abstractCollection = parameters[0] as AbstractObjectCollection;
            if (abstractCollection == null)
            {
                return null;
            }

            // Unlike OrderBy and Where, there is no early return for empty text here. The value
            // goes straight to the pattern check for non-administrators.
            string columns = GetStringParam(parameters[1], context.Culture);

            var user = (IUserInfo)BaseAbstractInfoProvider.GetInfoByName("cms.user", context.UserName, false);
            bool isAdmin = user != null && user.UserIsGlobalAdministrator;

            if (!isAdmin && !SqlSecurityHelper.ColumnsRegex.IsMatch(columns))
            {
                throw new NotSupportedException("[Columns]: Potentially harmful columns definition not allowed.");
            }

            var newCollection = abstractCollection.CloneCollection();
            newCollection.EnforceReadOnlyDataAccess = true;
            // This replaces the clone's column list rather than adding to it.
            newCollection.Columns = columns;
            return newCollection;
        }

        #endregion
    }
}
