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
        /// The field of the name (ignoring case), or null.
        /// </summary>
        /// <param name="fieldName">Field (column) name</param>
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
            return field;
        }
    }
}
