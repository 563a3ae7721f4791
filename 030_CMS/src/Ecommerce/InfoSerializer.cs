using System;
using System.Data;

using CMS.Base;
using CMS.DataEngine;
using CMS.Helpers;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Class used to serialize cart between site instances.
    /// </summary>
    abstract class InfoSerializer<TInfo> where TInfo : AbstractInfo<TInfo>, new()
    {
        /// <summary>
        /// Internal object info 
        /// </summary>
        protected readonly TInfo mObjectInfo = Activator.CreateInstance<TInfo>();


        /// <summary>
        /// Serializes ObjectInfo to XML string.
        /// </summary>
        /// <param name="objectInfo">ObjectInfo which serialized</param>
        /// <returns>XML string with serialized objectInfo</returns>
        public string Serialize(TInfo objectInfo)
        {
            if (objectInfo == null)
            {
                throw new ArgumentException("[InfoSerializer.SerializeInternal] ObjectInfo must not be null.", "objectInfo");
            }
            // The table name comes from the object type, and Deserialize must use the same name to
            // read the XML back.
            return objectInfo.ToXML(ObjectHelper.GetSerializationTableName((BaseInfo)objectInfo), false);
        }

        /// <summary>
        /// Deserializes ObjectInfo instance from string
        /// </summary>
        /// <param name="xmlString">String containing objectInfo data</param>
        /// <returns>ObjectInfo instance read from string</returns>
        public TInfo Deserialize(string xmlString)
        {
            if (String.IsNullOrEmpty(xmlString))
            {
                throw new ArgumentException("[ECommerceSerializer.Deserialize] XmlString must not be empty.", "xmlString");
            }

            // The blank instance mObjectInfo only supplies the table name and schema; it is never
            // returned.
            XmlData xmlData = new XmlData(ObjectHelper.GetSerializationTableName((BaseInfo)mObjectInfo));
            xmlData.LoadData(xmlString);

            return Deserialize(xmlData);
        }

        private TInfo Deserialize(XmlData xmlData)
        {
            DataSet ds = ObjectHelper.GetObjectsDataSet(OperationTypeEnum.None, (BaseInfo)mObjectInfo, false);

            DataTable dt = ds.Tables[0];

            DataRow newDataRow = dt.NewRow();

            // Columns absent from the XML keep the new row's defaults.
            foreach (DataColumn dc in dt.Columns)
            {
                if (xmlData.ContainsColumn(dc.ColumnName))
                {
                    // Guid columns take the raw XML value without conversion.
                    if (dt.Columns[dc.ColumnName].DataType == typeof(Guid))
                    {
                        newDataRow[dc] = xmlData[dc.ColumnName];
                    }
                    else
                    {
                        newDataRow[dc] = Convert(xmlData, dc.ColumnName, dt.Columns[dc.ColumnName].DataType);
                    }
                }
            }

            return AbstractInfo<TInfo>.New(newDataRow);
        }

        /// <summary>
        /// Converts value of object with specified name to specified type.
        /// This method can be overriden to convert specific types in more 
        /// specific manner than using system convert.
        /// </summary>
        /// <param name="data">Xml data which contains values of objects</param>
        /// <param name="columnName">Name of column which value should be converted</param>
        /// <param name="type">Target type of column value</param>
        /// <returns>Converted value</returns>
        protected virtual object Convert(XmlData data, string columnName, Type type)
        {
            // Non-empty decimals are parsed with English culture; empty values fall through to
            // ChangeType.
            if ((type == typeof(decimal)) && !DataHelper.IsEmpty(data[columnName]))
            {
                // Workaround for 'nvarchar to numeric' conversion
                return DataHelper.ParseDecimalXmlValue(data[columnName].ToString(), CultureHelper.EnglishCulture, columnName, true);
            }
            // Uses the invariant culture, so values read back the same on every server whatever
            // its locale.
            return System.Convert.ChangeType(data[columnName], type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
