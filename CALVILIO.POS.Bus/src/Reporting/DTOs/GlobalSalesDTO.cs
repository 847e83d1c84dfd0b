/*
 * Holds one sales document row: serie, number, business day, sale center, sale location, POS name,
 * and net and gross amounts. It has a constructor that takes every value and a parameterless one
 * that fills in empty or zero values.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class GlobalSalesDTO
    {
        /// <summary>
        /// The parameter order differs from the property order: netAmount comes before grossAmount
        /// and posName comes last, so positional callers must follow this list.
        /// </summary>
        public GlobalSalesDTO(string serie, int number, DateTime businessDay, string saleCenterName, string saleLocationName, decimal netAmount, decimal grossAmount, string posName)
        {
            Serie = serie;
            Number = number;
            BusinessDay = businessDay;
            SaleCenterName = saleCenterName;
            SaleLocationName = saleLocationName;
            NetAmount = netAmount;
            GrossAmount = grossAmount;
            PosName = posName;
        }

        public GlobalSalesDTO()
        {
            Serie = string.Empty;
            Number = 0;
            BusinessDay = DateTime.MinValue;
            SaleCenterName = string.Empty;
            SaleLocationName = string.Empty;
            NetAmount = decimal.Zero;
            GrossAmount = decimal.Zero;
            PosName = string.Empty;
        }

        public string Serie { get; set; }

        public int Number { get; set; }

        public DateTime BusinessDay { get; set; }

        public string SaleCenterName { get; set; }

        public string SaleLocationName { get; set; }

        public decimal NetAmount { get; set; }

        public decimal GrossAmount { get; set; }

        public string PosName { get; set; }
    }
}
