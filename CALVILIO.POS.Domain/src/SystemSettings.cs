/*
 * Holds the system-wide settings. Twelve Serie slots cover six document kinds, each with a books
 * and a training variant; the setters only accept a series of the matching DocumentType and
 * training flag, and the Get*Serie helpers pick a slot from the isBasic and isForTraining flags.
 * Boolean options are kept as strings in one dictionary and are read back through Get with a
 * per-option default. The auto-close time is stored as a DateTime on a fixed date and exposed as a
 * time of day. The Id getter is fixed at 1, so equality and hashing treat any two instances as the
 * same object.
 */
using System;
using System.Collections.Generic;

using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Restaurant;

using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain
{
    /// <summary>
    /// Ajustes del sistema
    /// Sólo hay un objeto de esta clase en el sistema
    /// </summary>
    public class SystemSettings
    {
        #region Properties
        /// <summary>
        /// Books (non-training) series slots; they stay null until their setter is called.
        /// </summary>
        private Serie basicInvoiceSerie;
        private Serie standardInvoiceSerie;
        private Serie deliveryNoteSerie;
        private Serie salesOrderSerie;
        private Serie basicRefundSerie;
        private Serie standardRefundSerie;

        /// <summary>
        /// Training series slots; their setters require IsForTraining to be true.
        /// </summary>
        private Serie trainingBasicInvoiceSerie;
        private Serie trainingStandardInvoiceSerie;
        private Serie trainingDeliveryNoteSerie;
        private Serie trainingSalesOrderSerie;
        private Serie trainingBasicRefundSerie;
        private Serie trainingStandardRefundSerie;
        /// <summary>
        /// Option values stored as strings and keyed by dotted names; every flag property goes
        /// through Get and Set on this map.
        /// </summary>
        private readonly IDictionary<string, string> properties;
        /// <summary>
        /// Only the time of day matters here; the date part is always 1 January 1900 when it is set
        /// through AutoCloseTime.
        /// </summary>
        private DateTime? autoCloseTime;
        #endregion

        #region Singleton
        /// <summary>
        /// Starts with an empty map, so each flag property returns its default until it is
        /// assigned.
        /// </summary>
        public SystemSettings()
        {
            properties = new Dictionary<string, string>();
        }

        /// <summary>
        /// The getter always returns 1 and the setter discards its value, so Equals and GetHashCode
        /// give the same result for every instance.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return 1;
            }
            set
            {            }
        }
        /// <summary>
        /// Fixed name; the setter ignores the assigned value.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return "SystemSettings";
            }
            set
            {

            }
        }
        #endregion

        #region Serie Props
        /// <summary>
        /// The Check.Require condition needs a non-null series of type BasicInvoice that is not for
        /// training; the other setters apply the same rule with their own type.
        /// </summary>
        public Serie BasicInvoiceSerie
        {
            get { return basicInvoiceSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.BasicInvoice 
                    && !value.IsForTraining);
                basicInvoiceSerie = value;               
            }
        }

        public Serie StandardInvoiceSerie
        {
            get { return standardInvoiceSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.StandardInvoice
                    && !value.IsForTraining);
                standardInvoiceSerie = value;                
            }
        }

        public Serie DeliveryNoteSerie
        {
            get { return deliveryNoteSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.DeliveryNote
                    && !value.IsForTraining);
                deliveryNoteSerie = value;                
            }
        }

        public Serie SalesOrderSerie
        {
            get { return salesOrderSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.SalesOrder
                    && !value.IsForTraining);
                salesOrderSerie = value;                
            }
        }

        public Serie BasicRefundSerie
        {
            get { return basicRefundSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.BasicRefund
                    && !value.IsForTraining);
                basicRefundSerie = value;                
            }
        }

        public Serie StandardRefundSerie
        {
            get { return standardRefundSerie; }
            set
            {
                Check.Require(value != null
                    && value.DocumentType == DocumentType.StandardRefund
                    && !value.IsForTraining);
                standardRefundSerie = value;                
            }
        }

        /// <summary>
        /// The mirror of the books setter: it requires a BasicInvoice series with IsForTraining
        /// true, so a training series can never fill a books slot, and a books series can never
        /// fill a training one.
        /// </summary>
        public Serie TrainingBasicInvoiceSerie
        {
            get { return trainingBasicInvoiceSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.BasicInvoice
                    && value.IsForTraining);
                trainingBasicInvoiceSerie = value;                
            }
        }

        public Serie TrainingStandardInvoiceSerie
        {
            get { return trainingStandardInvoiceSerie; }
            set
            {
                Check.Require(value != null
                    && value.DocumentType == DocumentType.StandardInvoice
                    && value.IsForTraining);
                trainingStandardInvoiceSerie = value;                
            }
        }

        public Serie TrainingDeliveryNoteSerie
        {
            get { return trainingDeliveryNoteSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.DeliveryNote
                    && value.IsForTraining);
                trainingDeliveryNoteSerie = value;                
            }
        }

        public Serie TrainingSalesOrderSerie
        {
            get { return trainingSalesOrderSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.SalesOrder
                    && value.IsForTraining);
                trainingSalesOrderSerie = value;                
            }
        }

        public Serie TrainingBasicRefundSerie
        {
            get { return trainingBasicRefundSerie; }
            set
            {
                Check.Require(value != null
                    && value.DocumentType == DocumentType.BasicRefund
                    && value.IsForTraining);
                trainingBasicRefundSerie = value;                
            }
        }

        public Serie TrainingStandardRefundSerie
        {
            get { return trainingStandardRefundSerie; }
            set
            {
                Check.Require(value != null 
                    && value.DocumentType == DocumentType.StandardRefund
                    && value.IsForTraining);
                trainingStandardRefundSerie = value;                
            }
        }

        /// <summary>
        /// Reads both candidates, then picks one by the training flag. For example, isBasic false
        /// and isForTraining true returns TrainingStandardInvoiceSerie. The result is null if that
        /// slot was never set.
        /// </summary>
        public Serie GetInvoiceSerie(bool isBasic, bool isForTraining)
        {
            var booksInvoiceSerie = isBasic ? this.BasicInvoiceSerie : this.StandardInvoiceSerie;
            var trainingInvoiceSerie = isBasic ? this.TrainingBasicInvoiceSerie : this.TrainingStandardInvoiceSerie;

            return isForTraining ? trainingInvoiceSerie : booksInvoiceSerie;
        }

        /// <summary>
        /// Same selection as GetInvoiceSerie, but over the refund slots; the local names refer to
        /// invoices, yet they hold refund series.
        /// </summary>
        public Serie GetRefundSerie(bool isBasic, bool isForTraining)
        {
            var booksInvoiceSerie = isBasic ? this.BasicRefundSerie : this.StandardRefundSerie;
            var trainingInvoiceSerie = isBasic ? this.TrainingBasicRefundSerie : this.TrainingStandardRefundSerie;

            return isForTraining ? trainingInvoiceSerie : booksInvoiceSerie;
        }

        /// <summary>
        /// Chooses between the training and books delivery note slot; the result can be null if the
        /// slot was never assigned.
        /// </summary>
        public Serie GetDeliveryNoteSerie(bool isForTraining)
        {
            return isForTraining ? this.TrainingDeliveryNoteSerie : this.DeliveryNoteSerie;
        }

        public Serie GetSalesOrderSerie(bool isForTraining)
        {
            return isForTraining ? this.TrainingSalesOrderSerie : this.SalesOrderSerie;
        }
        #endregion

        /// <summary>
        /// Returns false while the key is absent from the map.
        /// </summary>
        public virtual bool IncludeProductSalesInSystemCloseOut
        {
            get { return Get("SystemCloseOut.IncludeProductSales", false); }
            set { Set("SystemCloseOut.IncludeProductSales", value); }
        }

        public virtual bool IncludeInvitationsByUserInSystemCloseOut
        {
            get { return Get("SystemCloseOut.IncludeInvitationsByUserInSystemCloseOut", false); }
            set { Set("SystemCloseOut.IncludeInvitationsByUserInSystemCloseOut", value); }
        }

        public virtual bool IncludeUserSalesInSystemCloseOut
        {
            get { return Get("SystemCloseOut.IncludeUserSales", false); }
            set { Set("SystemCloseOut.IncludeUserSales", value); }
        }

        public virtual bool IncludeFamilySalesInSystemCloseOut
        {
            get { return Get("SystemCloseOut.IncludeFamilySales", false); }
            set { Set("SystemCloseOut.IncludeFamilySales", value); }
        }

        public virtual bool WarnOnLowStock
        {
            get { return Get("SystemCloseOut.WarnOnLowStock", false); }
            set { Set("SystemCloseOut.WarnOnLowStock", value); }
        }

        /// <summary>
        /// This is the only flag shown that defaults to true. Its key also carries the
        /// SystemCloseOut prefix, and changing a key would make previously stored values
        /// unreachable through Get.
        /// </summary>
        public virtual bool CompactLinesOnSale
        {
            get { return Get("SystemCloseOut.CompactLinesOnSale", true); }
            set { Set("SystemCloseOut.CompactLinesOnSale", value); }
        }

        /// <summary>
        /// Exposes only the time of day; for example, a stored value of 1900-01-01 22:30 returns
        /// 22:30:00.
        /// </summary>
        public TimeSpan? AutoCloseTime
        {
            get
            {
                if (autoCloseTime.HasValue)
                {
                    return autoCloseTime.Value.TimeOfDay;
                }

                return null;
            }

            set
            {
                // Keeps hours and minutes only; a span of 1.02:30:45 gives Hours 2 and Minutes 30,
                // so it is stored as 02:30 and the days and seconds are dropped. A negative span
                // gives negative hours, which the DateTime constructor rejects with
                // ArgumentOutOfRangeException. Null clears the value.
                autoCloseTime = value.HasValue ? (DateTime?) new DateTime(1900, 1, 1, value.Value.Hours, value.Value.Minutes, 0) : null;
            }
        }

        #region Equality Methods
        /// <summary>
        /// The as cast turns any non-SystemSettings object into null, which the typed overload
        /// rejects.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as SystemSettings);
        }

        /// <summary>
        /// Equal when the other instance is non-null and has the same Id; since Id returns 1, any
        /// two instances match.
        /// </summary>
        public virtual bool Equals(SystemSettings systemSettings)
        {
            return systemSettings != null && Id == systemSettings.Id;
        }

        /// <summary>
        /// Hashes the string "SystemSettings/1", which stays consistent with Equals because every
        /// instance produces the same value.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("SystemSettings/{0}", Id).GetHashCode();
        }
        #endregion

        #region Private
        /// <summary>
        /// If the key is present, the stored string is converted with Convert.ChangeType; for
        /// example, "True" becomes true for a bool. A missing key returns the default. A string the
        /// target type cannot parse makes ChangeType throw instead of falling back to the default.
        /// </summary>
        private T Get<T>(string key, T @default)
        {
            string value;

            if (properties.TryGetValue(key, out value))
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }

            return @default;
        }

        /// <summary>
        /// Overwrites any existing entry. Convert.ToString(true) yields "True", which Get parses
        /// back into a bool.
        /// </summary>
        private void Set<T>(string key, T value)
        {
            properties[key] = Convert.ToString(value);
        }
        #endregion
    }
}
