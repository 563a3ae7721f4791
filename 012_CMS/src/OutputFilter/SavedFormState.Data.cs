namespace CMS.OutputFilter
{
    /// <summary>
    /// Data container members of the saved form state that its other part lacks.
    /// </summary>
    public sealed partial class SavedFormState
    {
        /// <summary>
        /// The saved state is not changed after it is taken, so no column can be set.
        /// </summary>
        public bool SetValue(string columnName, object value)
        {
            return false;
        }


        /// <summary>
        /// Returns true for the columns of the state.
        /// </summary>
        public bool ContainsColumn(string columnName)
        {
            object value;
            return TryGetValue(columnName, out value);
        }
    }
}
