namespace CMS.DataEngine
{
    /// <summary>
    /// An object that gives a search document for the index.
    /// </summary>
    public interface ISearchable
    {
        /// <summary>
        /// Type of the search document.
        /// </summary>
        string SearchType { get; set; }


        /// <summary>
        /// The search document with the object's content.
        /// </summary>
        /// <param name="info">Index the document is made for</param>
        Lucene.Net.Documents.Document GetSearchDocument(ISearchIndexInfo info);
    }


    /// <summary>
    /// A search index, passed to the objects that give its documents.
    /// </summary>
    public interface ISearchIndexInfo
    {
    }
}
