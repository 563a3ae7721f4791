using System;
using System.Text.RegularExpressions;

using CMS.GlobalHelper;

namespace CMS.ExtendedControls
{
    #region "Enums"

    /// <summary>
    /// Text compare denotes content changes with respect to dst as follows:
    /// 1. Grenn for insertion (dst adds text/content)
    /// 2. Red for deletion (dst removes text/content)
    /// 3. Blue for moves (dst moves the position of previously existing text/content)
    /// 4. Yellow for replacements (syntax changes with the meaning of the text remaining the same).
    /// 5. Bold for formating (style has changed)
    /// </summary>
    public enum TextComparisonModeEnum
    {
        /// <summary>
        /// Compare HTML (WYSIWYG)
        /// </summary>
        HTML = 0,
        /// <summary>
        /// Comapre plain text. Hight light text differences
        /// </summary>
        PlainText,
        /// <summary>
        /// Comapre plain text. Only difference (no formating)
        /// </summary>
        PlainTextWithoutFormating
    }

    /// <summary>
    /// Defined source or destination text, used only for plain comaprison
    /// </summary>
    public enum TextComparisonTypeEnum
    {
        /// <summary>
        /// Define source text
        /// </summary>
        SourceText,
        /// <summary>
        /// Define destination text
        /// </summary>
        DestinationText
    }

    /// <summary>
    /// Defines comparison status, used only for plain comparison
    /// </summary>
    public enum ComparisonStatus
    {
        /// <summary>
        /// Unknown status (not compared)
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// No matching texts
        /// </summary>
        NoMatch = 0,
        /// <summary>
        /// Matching texts
        /// </summary>
        Match = 1
    }

    /// <summary>
    /// Comparison text sorting mode
    /// </summary>
    public enum ComparisonTextPartSortBy
    {
        /// <summary>
        /// Sort by text length
        /// </summary>
        TextLength = 0,
        /// <summary>
        /// Sort by source index
        /// </summary>
        SrcIndex = 1,
        /// <summary>
        /// Sort by destination index
        /// </summary>
        DestIndex = 2,
        /// <summary>
        /// Sort by source and destination index
        /// </summary>
        BothIndexes = 3
    }

    #endregion
}
