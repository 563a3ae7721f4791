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
        /// New list of the given items.
        /// </summary>
        public static List<string> NewList(params string[] items)
        {
            return new List<string>(items);
        }


        /// <summary>
        /// New list joining the given lists in their order, each item once; null lists are skipped.
        /// </summary>
        public static List<string> NewList(params IEnumerable<string>[] lists)
        {
            List<string> result = new List<string>();
            foreach (IEnumerable<string> list in lists)
            {
                foreach (string item in list ?? new string[0])
                {
                    AddType(result, item);
                }
            }
            return result;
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
