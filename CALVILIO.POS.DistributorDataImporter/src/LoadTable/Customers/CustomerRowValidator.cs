/*
 * Checks each customer row. The fiscal name must be present and not repeated, the card number must
 * not repeat an earlier one, a card number is needed whenever identification is required, and the
 * discount must be zero or more. Two per-instance sets remember fiscal names and card numbers
 * across rows. All checks run, and the row passes only if none added a message.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Customers
{
    public class CustomerRowValidator : IRowValidator<CustomerRow>
    {
        private readonly HashSet<string> fiscalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> cardNumbers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #region Implementation of IRowValidator<in CustomerRow>

        public bool Validate(CustomerRow row, List<string> allErrors)
        {
            List<string> newSetErrors = new List<string>();
            NonEmpty(CustomerColumn.FISCAL_NAME, row.FiscalName, row.RowIndex, newSetErrors);
            Unique(CustomerColumn.FISCAL_NAME,row.FiscalName, fiscalNames, newSetErrors);
            // Stored after the repeat check, even for a failed or empty row, so only later rows
            // are compared with it.
            fiscalNames.Add(row.FiscalName);
            Unique(CustomerColumn.CARD_NUMBER, row.CardNumber, cardNumbers, newSetErrors);
            // Blank card numbers are never stored, so they can never be the earlier value that a
            // later row repeats.
            if (row.CardNumber != string.Empty)
                cardNumbers.Add(row.CardNumber);
            ValidateRequireIdentification(row, newSetErrors);
            ValidateDiscountPercentage(row, newSetErrors);
            allErrors.AddRange(newSetErrors);
            return !newSetErrors.Any();
        }

        #endregion

        private static void Unique(string property, string value, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(value)))
            {
                errors.Add("{0} '{1}' se encuentra repetido".F(property,value));
            }
        }

        private static void NonEmpty(string property, string value, int rowIndex, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(value))
            {
                errors.Add("La fila {0} contiene un cliente sin {1}".F(rowIndex, property));
            }
        }

        /// <summary>
        /// Null means no discount and passes; 0 passes and -5 fails.
        /// </summary>
        private static void ValidateDiscountPercentage(CustomerRow row, ICollection<string> errors)
        {
            decimal? discountPercentage = row.DiscountPercentage;
            if( discountPercentage != null && discountPercentage < 0 )
                errors.Add(string.Format("El descuento del cliente '{0}' debe ser mayor o igual que cero", row.FiscalName));
        }

        /// <summary>
        /// Null means not specified and passes. True with a null or empty card number fails.
        /// </summary>
        private static void ValidateRequireIdentification(CustomerRow row, ICollection<string> errors)
        {
            if (row.RequireIdentificationCard != null)
                if (row.RequireIdentificationCard.Value && string.IsNullOrEmpty(row.CardNumber))
                    errors.Add(string.Format("El cliente {0} que requiere identificación pero no tiene número de tarjeta", row.FiscalName));
        }
    }
}
