namespace CMS.GlobalEventHelper
{
    /// <summary>
    /// Custom data access event handling base class.
    /// </summary>
    public abstract class AbstractDataHandler
    {
        /// <summary>
        /// Occurs immediately before inserting a specific object to the database.
        /// </summary>
        /// <param name="dataObj">Inserted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnBeforeInsert(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately after inserting a specific object to the database.
        /// </summary>
        /// <param name="dataObj">Inserted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnAfterInsert(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately before updating a specific object in the database.
        /// </summary>
        /// <param name="dataObj">Updated object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnBeforeUpdate(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately after updating a specific object in the database.
        /// </summary>
        /// <param name="dataObj">Updated object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnAfterUpdate(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately before deleting a specific object in the database.
        /// </summary>
        /// <param name="dataObj">Deleted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnBeforeDelete(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately after deleting a specific object from the database.
        /// </summary>
        /// <param name="dataObj">Deleted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnAfterDelete(object dataObj, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately before deleting a specific object from the database.
        /// </summary>
        /// <param name="className">Class name of deleted object.</param>
        /// <param name="id">ID of deleted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnBeforeDelete(string className, int id, object conn)
        {
        }

        /// <summary>
        /// Occurs immediately after deleting a specific object from the database.
        /// </summary>
        /// <param name="className">Class name of deleted object.</param>
        /// <param name="id">ID of deleted object.</param>
        /// <param name="conn">Database connection object.</param>
        public virtual void OnAfterDelete(string className, int id, object conn)
        {
        }

        /// <summary>
        /// Occurs when details of object are obtained before given content is passed to WOL.
        /// </summary>
        /// <param name="obj">BaseInfo object.</param>
        /// <param name="content">Original content.</param>
        public virtual string OnGetContent(object obj, string content)
        {
            // Returning the content unchanged is the default, so a subclass that does not override
            // this leaves the content as given. An override must return the text to use, not null,
            // unless callers are known to accept null here.
            return content;
        }
    }
}
