/*
 * Models a product lot with dates, notes and a set of per-warehouse quantity movements. It also
 * provides a null-object lot whose setters and movement methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class Lot : IWithIdentity
    {
        /// <summary>
        /// Shared instance that stands in for "no lot" where null is not wanted.
        /// </summary>
        public static readonly Lot Null = new NullLot();


        /// <summary>
        /// Setters are ignored and getters return fixed empty values, so writes to Lot.Null leave
        /// it unchanged.
        /// </summary>
        private class NullLot : Lot
        {
            public override int Id { get { return 0; } protected internal set { } }
            public override string Number { get { return ""; } set { } }
            public override DateTime? PackingDate { get { return null; } set { } }
            public override DateTime? ExpirationDate { get { return null; } set { } }
            public override Product Product { get { return null; } set { } }
            public override string Notes { get { return ""; } set { } }
            public override IEnumerable<LotMovement> GetMovements() { return Enumerable.Empty<LotMovement>(); }
            public override void AddMovement(int warehouseId, MovementSource source, DateTime date, decimal quantityInSaleUnit) { }
            public override void AddMovement(LotMovement movement) { }
            public override void RemoveMovement(LotMovement movement) { }
        }

        /// <summary>
        /// A hash set, so adding the same instance twice stores it once. LotMovement does not
        /// override Equals here, so instances are compared by reference.
        /// </summary>
        internal readonly ISet<LotMovement> movements;
        DateTime? packingDate;
        DateTime? expirationDate;

        public Lot()
        {
            Id = 0;
            Number = "";
            PackingDate = ExpirationDate = null;
            Product = Product;
            movements = new HashSet<LotMovement>();
            IsAutomatic = false;
            CreationDate = null;
            Notes = string.Empty;
        }

        internal Lot(int id, Product product, string number) : this()
        {
            Id = id;
            Product = product;
            Number = number;
        }

        public static Lot CreateLot(int id, Product product, string number)
        {
            return new Lot(id, product, number);
        }

        /// <summary>
        /// Sets the expiration date directly on the field, which skips the property's truncation. A
        /// lot that expires keeps the current time of day, for example now plus 30 days.
        /// </summary>
        public static Lot CreateAutomaticLot(
          int id,
          Product product,
          string number,
          bool automaticLotNeverExpire) 
        {
            return new Lot(id, product, number)
            {
                IsAutomatic = true,
                CreationDate = SystemTime.Now(),
                expirationDate = automaticLotNeverExpire
              ? null
              : SystemTime.Now().AddDays(product.AutomaticLotExpirationInDays)
            };
        }

        public virtual int Id { get; protected internal set; }

        public virtual string Number { get; set; }

        public virtual bool IsAutomatic { get; private set; }

        public virtual DateTime? CreationDate { get; private set; }

        /// <summary>
        /// Keeps only the date part of any value that is assigned.
        /// </summary>
        public virtual DateTime? PackingDate { get { return packingDate; } set { packingDate = value; if (packingDate != null) { packingDate = packingDate.Value.Date; } } }
        
        public virtual DateTime? ExpirationDate { get { return expirationDate; } set { expirationDate = value; if (expirationDate != null) expirationDate = expirationDate.Value.Date; } }
        
        public virtual Product Product { get; set; }

        public virtual string Notes { get; set; }

        /// <summary>
        /// Returns a copy sorted by date, so callers can't change the internal set.
        /// </summary>
        public virtual IEnumerable<LotMovement> GetMovements() { return movements.OrderBy(x => x.Date).ToArray().AsEnumerable(); }

        public virtual void AddMovement(int warehouseId, MovementSource source, DateTime date, decimal quantityInSaleUnit) { AddMovement(new LotMovement(warehouseId, source, date, quantityInSaleUnit)); }

        public virtual void AddMovement(LotMovement movement) { movements.Add(movement); }

        public virtual void RemoveMovement(LotMovement movement) { movements.Remove(movement); }

        /// <summary>
        /// A lot with an id is equal to any lot with the same id. An unsaved lot is equal only to
        /// itself.
        /// </summary>
        public bool Equals(Lot other)
        {
            if (this.Id > 0) 
            { 
                return other.Id == this.Id; 
            }

            return ReferenceEquals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact Lot type, so a NullLot is equal only to itself through this
            // overload.
            if (obj.GetType() != typeof(Lot)) return false;
            return Equals((Lot)obj);
        }

        /// <summary>
        /// Every unsaved lot hashes to 0, which is consistent with Equals but puts them all in the
        /// same bucket.
        /// </summary>
        public override int GetHashCode() { return Id.GetHashCode(); }

        public override string ToString()
        {
            return string.Format("Lote/{0}: {1}", Id, Number);
        }
    }

    /// <summary>
    /// Records a signed quantity in sale units that a source moved into or out of one warehouse on
    /// a date.
    /// </summary>
    public class LotMovement : IWithIdentity
    {
        protected LotMovement() { }

        /// <summary>
        /// The id stays 0 until something assigns it.
        /// </summary>
        public LotMovement(int warehouseId, MovementSource source, DateTime date, decimal quantityInSaleUnit)
        {
            Id = 0;
            WarehouseId = warehouseId;
            Source = source;
            Date = date;
            QuantityInSaleUnit = quantityInSaleUnit;
        }

        public virtual int Id { get; protected set; }

        public virtual MovementSource Source { get; protected set; }

        public virtual DateTime Date { get; protected set; }

        public virtual decimal QuantityInSaleUnit { get; protected set; }

        public virtual int WarehouseId { get; protected set; }
    }
}
