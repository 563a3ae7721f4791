using System.Collections.Generic;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Parameters of a query (name and value), passed on as the parameter array of the connection.
    /// </summary>
    public class QueryDataParameters
    {
        private readonly List<KeyValuePair<string, object>> mItems = new List<KeyValuePair<string, object>>();


        /// <summary>
        /// Adds the parameter.
        /// </summary>
        /// <param name="name">Parameter name (with @)</param>
        /// <param name="value">Value</param>
        public void Add(string name, object value)
        {
            mItems.Add(new KeyValuePair<string, object>(name, value));
        }


        /// <summary>
        /// Adds the parameter of the type (the type tells the database the type of a null value).
        /// </summary>
        public void Add(string name, object value, System.Type type)
        {
            Add(name, value);
        }


        /// <summary>
        /// Adds the macro (##NAME##) whose value the query text takes as it is, before it runs.
        /// </summary>
        /// <param name="name">Macro name (##NAME##)</param>
        /// <param name="value">Text the macro is replaced with</param>
        /// <param name="keepEmpty">Not used</param>
        public void AddMacro(string name, string value, bool keepEmpty)
        {
            Add(name, value);
        }


        /// <summary>
        /// The parameters as the array of the connection (name, value, type); null for null.
        /// </summary>
        public static implicit operator object[,](QueryDataParameters parameters)
        {
            if (parameters == null)
            {
                return null;
            }
            object[,] result = new object[parameters.mItems.Count, 3];
            for (int i = 0; i < parameters.mItems.Count; i++)
            {
                result[i, 0] = parameters.mItems[i].Key;
                result[i, 1] = parameters.mItems[i].Value;
            }
            return result;
        }
    }
}
