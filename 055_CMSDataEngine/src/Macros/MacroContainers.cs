using System;
using System.Collections.Generic;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Read-only macro source over an enum: the value of a member name (case-insensitive) as an int, null for another name.
    /// </summary>
    public class MacroEnumContainer : ISimpleDataContainer
    {
        private readonly Type mEnumType;


        public MacroEnumContainer(Type enumType)
        {
            mEnumType = enumType;
        }


        public object this[string columnName]
        {
            get { return GetValue(columnName); }
            set { SetValue(columnName, value); }
        }


        public object GetValue(string columnName)
        {
            foreach (var name in Enum.GetNames(mEnumType))
            {
                if (string.Equals(name, columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return Convert.ToInt32(Enum.Parse(mEnumType, name));
                }
            }
            return null;
        }


        /// <exception cref="NotSupportedException">Always</exception>
        public bool SetValue(string columnName, object value)
        {
            throw new NotSupportedException("[MacroEnumContainer.SetValue]: Enum values are read-only.");
        }
    }


    /// <summary>
    /// Macro source over a dictionary (e.g. the route values).
    /// </summary>
    public class DictionaryContainer : ISimpleDataContainer
    {
        private readonly IDictionary<string, object> mDictionary;


        public DictionaryContainer(IDictionary<string, object> dictionary)
        {
            mDictionary = dictionary;
        }


        public object this[string columnName]
        {
            get { return GetValue(columnName); }
            set { SetValue(columnName, value); }
        }


        public object GetValue(string columnName)
        {
            object value;
            return ((columnName != null) && mDictionary.TryGetValue(columnName, out value)) ? value : null;
        }


        public bool SetValue(string columnName, object value)
        {
            mDictionary[columnName] = value;
            return true;
        }
    }


    /// <summary>
    /// Part of a cache item name: the expression, evaluated when the name is built.
    /// </summary>
    public class CacheItemNamePart
    {
        private readonly MacroExpression mExpression;
        private readonly MacroResolver mResolver;


        public CacheItemNamePart(MacroExpression expression, MacroResolver resolver)
        {
            mExpression = expression;
            mResolver = resolver;
        }


        /// <summary>
        /// The evaluated value as text.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(mExpression.Evaluate(mResolver));
        }
    }
}
