/*
 * Defines the fixed set of filter conditions as static instances. Each one pairs a localized
 * description, a flag for whether a comparison value is needed, and the check that EvaluateFor
 * runs. The private constructor means no other conditions can be created.
 */
using System;
using static CALVILIO.Common.Loc;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
	public sealed class FilterCondition
	{
		/// <summary>
		/// The match ignores case by lowering both sides. If either side is null the result is
		/// false, and the casts fail for inputs that are not strings.
		/// </summary>
		public static readonly FilterCondition Contains = new FilterCondition( MSG.UI_FilterContains, true, ( actualValue, conditionValue ) =>
			{
				var actual = ( string ) actualValue;
				var condition = ( string ) conditionValue;
				if ( actual == null || condition == null )
				{
					return false;
				}

				return actual.ToLower().Contains( condition.ToLower() );
			}
		);

		/// <summary>
		/// Static object.Equals treats two nulls as equal and requires boxed values of the same
		/// type: int 5 compared with long 5 is not equal.
		/// </summary>
		public static readonly FilterCondition IsEqualTo = new FilterCondition(
			MSG.UI_FilterIsEqualTo, true, object.Equals );

		/// <summary>
		/// A null actual value never passes, so empty cells are excluded.
		/// </summary>
		public static readonly FilterCondition IsGreaterThan = new FilterCondition( MSG.UI_FilterIsGreaterThan, true, ( actualValue, conditionValue ) =>
			{
				var actual = ( IComparable ) actualValue;
				if ( actualValue == null )
				{
					return false;
				}

				return actual.CompareTo( conditionValue ) > 0;
			}
		);

		/// <summary>
		/// Here a null actual value passes, so empty cells count as less than any value.
		/// </summary>
		public static readonly FilterCondition IsLessThan = new FilterCondition( MSG.UI_FilterIsLessThan, true, ( actualValue, conditionValue ) =>
			{
				var actual = ( IComparable ) actualValue;
				if ( actualValue == null )
				{
					return true;
				}

				return actual.CompareTo( conditionValue ) < 0;
			}
		);

		public static readonly FilterCondition IsNotEqualTo = new FilterCondition( MSG.UI_FilterIsNotEqualTo, true, ( actualValue, conditionValue ) => !Equals( actualValue, conditionValue ) );

		/// <summary>
		/// For strings, an empty string counts as missing; for other types only null does. The
		/// condition value is ignored.
		/// </summary>
		public static readonly FilterCondition IsNotNullOrEmpty = new FilterCondition( MSG.UI_FilterIsNotNullOrEmpty, false, ( actualValue, conditionValue ) =>
			{
				if ( actualValue is String )
				{
					return !string.IsNullOrEmpty( ( string ) actualValue );
				}

				return actualValue != null;
			}
		);

		public static readonly FilterCondition IsNullOrEmpty = new FilterCondition( MSG.UI_FilterIsNullOrEmpty, false, ( actualValue, conditionValue ) =>
			{
				if ( actualValue is String )
				{
					return string.IsNullOrEmpty( ( string ) actualValue );
				}

				return actualValue == null;
			}
		);

		private readonly CheckDelegate check;
		private readonly string description;
		private readonly bool requiresConditionValue;

		private FilterCondition(string description,
		                        bool requiresConditionValue,
		                        CheckDelegate check)
		{
			this.description = description;
			this.requiresConditionValue = requiresConditionValue;
			this.check = check;
		}

		public bool RequiresConditionValue
		{
			get
			{
				return requiresConditionValue;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
		}

		public bool EvaluateFor(object actualValue, object conditionValue)
		{
			return check( actualValue, conditionValue );
		}

		private delegate bool CheckDelegate(object actualValue, object conditionValue);
	}
}
