using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CMS.FormEngine
{
    /// <summary>
    /// Form of a class: its fields, read from the form definition XML
    /// &lt;form&gt;&lt;field column="Name" columntype="text" minvalue="" maxvalue="" visible="true" displayinsimplemode="true" /&gt;&lt;/form&gt;.
    /// </summary>
    public class FormInfo
    {
        /// <summary>
        /// The items of the form in their order.
        /// </summary>
        public List<FormItem> ItemsList { get; } = new List<FormItem>();


        /// <summary>
        /// Reads the form from its definition; empty text gives a form without items.
        /// </summary>
        /// <param name="formDefinition">Form definition XML</param>
        public FormInfo(string formDefinition)
        {
            if (string.IsNullOrEmpty(formDefinition))
            {
                return;
            }

            var doc = new XmlDocument();
            doc.LoadXml(formDefinition);
            foreach (XmlElement field in doc.DocumentElement.SelectNodes("field"))
            {
                ItemsList.Add(new FormFieldInfo(field));
            }
        }


        /// <summary>
        /// New data row of a table with a (string) column for each field.
        /// </summary>
        /// <param name="convertColumnNames">Not used: the column names are the field names</param>
        public System.Data.DataRow GetDataRow(bool convertColumnNames)
        {
            var table = new System.Data.DataTable();
            foreach (var field in ItemsList.OfType<FormFieldInfo>())
            {
                table.Columns.Add(field.Name, typeof(string));
            }
            return table.NewRow();
        }


        /// <summary>
        /// Puts the default values of the fields into the row.
        /// </summary>
        /// <param name="dr">Row of GetDataRow</param>
        /// <param name="enableMacros">Not used: the default values are taken as they are</param>
        public void LoadDefaultValues(System.Data.DataRow dr, bool enableMacros)
        {
            foreach (var field in ItemsList.OfType<FormFieldInfo>().Where(f => dr.Table.Columns.Contains(f.Name)))
            {
                dr[field.Name] = (object)field.DefaultValue ?? System.DBNull.Value;
            }
        }


        /// <summary>
        /// Form definition of the items: &lt;form&gt; with the XML of each item.
        /// </summary>
        public string GetXmlDefinition()
        {
            var doc = new XmlDocument();
            var form = doc.AppendChild(doc.CreateElement("form"));
            foreach (var item in ItemsList)
            {
                form.AppendChild(item.GetXmlNode(doc));
            }
            return form.OuterXml;
        }


        /// <summary>
        /// The field of the name (ignoring case), or null.
        /// </summary>
        /// <param name="fieldName">Field (column) name</param>
        public FormFieldInfo GetFormField(string fieldName)
        {
            return ItemsList.OfType<FormFieldInfo>().FirstOrDefault(f => string.Equals(f.Name, fieldName, System.StringComparison.OrdinalIgnoreCase));
        }
    }


    /// <summary>
    /// Field of a form, bound to a column of the class.
    /// </summary>
    public class FormFieldInfo : FormItem
    {
        /// <summary>
        /// Column name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Data type of the column: text, integer, longinteger, double, decimal, boolean, datetime, ...
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Smallest value allowed, empty for none.
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// Largest value allowed, empty for none.
        /// </summary>
        public string MaxValue { get; set; }

        /// <summary>
        /// The field is shown in the form.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The field is shown in the form's simple mode too.
        /// </summary>
        public bool DisplayInSimpleMode { get; set; }

        /// <summary>
        /// Default value of the field, null for none.
        /// </summary>
        public string DefaultValue { get; set; }


        /// <summary>
        /// Empty field.
        /// </summary>
        public FormFieldInfo()
        {
        }


        /// <summary>
        /// Field read from its field element of the form definition.
        /// </summary>
        public FormFieldInfo(XmlElement field)
        {
            Name = field.GetAttribute("column");
            DataType = field.GetAttribute("columntype");
            MinValue = field.GetAttribute("minvalue");
            MaxValue = field.GetAttribute("maxvalue");
            Visible = field.GetAttribute("visible") != "false";
            DisplayInSimpleMode = field.GetAttribute("displayinsimplemode") != "false";
            DefaultValue = field.HasAttribute("defaultvalue") ? field.GetAttribute("defaultvalue") : null;
        }


        /// <summary>
        /// Copies this field.
        /// </summary>
        public override FormItem Clone()
        {
            return (FormFieldInfo)MemberwiseClone();
        }


        /// <summary>
        /// The field element of the form definition.
        /// </summary>
        /// <param name="doc">Parent document</param>
        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            var field = doc.CreateElement("field");
            field.SetAttribute("column", Name);
            field.SetAttribute("columntype", DataType);
            field.SetAttribute("minvalue", MinValue);
            field.SetAttribute("maxvalue", MaxValue);
            field.SetAttribute("visible", Visible ? "true" : "false");
            field.SetAttribute("displayinsimplemode", DisplayInSimpleMode ? "true" : "false");
            if (DefaultValue != null)
            {
                field.SetAttribute("defaultvalue", DefaultValue);
            }
            return field;
        }
    }
}
