using System;
using System.Collections.Generic;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Context whose properties are registered as named getters by the derived class.
    /// </summary>
    public abstract class AbstractContext<TContext> : IContext
        where TContext : AbstractContext<TContext>
    {
        private Dictionary<string, Tuple<Type, Func<TContext, object>>> mColumns;


        private Dictionary<string, Tuple<Type, Func<TContext, object>>> Columns
        {
            get
            {
                if (mColumns == null)
                {
                    mColumns = new Dictionary<string, Tuple<Type, Func<TContext, object>>>(StringComparer.OrdinalIgnoreCase);
                    RegisterColumns();
                }
                return mColumns;
            }
        }


        /// <summary>
        /// Names of the registered properties.
        /// </summary>
        public IEnumerable<string> Properties
        {
            get
            {
                return Columns.Keys;
            }
        }


        /// <summary>
        /// Registers the properties of the context, run once on first use.
        /// </summary>
        protected virtual void RegisterColumns()
        {
        }


        /// <summary>
        /// Registers the property under the given name.
        /// </summary>
        protected void RegisterColumn<TValue>(string name, Func<TContext, TValue> getter)
        {
            mColumns[name] = Tuple.Create(typeof(TValue), (Func<TContext, object>)(c => getter(c)));
        }


        /// <summary>
        /// Value of the property, null for an unknown name.
        /// </summary>
        public object GetProperty(string name)
        {
            object value;
            TryGetProperty(name, out value, false);
            return value;
        }


        /// <summary>
        /// Gets the value of the property, returns false for an unknown name.
        /// </summary>
        public bool TryGetProperty(string name, out object value, bool virtualMode)
        {
            value = null;
            Tuple<Type, Func<TContext, object>> column;
            if ((name == null) || !Columns.TryGetValue(name, out column))
            {
                return false;
            }

            value = column.Item2((TContext)this);
            if ((value == null) && virtualMode && column.Item1.IsValueType)
            {
                value = Activator.CreateInstance(column.Item1);
            }
            return true;
        }
    }
}
