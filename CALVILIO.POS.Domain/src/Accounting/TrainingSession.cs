/*
 * An entity recording a training session on a master POS. The POS and dates are fixed at
 * construction. The document and payment entries are held in sets, and each Add call replaces them
 * wholesale. A preview string can be set at any time.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class TrainingSession : Entity<TrainingSession>
    {

        private readonly PosBase pos;
        private readonly DateTime openDate;
        private readonly DateTime closeDate;
        private readonly DateTime businessDay;
        
        private readonly ISet<DocumentAccountEntry> documents;
        private readonly ISet<PaymentAccountEntry> payments;
        
        private string preview;

        private TrainingSession()
        {
        }

        /// <summary>
        /// Check.Require rejects a slave POS before any field is set. Reading IsSlave means a null
        /// pos fails at that point.
        /// </summary>
        public TrainingSession(PosBase pos, DateTime businessDay, DateTime openDate, DateTime closeDate)
        {
            Check.Require(!pos.IsSlave, "Las sessiones de formación deben ir ligadas a TPVs maestros");
            
            this.pos = pos;
            this.closeDate = closeDate;
            this.openDate = openDate;
            this.businessDay = businessDay;
            
            // The preview starts empty and the two sets start with nothing in them, so the getters
            // never return null for an object built here.
            preview = "";
            documents = new HashSet<DocumentAccountEntry>();
            payments = new HashSet<PaymentAccountEntry>();
        }

        public PosBase Pos
        {
            get { return pos; }
        }

        public DateTime OpenDate
        {
            get { return openDate; }
        }

        public DateTime CloseDate
        {
            get { return closeDate; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        /// <summary>
        /// Returns the live set, not a copy, so callers can change it directly.
        /// </summary>
        public ISet<DocumentAccountEntry> Documents
        {
            get { return documents; }
        }

        public ISet<PaymentAccountEntry> Payments
        {
            get { return payments; }
        }

        public string Preview
        {
            get { return preview; }
        }

        /// <summary>
        /// Clears first, so each call replaces the set rather than adding to it. Being a HashSet,
        /// it keeps entries that are equal under their own Equals only once.
        /// </summary>
        public void AddDocuments(DocumentAccountEntry[] entries)
        {
            documents.Clear();
            documents.AddAll(entries);
        }

        public void AddPayments(PaymentAccountEntry[] entries)
        {
            payments.Clear();
            payments.AddAll(entries);
        }

        public void SetPreview(string preview)
        {
            this.preview = preview;
        }

        /// <summary>
        /// Shows the Id and the business day in day/month/year form.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Sesión de Formación: {0} {1:dd/MM/yyyy}", Id, BusinessDay);
        }
    }
}
