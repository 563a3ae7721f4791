using System;

using CMS.SettingsProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Enum class for macro definition types
    /// </summary>
    public enum MacroDefinitionTypeEnum
    {
        /// <summary>
        /// Category
        /// </summary>
        Category = 1,

        /// <summary>
        /// Text value
        /// </summary>
        Textvalue = 2,

        /// <summary>
        /// Datasource (e.g. via parent DatasourceName attribute)
        /// </summary>
        Datasource = 3,

        /// <summary>
        /// Datasource column (e.g. via parent DatasourceColumn attribute)
        /// </summary>
        Datasourcecolumn = 4
    }
}
