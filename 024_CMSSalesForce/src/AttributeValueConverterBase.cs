using System.Collections.Generic;

using CMS.Core;
using CMS.DataEngine;
using CMS.FormEngine;
using CMS.GlobalHelper;

namespace CMS.SalesForce
{
    /// <summary>
    /// Base of the classes that convert values between a form field of a CMS object and an entity attribute.
    /// </summary>
    public abstract class AttributeValueConverterBase
    {
        protected EntityAttributeModel mAttributeModel;
        protected FormFieldInfo mFieldInfo;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="attributeModel">Entity attribute model.</param>
        /// <param name="fieldInfo">Form field.</param>
        protected AttributeValueConverterBase(EntityAttributeModel attributeModel, FormFieldInfo fieldInfo)
        {
            mAttributeModel = attributeModel;
            mFieldInfo = fieldInfo;
        }


        /// <summary>
        /// Converts the form field's value within <see cref="BaseInfo" /> to the attribute value within the entity.
        /// </summary>
        /// <param name="entity">SalesForce entity</param>
        /// <param name="baseInfo">Source <see cref="BaseInfo" /> object</param>
        public abstract void Convert(Entity entity, BaseInfo baseInfo);


        /// <summary>
        /// Sets the entity attribute's value as the form field's value within <see cref="BaseInfo" />.
        /// </summary>
        /// <param name="entityAttribute">Entity attribute</param>
        /// <param name="baseInfo">Target <see cref="BaseInfo" /> object</param>
        public virtual void ConvertToBaseInfo(EntityAttribute entityAttribute, BaseInfo baseInfo)
        {
            baseInfo.SetValue(mFieldInfo.Name, entityAttribute.Value);
        }


        /// <summary>
        /// Gets list of compatibility warnings of the form field and the attribute; none by default.
        /// </summary>
        public virtual List<string> GetCompatibilityWarnings()
        {
            return new List<string>();
        }


        /// <summary>
        /// Message that the converter does not take form fields of the data type.
        /// </summary>
        protected string GetUnsupportedFieldTypeMessage(string dataType)
        {
            return string.Format(ResHelper.GetString("sf.attributevalueconverter.unsupportedfieldtype"), GetType().Name, dataType, mFieldInfo.Name);
        }


        /// <summary>
        /// Logs an error that the converter does not take attributes of the type.
        /// </summary>
        protected void LogUnsupportedSalesForceTypeError(string converterName, string attributeName, EntityAttributeValueType type)
        {
            Service.Resolve<IEventLogService>().LogError("SalesForce", "UNSUPPORTEDTYPE", string.Format(ResHelper.GetString("sf.attributevalueconverter.unsupportedattributetype"), converterName, attributeName, type));
        }
    }


    /// <summary>
    /// Creates the attribute value converter of a form field by its data type.
    /// </summary>
    public class AttributeValueConverterFactory
    {
        /// <summary>
        /// The converter of the attribute and form field: boolean, datetime and the numeric types have one, other types none (null).
        /// </summary>
        public virtual AttributeValueConverterBase CreateAttributeValueConverter(EntityAttributeModel attributeModel, FormFieldInfo fieldInfo)
        {
            switch (fieldInfo.DataType)
            {
                case "boolean":
                    return new BooleanAttributeValueConverter(attributeModel, fieldInfo);
                case "datetime":
                    return new DateTimeAttributeValueConverter(attributeModel, fieldInfo);
                case "integer":
                case "longinteger":
                case "double":
                case "decimal":
                    return new IntegerAttributeValueConverter(attributeModel, fieldInfo);
                default:
                    return null;
            }
        }
    }
}
