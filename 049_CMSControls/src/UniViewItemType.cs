namespace CMS.Controls
{
    /// <summary>
    /// Item of a hierarchical view a transformation is applied to.
    /// </summary>
    public enum UniViewItemType
    {
        /// <summary>Each item.</summary>
        Item = 0,

        /// <summary>Every other item.</summary>
        AlternatingItem = 1,

        /// <summary>First item of a level.</summary>
        FirstItem = 2,

        /// <summary>Last item of a level.</summary>
        LastItem = 3,

        /// <summary>Header of a level.</summary>
        Header = 4,

        /// <summary>Footer of a level.</summary>
        Footer = 5,

        /// <summary>Separator of the items.</summary>
        Separator = 6,

        /// <summary>The current (selected) item.</summary>
        CurrentItem = 7,

        /// <summary>Only item of a level.</summary>
        SingleItem = 8
    }
}
