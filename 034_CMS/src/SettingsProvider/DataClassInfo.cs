using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

using CMS.GlobalHelper;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Class definition: one row of CMS_Class with the class's search settings.
    /// </summary>
    public class DataClassInfo
    {
        private readonly DataRow mDataRow;
        private SearchSettings mSearchSettings;


        /// <summary>
        /// Creates the definition from its CMS_Class row.
        /// </summary>
        public DataClassInfo(DataRow dr)
        {
            mDataRow = dr;
        }


        private string GetString(string columnName)
        {
            return mDataRow.Table.Columns.Contains(columnName) ? ValidationHelper.GetString(mDataRow[columnName], "") : "";
        }


        /// <summary>
        /// Code name of the class (column ClassName).
        /// </summary>
        public string ClassName
        {
            get
            {
                return GetString("ClassName");
            }
            set
            {
                mDataRow["ClassName"] = value;
            }
        }


        /// <summary>
        /// Table of the class's data, empty for none (column ClassTableName).
        /// </summary>
        public string ClassTableName
        {
            get
            {
                return GetString("ClassTableName");
            }
            set
            {
                mDataRow["ClassTableName"] = value;
            }
        }


        /// <summary>
        /// Search settings of the class's columns (column ClassSearchSettings).
        /// </summary>
        public SearchSettings ClassSearchSettingsInfos
        {
            get
            {
                return mSearchSettings ?? (mSearchSettings = new SearchSettings(GetString("ClassSearchSettings")));
            }
        }


        /// <summary>
        /// Form definition of the class's fields (column ClassFormDefinition), the XML that FormInfo reads.
        /// </summary>
        public string ClassFormDefinition
        {
            get
            {
                return GetString("ClassFormDefinition");
            }
        }


        /// <summary>
        /// Column whose date is the creation date of the search documents.
        /// </summary>
        public string ClassSearchCreationDateColumn
        {
            get
            {
                return GetString("ClassSearchCreationDateColumn");
            }
        }


        /// <summary>
        /// The row of CMS_Class the class wraps.
        /// </summary>
        public DataRow DataRow => mDataRow;


        /// <summary>
        /// ID of the class (0 for a new one).
        /// </summary>
        public int ClassID
        {
            get
            {
                return mDataRow.Table.Columns.Contains("ClassID") ? ValidationHelper.GetInteger(mDataRow["ClassID"], 0) : 0;
            }
            set
            {
                DataHelper.SetDataRowValue(mDataRow, "ClassID", value);
            }
        }


        /// <summary>
        /// True when the class has its own table coupled with the document (column ClassIsCoupledClass).
        /// </summary>
        public bool ClassIsCoupledClass => ValidationHelper.GetBoolean(GetString("ClassIsCoupledClass"), false);
    }


    /// <summary>
    /// Search settings of the columns of a class, read from the XML
    /// &lt;search&gt;&lt;item id="GUID" name="Column" content="true" searchable="true" tokenized="true" /&gt;&lt;/search&gt;.
    /// </summary>
    public class SearchSettings
    {
        /// <summary>
        /// The column settings by their ID.
        /// </summary>
        public Dictionary<Guid, SearchSettingsInfo> Items { get; private set; }


        /// <summary>
        /// Reads the settings from the XML; empty text gives no items.
        /// </summary>
        public SearchSettings(string xml)
        {
            Items = new Dictionary<Guid, SearchSettingsInfo>();
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            var doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement item in doc.DocumentElement.SelectNodes("item"))
            {
                var info = new SearchSettingsInfo
                {
                    Name = item.GetAttribute("name"),
                    Content = ValidationHelper.GetBoolean(item.GetAttribute("content"), false),
                    Searchable = ValidationHelper.GetBoolean(item.GetAttribute("searchable"), false),
                    Tokenized = ValidationHelper.GetBoolean(item.GetAttribute("tokenized"), false)
                };
                Items[ValidationHelper.GetGuid(item.GetAttribute("id"), Guid.NewGuid())] = info;
            }
        }
    }


    /// <summary>
    /// Search settings of one column.
    /// </summary>
    public class SearchSettingsInfo
    {
        /// <summary>
        /// Column name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The column's text goes into the document's content.
        /// </summary>
        public bool Content { get; set; }

        /// <summary>
        /// The column is a field of its own in the document.
        /// </summary>
        public bool Searchable { get; set; }

        /// <summary>
        /// The field is split into words.
        /// </summary>
        public bool Tokenized { get; set; }
    }
}
