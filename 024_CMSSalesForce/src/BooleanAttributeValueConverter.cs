using CMS.DataEngine;
using CMS.FormEngine;

namespace CMS.SalesForce
{
    /// <summary>
    /// This class converts boolean values between form fields and entity attributes.
    /// </summary>
    public sealed class BooleanAttributeValueConverter : AttributeValueConverterBase
    {
        public BooleanAttributeValueConverter(EntityAttributeModel attributeModel, FormFieldInfo fieldInfo)
            : base(attributeModel, fieldInfo)
        {
        }


        /// <summary>
        /// Converts boolean value within <see cref="BaseInfo" /> to entity attribute value within entity.
        /// </summary>
        /// <param name="entity">Dynamic object representing SalesForce entity</param>
        /// <param name="baseInfo">Source <see cref="BaseInfo" /> object</param>
        public override void Convert(Entity entity, BaseInfo baseInfo)
        {
            // Only "boolean" form fields can be written to this attribute; any other field type
            // throws instead of being written.
            if (mFieldInfo.DataType == "boolean")
            {
                ConvertBoolean(entity, baseInfo);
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
            // A mismatched attribute type is logged and the target object is left unchanged.
            // Unlike Convert, this does not throw.
            if (entityAttribute.Model.Type != EntityAttributeValueType.Boolean)
            {
                LogUnsupportedSalesForceTypeError(GetType().Name, entityAttribute.Model.Name, entityAttribute.Model.Type);

                return;
            }

            base.ConvertToBaseInfo(entityAttribute, baseInfo);
        }


        private void ConvertBoolean(Entity entity, BaseInfo baseInfo)
        {
            // A null value is written only when the attribute is nullable. Otherwise the attribute
            // is not set on the entity at all.
            if ((baseInfo.GetValue(mFieldInfo.Name) != null) || mAttributeModel.IsNullable)
            {
                entity[mAttributeModel.Name] = baseInfo.GetValue(mFieldInfo.Name);
            }
        }
    }
}
