/*
 * Adjusts a price either by a fixed amount or by a percentage, never going below zero, and then
 * rounds the result up to the next multiple of a rounding factor. Callers get an instance from
 * ByAmount or ByPercentage. ApplyTo runs the subclass's ApplyModification and then the shared
 * rounding step.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services.Impl
{
	public abstract class ChangePrice
	{
		public static readonly decimal DEFAULT_ROUND_FACTOR =
			Convert.ToDecimal(1 / Math.Pow(10, Currency.DecimalDigits));

		private readonly decimal deltaAmount;
		private readonly decimal roundFactor;

		public static ChangePrice ByPercentage(decimal deltaPercentage, decimal roundFactor)
		{
			return new ChangePriceByPercentage(deltaPercentage, roundFactor);
		}

		public static ChangePrice ByAmount(decimal deltaAmount, decimal roundFactor)
		{
			return new ChangePriceByAmount(deltaAmount, roundFactor);
		}

		private ChangePrice(decimal deltaAmount, decimal roundFactor)
		{
			this.deltaAmount = deltaAmount;
			// A zero factor would make the modulo in ApplyTo throw DivideByZeroException, so zero
			// falls back to the currency's smallest unit.
			this.roundFactor = roundFactor == decimal.Zero ? DEFAULT_ROUND_FACTOR : roundFactor;
		}

		public decimal ApplyTo(decimal value)
		{
			decimal result = ApplyModification(value);
			// For a positive result this rounds up. With a factor of 0.05, a result of 10.12
			// leaves a rest of 0.02, so the method returns 10.12 + 0.05 - 0.02 = 10.15.
			decimal rest = result % roundFactor;
			return rest == decimal.Zero ? result : result + roundFactor - rest;
		}

		protected abstract decimal ApplyModification(decimal value);

		#region [ ChangePriceByAmount ]

		private class ChangePriceByAmount : ChangePrice
		{
			public ChangePriceByAmount(decimal deltaAmount, decimal roundFactor)
				: base(deltaAmount, roundFactor)
			{ }

			protected override decimal ApplyModification(decimal value)
			{
				return Math.Max(decimal.Zero, value + deltaAmount);
			}
		}

		#endregion

		#region [ ChangePriceByPercentage ]

		private class ChangePriceByPercentage : ChangePrice
		{
			public ChangePriceByPercentage(decimal deltaAmount, decimal roundFactor)
				: base(deltaAmount, roundFactor)
			{ }

			protected override decimal ApplyModification(decimal value)
			{
				// Here deltaAmount holds a percentage. A delta of 10 on 20.00 gives 22.00, and a
				// delta of -150 is clamped to 0.
				return Math.Max(decimal.Zero, value + value * deltaAmount / new decimal(100));
			}
		}

		#endregion
	}
}
