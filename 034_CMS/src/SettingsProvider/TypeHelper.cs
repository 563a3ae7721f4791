using System.Collections.Generic;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Lists of object types.
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// Adds the object type to the list unless the list has it already.
        /// </summary>
        public static void AddType(List<string> list, string objectType)
        {
            if (!list.Contains(objectType))
            {
                list.Add(objectType);
            }
        }


        /// <summary>
        /// Resource string key of the object type's name: "ObjectType." with the dots of the type as underscores.
        /// </summary>
        public static string GetObjectTypeResourceKey(string objectType)
        {
            return "ObjectType." + objectType.Replace('.', '_');
        }
    }
}
