using System;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Converts values of any type to the wanted type, with a default for values that don't convert.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// Boolean of the value: a bool, "true"/"false", or a number (non-zero is true).
        /// </summary>
        public static bool GetBoolean(object value, bool defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }
            if (value is bool)
            {
                return (bool)value;
            }

            string text = Convert.ToString(value).Trim();
            bool result;
            if (bool.TryParse(text, out result))
            {
                return result;
            }

            int number;
            if (int.TryParse(text, out number))
            {
                return number != 0;
            }

            return defaultValue;
        }


        /// <summary>
        /// Returns the value as an integer, or the default value when it is null or not an integer.
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="defaultValue">Value returned when the conversion fails</param>
        public static int GetInteger(object value, int defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }
            if (value is int)
            {
                return (int)value;
            }

            int result;
            if (int.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture).Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }


        /// <summary>
        /// Returns the value as a long integer, or the default value when it is null or not an integer.
        /// </summary>
        public static long GetLong(object value, long defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            long result;
            string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture).Trim();
            return long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }


        /// <summary>
        /// The value as a string, or the default value when it is null or DBNull.
        /// </summary>
        public static string GetString(object value, string defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// True if the value is a number or a text of a number (invariant culture).
        /// </summary>
        public static bool IsDouble(object value)
        {
            double result;
            string text = GetString(value, null);
            return (text != null) && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
        }


        /// <summary>
        /// Returns the value as a double (invariant culture), or the default value when it is null or not a number.
        /// </summary>
        public static double GetDouble(object value, double defaultValue)
        {
            double result;
            string text = GetString(value, null);
            return ((text != null) && double.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result)) ? result : defaultValue;
        }


        /// <summary>
        /// Guid of the value.
        /// </summary>
        public static Guid GetGuid(object value, Guid defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }
            if (value is Guid)
            {
                return (Guid)value;
            }

            Guid result;
            return Guid.TryParse(Convert.ToString(value), out result) ? result : defaultValue;
        }


        /// <summary>
        /// Date and time of the value: a DateTime, or a string in the current or the invariant culture.
        /// </summary>
        public static DateTime GetDateTime(object value, DateTime defaultValue)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            string text = Convert.ToString(value).Trim();
            DateTime result;
            if (DateTime.TryParse(text, out result) || DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
            {
                return result;
            }

            return defaultValue;
        }


        /// <summary>
        /// Date and time of the value: a DateTime, or a string in the given culture (null or empty for the
        /// current one), else in the invariant culture.
        /// </summary>
        public static DateTime GetDateTime(object value, DateTime defaultValue, string culture)
        {
            if (string.IsNullOrEmpty(culture) || (value is DateTime) || !(value is string))
            {
                return GetDateTime(value, defaultValue);
            }

            DateTime result;
            if (DateTime.TryParse(((string)value).Trim(), System.Globalization.CultureInfo.GetCultureInfo(culture), System.Globalization.DateTimeStyles.None, out result))
            {
                return result;
            }
            return GetDateTime(value, defaultValue);
        }


        /// <summary>
        /// The value converted to T: by the helpers above for bool, int, long, string, Guid and DateTime, else
        /// the value itself when it is a T, else by Convert; default(T) when it can't be converted.
        /// </summary>
        public static T GetValue<T>(object value)
        {
            Type type = typeof(T);
            object result;
            if (type == typeof(bool)) result = GetBoolean(value, false);
            else if (type == typeof(int)) result = GetInteger(value, 0);
            else if (type == typeof(long)) result = GetLong(value, 0);
            else if (type == typeof(string)) result = GetString(value, null);
            else if (type == typeof(Guid)) result = GetGuid(value, Guid.Empty);
            else if (type == typeof(DateTime)) result = GetDateTime(value, DateTime.MinValue);
            else if ((value is T) || (value == null)) return (T)value;
            else
            {
                try
                {
                    result = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return default(T);
                }
            }
            return (T)result;
        }
    


        /// <summary>
        /// True if the value is one e-mail address.
        /// </summary>
        public static bool IsEmail(object value)
        {
            string text = GetString(value, "");
            return System.Text.RegularExpressions.Regex.IsMatch(text, @"^[^@\s;,<>]+@[^@\s;,<>]+\.[^@\s;,<>]+$");
        }
    }
}
