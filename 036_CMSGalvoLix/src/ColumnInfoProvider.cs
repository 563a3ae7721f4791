/*
 * Static helpers over a Hashtable keyed by column name whose values are ColumnInfo objects.
 * SetColumnInfo is the insertion point and enforces the key. SetDependentProperties derives
 * type-dependent settings from a SQL type name, and the Get methods filter the table by flags such
 * as primary, unique, visible or control type. Every filter walks Hashtable.Values, so results
 * follow the table's internal order rather than insertion order. Several filters return null
 * instead of an empty array when nothing matches, and each one casts every value to ColumnInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CMS.GlobalHelper;

namespace CMS.GalvoLix
{
    /// <summary>
    /// This class is used for Hashtable functionality
    /// </summary>
    public static class ColumnInfoProvider {

        /// <summary>
        /// Loads requested ColumnInfo object from the Hashtable.
        /// </summary>
        /// <param name="columns">Hashtable object containing ColumnInfo object.</param>
        /// <param name="name">Column name.</param>
        public static ColumnInfo GetColumnInfo(Hashtable columns, string name)
        {
            // The Hashtable indexer yields null for an unknown name, so callers get null rather
            // than an exception; a null table, however, throws.
            return (ColumnInfo)columns[name];
        }

        /// <summary>
        /// Saves ColumnInfo object to the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        /// <param name="column">ColumnInfo object.</param>
        public static void SetColumnInfo(Hashtable columns, ColumnInfo column) 
        {
            // A null object, or one with a null or empty ColumnName, throws. An existing entry
            // under the same name is replaced, so each name maps to exactly one column.
            if (column != null)
            {
                if (!String.IsNullOrEmpty(column.ColumnName))
                {
                    if (columns.Contains(column.ColumnName))
                    {
                        // Replacement keeps the key and swaps the value; Add would throw on a
                        // duplicate key, which is why Contains is checked first.
                        columns[column.ColumnName] = column;
                    }
                    else
                    {
                        columns.Add(column.ColumnName, column);
                    }
                }
                else
                {
                    throw new Exception("[ColumnInfoProvider.SetColumnInfo]: No ColumnInfo object set - column name missing.");
                }
            }
            else 
            {
                throw new Exception("[ColumnInfoProvider.SetColumnInfo]: No ColumnInfo object set.");
            }
        }

        /// <summary>
        /// Returns all visible ColumnInfo objects from the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo[] GetVisibleColumns(Hashtable columns)
        {
            List<ColumnInfo> colsList = new List<ColumnInfo>();

            foreach (ColumnInfo col in columns.Values)
            {
                if (col.IsVisibleInList)
                {
                    colsList.Add(col);
                }
            }

            // Returns null, not an empty array, when no column is flagged visible, so callers must
            // check for null.
            if (colsList.Count > 0)
            {
                return colsList.ToArray(); ;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns all editable ColumnInfo objects from the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo[] GetEditableColumns(Hashtable columns)
        {
            List<ColumnInfo> colsList = new List<ColumnInfo>();

            // The excluded names are the exact strings SetDependentProperties writes for binary or
            // image columns ("byte[]") and uniqueidentifier columns ("Guid"). A column whose type
            // was never set keeps an empty SystemDataType and counts as editable.
            foreach (ColumnInfo col in columns.Values)
            {
                // we cant edit primary columns
                // we cant edit columns containing a Byte[] or Guid value
                if (!col.IsColumnPrimary && col.SystemDataType != "byte[]" && col.SystemDataType != "Guid")
                {
                    colsList.Add(col);
                }
            }

            // As with the visible filter, no match gives null rather than an empty array.
            if (colsList.Count > 0)
            {
                return colsList.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first available designated unique ColumnInfo object from the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo GetUniqueColumn(Hashtable columns)
        {
            ColumnInfo colsInfo = null;
            foreach (ColumnInfo col in columns.Values)
            {
                // The first non-primary column flagged unique in enumeration order wins. With
                // several such columns, which one is returned depends on hashing, and null means
                // none exists.
                if (col.IsColumnValueUnique && !col.IsColumnPrimary)
                {
                    colsInfo = col;
                    break;
                }
            }

            return colsInfo;
        }

        /// <summary>
        /// Returns all ColumnInfo objects that are DateTimePicker columns from the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo[] GetDateTimePickers(Hashtable columns)
        {
            List<ColumnInfo> templatesList = new List<ColumnInfo>();

            foreach (ColumnInfo col in columns.Values)
            {
                // Selection goes by ControlType alone, so it matches datetime columns after
                // SetDependentProperties as well as any column whose ControlType was set by hand.
                if (col.ControlType == ControlTypeEnum.DateTimePicker)
                {
                    templatesList.Add(col);
                }
            }

            if (templatesList.Count > 0)
            {
                return templatesList.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the properties of the ColumnInfo object that depend on the column data type.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static void SetDependentProperties(Hashtable columns, string columnName, string columnDataType)
        {
            // The column must already be in the table; a missing name throws below instead of
            // creating a new entry.
            ColumnInfo columnInfo = ColumnInfoProvider.GetColumnInfo(columns, columnName);

            if (columnInfo != null)
            {
                bool isTextType = false;

                // The raw type string is kept as given, for example 'nvarchar(50)'. All matching
                // below uses IsDBDataType, a case-sensitive prefix test. So 'nvarchar(50)' matches
                // 'nvarchar' and 'datetime2' matches 'datetime', while 'bigint' or 'INT' match no
                // branch and keep the earlier type, control and default settings.
                columnInfo.ColumnDataType = columnDataType;

                // set the datatype, validation method and template type from ColumnDataType 
                if (KFHelper.IsDBDataType("text", columnDataType) || 
                    KFHelper.IsDBDataType("char", columnDataType) || 
                    KFHelper.IsDBDataType("varchar", columnDataType) ||
                    KFHelper.IsDBDataType("ntext", columnDataType) ||
                    KFHelper.IsDBDataType("nchar", columnDataType) ||
                    KFHelper.IsDBDataType("nvarchar", columnDataType))
                {
                    columnInfo.ValidationMethod = "String";
                    columnInfo.SystemDataType = "string";
                    // Default values are stored as C# expression text. This one is two
                    // double-quote characters, and the others below are literals such as false,
                    // 0.0 or Guid.Empty.
                    columnInfo.DefaultValue = "\"\"";
                    
                    // Fixed-length and variable character types get a single-line text box
                    // template and keep their ValueMaxLength. Text and ntext get the multi-line
                    // template and length 0, while ControlType stays TextBox. For example,
                    // 'varchar(100)' leaves isTextType true, so the final reset is skipped.
                    if (!KFHelper.IsDBDataType("text", columnDataType) && !KFHelper.IsDBDataType("ntext", columnDataType))
                    {
                        isTextType = true;
                        columnInfo.ControlType = ControlTypeEnum.TextBox;
                        columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxTextBox;
                    }
                    else
                    {
                        columnInfo.ControlType = ControlTypeEnum.TextBox;
                        columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxTextBoxMultiLine;
                        columnInfo.ValueMaxLength = 0;
                    }
                }
                else if (KFHelper.IsDBDataType("bit", columnDataType))
                {
                    columnInfo.ValidationMethod = "Boolean";
                    columnInfo.SystemDataType = "bool";
                    columnInfo.DefaultValue = "false";
                    columnInfo.ControlType = ControlTypeEnum.CheckBox;
                    columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxCheckBox;
                    columnInfo.ValueMaxLength = 0;
                }
                else if (KFHelper.IsDBDataType("int", columnDataType))
                {
                    columnInfo.ValidationMethod = "Integer";
                    columnInfo.SystemDataType = "int";
                    columnInfo.DefaultValue = "0";
                    columnInfo.ControlType = ControlTypeEnum.TextBox;
                    columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxTextBox;
                }
                else if (KFHelper.IsDBDataType("float", columnDataType))
                {
                    columnInfo.ValidationMethod = "Double";
                    columnInfo.SystemDataType = "double";
                    columnInfo.DefaultValue = "0.0";
                    columnInfo.ControlType = ControlTypeEnum.TextBox;
                    columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxTextBox;
                }
                else if (KFHelper.IsDBDataType("datetime", columnDataType))
                {                
                    columnInfo.ValidationMethod = "DateTime";
                    columnInfo.SystemDataType = "DateTime";
                    columnInfo.DefaultValue = "DateTimeHelper.ZERO_TIME";
                    // This DateTimePicker value is what GetDateTimePickers and
                    // ContainsDateTimePicker look for.
                    columnInfo.ControlType = ControlTypeEnum.DateTimePicker;
                    columnInfo.ControlTemplateType = TemplateTypeEnum.EditingFormAspxDateTimePicker;                
                }
                else if (KFHelper.IsDBDataType("binary", columnDataType) || 
                    KFHelper.IsDBDataType("image", columnDataType))
                {
                    // The binary and GUID branches set no control or template, so those keep their
                    // previous values. GetEditableColumns excludes these columns by the
                    // SystemDataType set here.
                    columnInfo.ValidationMethod = "Binary";
                    columnInfo.SystemDataType = "byte[]";
                    columnInfo.DefaultValue = "null";
                }
                else if (KFHelper.IsDBDataType("uniqueidentifier", columnDataType))
                {
                    columnInfo.ValidationMethod = "Guid";
                    columnInfo.SystemDataType = "Guid";
                    columnInfo.DefaultValue = "Guid.Empty";
                }

                // Every non-character type, including unmatched ones, ends with ValueMaxLength 0.
                if (!isTextType) 
                {
                    columnInfo.ValueMaxLength = 0;
                }      

                // Storing again under the same name replaces the entry with the same object it
                // already held, so the key and value stay consistent.
                ColumnInfoProvider.SetColumnInfo(columns, columnInfo);
            }
            else
            {
                throw new Exception("[ColumnInfoProvider.SetColumnDataTypeDependingProperties] : ColumnInfo object named '" + columnName + "' doesnt exist.");
            }
        }

        /// <summary>
        /// Returns all ColumnInfo objects from the Hashtable object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo[] GetAllColumns(Hashtable columns)
        {
            List<ColumnInfo> columnsList = null;
            // Null or empty input gives null rather than an empty array.
            if (columns != null && columns.Count > 0)
            {
                columnsList = new List<ColumnInfo>();
                foreach (ColumnInfo col in columns.Values)
                {
                    columnsList.Add(col);
                }
            }

            return columnsList != null ? columnsList.ToArray() : null;
        }

        /// <summary>
        /// Set the IsVisibleInList property to false for each ColumnInfo object.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static void SetAllColumnsToInvisible(Hashtable columns)
        {
            if (columns != null)
            {
                foreach (ColumnInfo col in columns.Values)
                {
                    // Changes the shared objects in place, so every other holder of these
                    // ColumnInfo references sees the reset.
                    col.IsVisibleInList = false;
                }
            }
        }

        /// <summary>
        /// Returnes primary ColumnInfo object from Hashtable.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ColumnInfo GetPrimaryColumn(Hashtable columns)
        {
            ColumnInfo colInfo = null;
            if (columns != null)
            {
                foreach (ColumnInfo col in columns.Values)
                {
                    // Returns the first primary column found. With a multi-column key, the choice
                    // among them follows Hashtable order; GetPrimaryColumns returns all of them.
                    if (col.IsColumnPrimary)
                    {
                        colInfo = col;
                        break;
                    }
                }
            }
            
            return colInfo;
        }

        /// <summary>
        /// Returnes primary ColumnInfo objects from Hashtable.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static ArrayList GetPrimaryColumns(Hashtable columns)
        {
            // Unlike the array getters, this always returns a list, which is empty when the table
            // is null or has no primary column.
            ArrayList columnList = new ArrayList();

            if (columns != null)
            {
                foreach (ColumnInfo col in columns.Values)
                {
                    if (col.IsColumnPrimary)
                    {
                        columnList.Add(col);
                    }
                }
            }

            return columnList;
        }

        /// <summary>
        /// Returns true if Hashtable object contains any DateTimePicker elements. Returns false if not.
        /// </summary>
        /// <param name="columns">Hashtable object.</param>
        public static bool ContainsDateTimePicker(Hashtable columns)
        {
            bool isDateTimeControl = false;

            if (columns != null)
            {
                foreach (ColumnInfo col in columns.Values)
                {
                    // Stops at the first match; a null table yields false.
                    if (col.ControlType == ControlTypeEnum.DateTimePicker)
                    {
                        isDateTimeControl = true;
                        break;
                    }
                }
            }

            return isDateTimeControl;
        }
    }
}
