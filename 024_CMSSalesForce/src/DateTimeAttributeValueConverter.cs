using CMS.DataEngine;
using CMS.FormEngine;

namespace CMS.SalesForce
{
    /// <summary>
    /// This class converts date and time values between form fields and entity attributes.
    /// </summary>
    public sealed class DateTimeAttributeValueConverter : AttributeValueConverterBase
    {
        public DateTimeAttributeValueConverter(EntityAttributeModel attributeModel, FormFieldInfo fieldInfo)
            : base(attributeModel, fieldInfo)
        {
        }


        /// <summary>
        /// Converts date and time value within <see cref="BaseInfo" /> to entity attribute value within entity.
        /// </summary>
        /// <param name="entity">Dynamic object representing SalesForce entity</param>
        /// <param name="baseInfo">Source <see cref="BaseInfo" /> object</param>
        public override void Convert(Entity entity, BaseInfo baseInfo)
        {
            // Only "datetime" form fields are accepted; any other field type throws.
            if (mFieldInfo.DataType == "datetime")
            {
                ConvertDateTime(entity, baseInfo);
            }
            else
            {
                throw new System.Exception(GetUnsupportedFieldTypeMessage(mFieldInfo.DataType));
            }
        }


        /// <summary>
        /// Converts entity attribute value within <see cref="EntityAttribute" /> to value within <see cref="BaseInfo" />.
        /// </summary>
        /// <param name="entityAttribute">Entity attribute</param>
        /// <param name="baseInfo">Target <see cref="BaseInfo" /> object</param>
        public override void ConvertToBaseInfo(EntityAttribute entityAttribute, BaseInfo baseInfo)
        {
            // Both Date and DateTime attributes are read through the base conversion. Any other
            // attribute type is logged without throwing, and the target object keeps its value.
            switch (entityAttribute.Model.Type)
            {
                case EntityAttributeValueType.Date:
                case EntityAttributeValueType.DateTime:
                    {
                        base.ConvertToBaseInfo(entityAttribute, baseInfo);

                        break;
                    }

                default:
                    {
                        LogUnsupportedSalesForceTypeError(GetType().Name, entityAttribute.Model.Name, entityAttribute.Model.Type);

                        break;
                    }
            }
        }


        private void ConvertDateTime(Entity entity, BaseInfo baseInfo)
        {
            // A null value is written only to a nullable attribute. Otherwise the attribute is not
            // assigned.
            if ((baseInfo.GetValue(mFieldInfo.Name) != null) || mAttributeModel.IsNullable)
            {
                entity[mAttributeModel.Name] = baseInfo.GetValue(mFieldInfo.Name);
            }
        }
    }
}
