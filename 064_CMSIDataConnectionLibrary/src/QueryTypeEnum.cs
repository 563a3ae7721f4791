namespace CMS.IDataConnectionLibrary
{
    /// <summary>
    /// Kind of the query text given to the data connection.
    /// </summary>
    public enum QueryTypeEnum
    {
        /// <summary>
        /// SQL statement.
        /// </summary>
        SQLQuery = 0,

        /// <summary>
        /// Name of a stored procedure.
        /// </summary>
        StoredProcedure = 1,

        /// <summary>
        /// Plain text command, run as an SQL statement.
        /// </summary>
        Text = 2
    }
}
