
namespace TELTETEC.API.SearchIndex
{
    /// <summary>
    /// Access to the search index over the current publication.
    /// </summary>
    public interface ISearchIndex
    {
        /// <summary>
        /// Clear the index que of content for indexing.
        /// </summary>
        /// <remarks>Warning, this will kill the running indexingThread</remarks>
        void ClearIndexQue();

        /// <summary>
        /// Delete the index for the current publication
        /// </summary>
        void DeleteIndex();

        /// <summary>
        /// Search the index
        /// </summary>
        /// <param name="search">Tearms to use to seach</param>
        /// <param name="options">Extra information like paging etc. to configure the search</param>
        /// <returns>Returns the result and some information about the search</returns>
        SearchResult Search(SearchSpecification search, QueryOptions options);

        /// <summary>
        /// Trigger no AI boosting for an aiCorrection returned by the Oracle
        /// on the specified content item, publicIndex and lcid
        /// </summary>
        /// <param name="aiCorrection">the aiCorrection value returned in a seach result.</param>
        /// <param name="publicIndex">wheither or not the value was on the public index</param>
        /// <param name="lcid">the lcid of the index</param>
        /// <param name="value">value to boost by. (Can be negative to ensure something does not appear higher again)</param>
        /// <returns>Returns 0 if the aiCorrection could not be used to gather formation, or an updated aiCorrection value if the boost succeeded.
        /// Saving or using this value is fine, but only while the displayed search result is valid.
        /// (If you search again, the value will not be used for boosting as the aiCorrection value points to a world position it was generated in.</returns>
        int BoostSearchResult(string aiCorrection, bool publicIndex, int lcid, int value);
    }

    
}
