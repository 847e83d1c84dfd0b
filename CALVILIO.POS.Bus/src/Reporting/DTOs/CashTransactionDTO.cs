/*
 * One cash transaction row: id, business day, description, provider, amount, and the user and POS
 * as text.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CashTransactionDTO
    {
        /// <summary>
        /// Stores each argument unchanged, so null strings passed here stay null. The parameterless
        /// constructor uses empty strings instead.
        /// </summary>
        public CashTransactionDTO(int id, DateTime businessDay, string description, string provider, decimal amount, string user, string pos)
        {
            this.Id = id;
            this.BusinessDay = businessDay;
            this.Description = description;
            this.Provider = provider;
            this.Amount = amount;
            this.User = user;
            this.Pos = pos;
        }

        /// <summary>
        /// Gives a blank row: id 0, MinValue business day, zero amount and empty strings.
        /// </summary>
        public CashTransactionDTO()
        {
            this.Id = 0;
            this.BusinessDay = DateTime.MinValue;
            this.Description = "";
            this.Provider = "";
            this.Amount = 0;
            this.User = "";
            this.Pos = "";
        }

        public int Id { get; set; }
        public DateTime BusinessDay { get; set; }
        public string Description { get; set; }
        public string Provider { get; set; }
        public decimal Amount { get; set; }
        public string User { get; set; }
        public string Pos { get; set; }
    }
}
