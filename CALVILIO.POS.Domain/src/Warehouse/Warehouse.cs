/*
 * Models a warehouse entity that can be logically deleted and restricted to POS groups. It holds
 * the name, address, fiscal data, purchasing document series, cost price policies, supplier search
 * mode, email account and notes. Setters guard their rules: the name must be non-empty, the
 * address and fiscal info non-null, and each series non-null and of its matching document type.
 * Warehouse.Null is a shared null object whose name is always empty and whose name, address and
 * deletion date setters ignore writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class Warehouse : LogicalDeletionEntity<Warehouse>, IAssignableToPosGroups
	{
		/// <summary>
		/// Shared by every holder. Only the name, address and deletion date setters are
		/// neutralized, so other setters still change this single instance.
		/// </summary>
		public static readonly Warehouse Null = new NullWarehouse();
		private readonly ISet<PosGroup> validPosGroups;
		private string name;
		private Address address;
		private WarehouseFiscalInfo fiscalInfo;

		private Serie purchaseOrderSerie;
		private Serie incomingDeliveryNoteSerie;
		private Serie purchaseInvoiceSerie;
		private PurchaseCostPricePolicy purchaseCostPricePolicy;
		private TransferCostPricePolicy transferCostPricePolicy;
		private ProductionCostPricePolicy productionCostPricePolicy;
		private SupplierSearchMode restockSupplierSearchMode;
		private EmailAccount emailAccount;
		private string notes;
		private IDictionary<int, string> supplierNotes;

		/// <summary>
		/// Defaults are an empty name and empty notes, and no POS group restriction
		/// (ValidForAllPosGroups true with an empty set). The policies start as purchase price for
		/// purchases, weighted average cost for transfers and production cost for production, with
		/// no email account. The three series stay null until assigned.
		/// </summary>
		public Warehouse()
		{
			name = "";
			address = new Address();
			validPosGroups = new HashSet<PosGroup>();
			ValidForAllPosGroups = true;
			fiscalInfo = new WarehouseFiscalInfo();

			purchaseCostPricePolicy = PurchaseCostPricePolicy.PurchasePrice;
			transferCostPricePolicy = TransferCostPricePolicy.WeightedAvgCostPrice;
			productionCostPricePolicy = ProductionCostPricePolicy.ProductionCost;

			emailAccount = null;

			restockSupplierSearchMode = SupplierSearchMode.Default;
			notes = string.Empty;
			supplierNotes = new Dictionary<int, string>();
		}

		/// <summary>
		/// Checks both arguments up front, then assigns through the properties, which repeat their
		/// own checks.
		/// </summary>
		public Warehouse(string name, Address address) : this()
		{
			Check.Require(!name.IsNullOrEmpty(), "El nombre no puede ser nulo o vacío.");
			Check.Require(address != null, "La dirección no puede ser nula.");

			Name = name;
			Address = address;
		}

		public virtual string Name
		{
			get { return name; }
			set
			{
				Check.Require(!string.IsNullOrEmpty(value), "El valor no puede ser nulo o vacío");
				name = value;
			}
		}

		public virtual WarehouseFiscalInfo FiscalInfo
		{
			get { return fiscalInfo; }
			set
			{
				Check.Require(value != null, "La información fiscal no puede ser nula");
				fiscalInfo = value;
			}
		}

		public virtual Address Address
		{
			get { return address; }
			set
			{
				Check.Require(value != null, "La dirección no puede ser nula");
				address = value;
			}
		}

		public virtual EmailAccount EmailAccount
		{
			get { return emailAccount ?? EmailAccount.Null; }
			// EmailAccount.Null is stored as null and null is read back as EmailAccount.Null, so
			// callers never receive a null account.
			set { emailAccount = Equals(value, EmailAccount.Null) ? null : value; }
		}

		public Serie PurchaseOrderSerie
		{
			get { return purchaseOrderSerie; }
			set
			{
				// Only a purchase order series is accepted; a null value fails the check before
				// DocumentType is read.
				Check.Require(value != null && value.DocumentType == DocumentType.PurchaseOrder, "PurchaseOrderSerie inválida '{0}'".F(value));
				purchaseOrderSerie = value;
			}
		}

		public Serie IncomingDeliveryNoteSerie
		{
			get { return incomingDeliveryNoteSerie; }
			set
			{
				Check.Require(
					value != null && value.DocumentType == DocumentType.IncomingDeliveryNote,
					"IncomingDeliveryNoteSerie inválida '{0}'".F(value));
				incomingDeliveryNoteSerie = value;
			}
		}

		public Serie PurchaseInvoiceSerie
		{
			get { return purchaseInvoiceSerie; }
			set
			{
				Check.Require(value != null && value.DocumentType == DocumentType.PurchaseInvoice, "PurchaseInvoiceSerie inválida '{0}'".F(value));
				purchaseInvoiceSerie = value;
			}
		}

		public PurchaseCostPricePolicy PurchaseCostPricePolicy
		{
			get { return purchaseCostPricePolicy; }
			set { purchaseCostPricePolicy = value; }
		}

		public TransferCostPricePolicy TransferCostPricePolicy
		{
			get { return transferCostPricePolicy; }
			set { transferCostPricePolicy = value; }
		}

		/// <summary>
		/// True when the given series is one of the three purchase series held here; any series not
		/// yet set is null.
		/// </summary>
		public bool UsesSerie(Serie serie)
		{
			return serie.IsIn(PurchaseOrderSerie, IncomingDeliveryNoteSerie, PurchaseInvoiceSerie);
		}

		public virtual IEnumerable<PosGroup> ValidPosGroups { get { return validPosGroups.AsEnumerable(); } }

		public virtual void ClearPosGroups()
		{
			validPosGroups.Clear();
		}

		public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
		{
			// The groups are listed before adding, and the set keeps one copy of any group added
			// twice.
			validPosGroups.AddAll(groups.ToList());
		}

		/// <summary>
		/// Kept apart from the group set; nothing here clears or fills the set when this flag
		/// changes.
		/// </summary>
		public virtual bool ValidForAllPosGroups { get; set; }

		public ProductionCostPricePolicy ProductionCostPricePolicy
		{
			get { return productionCostPricePolicy; }
			set { productionCostPricePolicy = value; }
		}

		public SupplierSearchMode RestockSupplierSearchMode
		{
			get { return restockSupplierSearchMode; }
			set { restockSupplierSearchMode = value; }
		}

		public string Notes
		{
			get { return notes; }
			set { notes = value; }
		}

		/// <summary>
		/// Exposes the live dictionary, so edits by callers change this warehouse's notes per
		/// supplier id.
		/// </summary>
		public IDictionary<int, string> SupplierNotes { get { return supplierNotes; } }

		/// <summary>
		/// Looks up by supplier id and falls back to the general notes when that supplier has no
		/// entry.
		/// </summary>
		public string GetNotes(SupplierDetails supplier)
		{
			if(!supplierNotes.ContainsKey(supplier.Id))
				return notes;
			return supplierNotes[supplier.Id];
		}

		public void SetSupplierNotes(IDictionary<int, string> supplierDiciotnaryNotes)
		{
			// A null argument becomes an empty dictionary so GetNotes can always look up; the
			// given dictionary is stored, not copied.
			this.supplierNotes = supplierDiciotnaryNotes ?? new Dictionary<int, string>();
		}

		public override string ToString()
		{
			return $"Almacén/{Id}: {Name}";
		}

		private class NullWarehouse : Warehouse
		{
			public override DateTime? DeletionDate { get { return base.DeletionDate; } set { } }

			public override Address Address
			{
				get { return base.Address; }
				set { }
			}

			/// <summary>
			/// Always empty, whatever the base field holds.
			/// </summary>
			public override string Name
			{
				get { return string.Empty; }
				set { }
			}
		}
	}
}
