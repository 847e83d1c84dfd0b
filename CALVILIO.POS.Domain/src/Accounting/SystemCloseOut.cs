/*
 * The system-wide close-out of one business day for a workplace, identified by its number. It is
 * created open, with no closer, no close date, an empty preview and zero totals. Close then
 * records the closer and the close date, and only after that can SetCloseDetails copy in a preview
 * and the four totals from a SystemCloseOutReport. The preview and the total properties throw
 * DomainException while the close-out is still open. Equality and the hash code depend only on the
 * number.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class SystemCloseOut : Entity<SystemCloseOut>
    {
        /// <summary>
        /// The number is the only field used by Equals and GetHashCode.
        /// </summary>
        private readonly int number;

        private readonly DateTime businessDay;

        private readonly User openerUser;

        private readonly DateTime openDate;

        /// <summary>
        /// The closer and the close date are the only identity fields that change; Close sets them
        /// once.
        /// </summary>
        private User closerUser;

        private readonly Workplace workplace;

        /// <summary>
        /// Null means the business day is still open, and IsOpened reads this directly.
        /// </summary>
        private DateTime? closeDate;

        private string preview;

        private decimal totalNetAmount;

        private decimal totalGrossAmount;

        private decimal totalSurchargeAmount;

        private decimal totalTaxAmount;

        /// <summary>
        /// Leaves closeDate null, so an instance built this way reports itself as open.
        /// </summary>
        private SystemCloseOut()
        {
        }

        public SystemCloseOut(int number, Workplace workplace, DateTime businessDay, User openerUser, DateTime openDate)
        {
            this.number = number;
            this.businessDay = businessDay;
            this.openerUser = openerUser;
            this.openDate = openDate;
            this.workplace = workplace;

            // A new close-out always starts open, which the first two checks in Close rely on.
            closerUser = null;
            closeDate = null;

            // These defaults are what the guarded properties return between Close and
            // SetCloseDetails.
            preview = "";
            totalGrossAmount = 0;
            totalNetAmount = 0;
            totalTaxAmount = 0;
            totalSurchargeAmount = 0;
        }

        public int Number
        {
            get { return number; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public User OpenerUser
        {
            get { return openerUser; }
        }

        public DateTime OpenDate
        {
            get { return openDate; }
        }

        public Workplace Workplace
        {
            get { return workplace; }
        }

        public User CloserUser
        {
            get { return closerUser; }
        }

        public DateTime? CloseDate
        {
            get { return closeDate; }
        }

        public bool IsOpened
        {
            // Depends only on the close date, not on the closer.
            get { return !CloseDate.HasValue; }
        }

        public string Preview
        {
            get
            {
                // Throws while open. After Close but before SetCloseDetails, it returns the empty
                // default preview.
                AssertIsClosed();
                return preview;
            }
        }

        public decimal TotalNetAmount
        {
            get
            {
                AssertIsClosed();
                return totalNetAmount;
            }
        }

        public decimal TotalGrossAmount
        {
            get
            {
                AssertIsClosed();
                return totalGrossAmount;
            }
        }

        public decimal TotalTaxAmount
        {
            get
            {
                AssertIsClosed();
                return totalTaxAmount;
            }
        }

        public decimal TotalSurchargeAmount
        {
            get
            {
                AssertIsClosed();
                return totalSurchargeAmount;
            }
        }

        /// <summary>
        /// Can succeed only once, because both the closer and the date must still be unset.
        /// </summary>
        public void Close(User closerUser, DateTime closeDate)
        {
            Check.Require(this.closerUser == null, "No se puede cerrar el sistema si ya está cerrado por un usuario");
            Check.Require(!this.closeDate.HasValue, "No se puede cerrar el sistema si ya tiene una fecha de cierre");
            Check.Require(closerUser != null, "No se puede cerrar el sistema sin un usuario");
            // An equal date is allowed. For example, with an open time of 08:00, a close at 08:00
            // passes and a close at 07:59 on the same day fails.
            Check.Require(closeDate >= openDate, "No se puede cerrar el sistema antes de abrirlo");

            this.closerUser = closerUser;
            this.closeDate = closeDate;
        }

        private void AssertIsClosed()
        {
            if (IsOpened)
            {
                throw new DomainException("La fecha de negocio del sistema se encuentra abierta");
            }
        }

        /// <summary>
        /// Needs Close to have run first. Nothing stops a second call, and each call overwrites the
        /// preview and all four totals.
        /// </summary>
        public void SetCloseDetails(string preview, SystemCloseOutReport report)
        {
            // A null or empty preview is rejected, so a successful call always replaces the empty
            // default.
            Check.Require(!string.IsNullOrEmpty(preview), "Debe indicar un preview");
            Check.Require(report != null, "El informe debe ser != null");

            Check.Require(CloseDate.HasValue, "Sólo se puede poner un preview en un closeout cerrado");

            this.preview = preview;
            totalNetAmount = report.TotalNetAmount;
            totalGrossAmount = report.TotalGrossAmount;
            totalSurchargeAmount = report.TotalSurchargeAmount;
            totalTaxAmount = report.TotalTaxAmount;
        }


        public override bool Equals(object obj)
        {
            // Any argument that is not a SystemCloseOut becomes null here and compares unequal.
            return ReferenceEquals(this, obj) || Equals(obj as SystemCloseOut);
        }

        public virtual bool Equals(SystemCloseOut systemCloseOut)
        {
            if (systemCloseOut == null)
            {
                return false;
            }

            // Only the number is compared, so two close-outs with the same number are equal even
            // if their workplaces or business days differ.
            return number.Equals(systemCloseOut.number);
        }

        public override int GetHashCode()
        {
            // The hash comes from the string "SystemCloseOut/" plus the number (for example
            // "SystemCloseOut/7"), so it stays consistent with number-only equality.
            return String.Format("SystemCloseOut/{0}", number).GetHashCode();
        }

        public override string ToString()
        {
            // Dereferences Workplace, so this needs a workplace to be set.
            return String.Format("Cierre de Sistema/{0}: Número {1}, Local {2}, Fecha de Negocio {3:dd/MM/yyyy}", Id, Number, Workplace.Name, BusinessDay);
        }
    }
}
