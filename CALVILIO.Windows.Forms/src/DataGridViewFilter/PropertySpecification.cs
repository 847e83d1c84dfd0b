/*
 * A specification that tests one property of a T, found by a property path, against a fixed value
 * using a FilterCondition.
 */
using CALVILIO.Common.Specification;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
    public class PropertySpecification<T> : ISpecification<T>
    {
        private readonly FilterCondition condition;
        private readonly object conditionValue;
        private readonly PropertyNavigator propertyNavigator;

        public PropertySpecification(string propertyName, FilterCondition condition, object conditionValue)
        {
            this.condition = condition;
            this.conditionValue = conditionValue;
            propertyNavigator = PropertyNavigator.Create(typeof (T), propertyName);
        }

        /// <summary>
        /// Reads the property from the given object and passes it, together with the stored value,
        /// to the condition; the result is whatever EvaluateFor returns.
        /// </summary>
        public bool IsSatisfiedBy(T t)
        {
            var value = propertyNavigator.GetValue(t);
            return condition.EvaluateFor(value, conditionValue);
        }
    }
}
