using System.Text.RegularExpressions;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Chained checks of input values: Result is the message of the first check that failed, empty when all passed.
    /// </summary>
    public class Validator
    {
        private static readonly Regex CodeName = new Regex(@"^[A-Za-z0-9_\-\.]+$");

        /// <summary>
        /// Message of the first failed check, or empty.
        /// </summary>
        public string Result { get; private set; } = "";


        /// <summary>
        /// The value must not be empty.
        /// </summary>
        public Validator NotEmpty(string value, string errorMessage)
        {
            return Check(!string.IsNullOrEmpty(value), errorMessage);
        }


        /// <summary>
        /// The value must be a code name: letters, digits, '_', '-' and '.'.
        /// </summary>
        public Validator IsCodeName(string value, string errorMessage)
        {
            return Check(CodeName.IsMatch(value ?? ""), errorMessage);
        }


        private Validator Check(bool valid, string errorMessage)
        {
            if (!valid && (Result == ""))
            {
                Result = errorMessage;
            }
            return this;
        }
    }
}
