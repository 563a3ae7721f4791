using System;
using System.Collections.Generic;
using System.Globalization;

using CMS.DataEngine;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.Helpers;

namespace CMS.SalesForce
{
    /// <summary>
    /// This class converts numeric values between form fields and integer entity attributes.
    /// </summary>
    public sealed class IntegerAttributeValueConverter : AttributeValueConverterBase
    {
        public IntegerAttributeValueConverter(EntityAttributeModel attributeModel, FormFieldInfo fieldInfo)
            : base(attributeModel, fieldInfo)
        {
        }


        /// <summary>
        /// Converts numeric value within <see cref="BaseInfo" /> to entity attribute value within entity.
        /// </summary>
        /// <param name="entity">Dynamic object representing SalesForce entity</param>
        /// <param name="baseInfo">Source <see cref="BaseInfo" /> object</param>
        public override void Convert(Entity entity, BaseInfo baseInfo)
        {
            // All four numeric field types feed the same integer attribute. The value is written
            // as read, without rounding.
            switch (mFieldInfo.DataType)
            {
                case "integer":
                case "longinteger":
                case "double":
                case "decimal":
                    {
                        ConvertNumber(entity, baseInfo);

                        break;
                    }

                default:
                    {
                        throw new System.Exception(GetUnsupportedFieldTypeMessage(mFieldInfo.DataType));
                    }
            }
        }


        /// <summary>
        /// Converts entity attribute value within <see cref="EntityAttribute" /> to value within <see cref="BaseInfo" />.
        /// </summary>
        /// <param name="entityAttribute">Entity attribute</param>
        /// <param name="baseInfo">Target <see cref="BaseInfo" /> object</param>
        public override void ConvertToBaseInfo(EntityAttribute entityAttribute, BaseInfo baseInfo)
        {
            if (entityAttribute.Model.Type != EntityAttributeValueType.Integer)
            {
                LogUnsupportedSalesForceTypeError(GetType().Name, entityAttribute.Model.Name, entityAttribute.Model.Type);

                return;
            }

            base.ConvertToBaseInfo(entityAttribute, baseInfo);
        }


        /// <summary>
        /// Gets list of compatibility warning related to given form field. Warning messages should be localized.
        /// </summary>
        public override List<string> GetCompatibilityWarnings()
        {
            var result = base.GetCompatibilityWarnings();

            var minValue = GetMinValue();
            var maxValue = GetMaxValue();

            // Warns when either bound needs more integer digits than the attribute allows. For
            // example, an "integer" field with no limits has a minimum of -2147483648, which is 10
            // digits, so a precision of 9 triggers the warning.
            if (!CheckPrecision(minValue) || !CheckPrecision(maxValue))
            {
                result.Add(ResHelper.GetString("sf.attributecompatibility.lowprecision"));
            }

            return result;
        }


        private void ConvertNumber(Entity entity, BaseInfo baseInfo)
        {
            object value = baseInfo.GetValue(mFieldInfo.Name);

            if ((value != null) || mAttributeModel.IsNullable)
            {
                entity[mAttributeModel.Name] = value;
            }
        }


        private double GetMinValue()
        {
            var range = GetDefaultRange();
            var minValue = range[0];

            var formMinValue = mFieldInfo.MinValue;

            if (string.IsNullOrEmpty(formMinValue))
            {
                return minValue;
            }

            // The form minimum must parse as int and lie strictly inside the default range,
            // otherwise the default is kept. For example, "-500" on an "integer" field gives -500.
            if (int.TryParse(formMinValue, out int result) && minValue < result && result < range[1])
            {
                // Use form value only if it is greater than default minimum
                minValue = result;
            }

            return minValue;
        }


        private double GetMaxValue()
        {
            var range = GetDefaultRange();
            var maxValue = range[1];

            var formMaxValue = mFieldInfo.MaxValue;

            if (string.IsNullOrEmpty(formMaxValue))
            {
                return maxValue;
            }

            // Same rule as the minimum: an unparsable or out-of-range maximum leaves the type's
            // own maximum in place.
            if (int.TryParse(formMaxValue, out int result) && range[0] < result && result < maxValue)
            {
                // Use form value only if it is smaller than default maximum
                maxValue = result;
            }

            return maxValue;
        }


        private double[] GetDefaultRange()
        {
            switch (mFieldInfo.DataType)
            {
                case "double":
                    // Because the limits parse only as int, a "double" field always keeps at least
                    // one bound of 309 integer digits. That warns unless the precision is at least
                    // 309.
                    return new double[] { double.MinValue, double.MaxValue };

                case "longinteger":
                    // As a double, long.MaxValue becomes 9223372036854775808, which has 19 digits.
                    return new double[] { long.MinValue, long.MaxValue };

                case "integer":
                    return new double[] { int.MinValue, int.MaxValue };

                case "decimal":
                    // These cast to about 7.9e28, which has 29 integer digits.
                    return new double[] { (double)decimal.MinValue, (double)decimal.MaxValue };

                default:
                    throw new System.Exception(GetUnsupportedFieldTypeMessage(mFieldInfo.DataType));
            }
        }


        private bool CheckPrecision(double value)
        {
            // Counts only integer digits, ignoring sign and fraction. For example, -1234.7 becomes
            // 1234, which is 4 digits.
            return Math.Floor(Math.Abs(value)).ToString("F0", CultureInfo.InvariantCulture).Length <= mAttributeModel.IntegerPrecision;
        }
    }
}
