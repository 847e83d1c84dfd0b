/*
 * Builds the editing form for a warehouse: its address, fiscal data, cost price policies and
 * notes. It adds lookup lists of POS groups, purchase document series, email accounts and
 * suppliers, read from their repositories on every call. Supplier notes, stored on the warehouse
 * per supplier id, are paired with the matching supplier record by GetSupplierNotes.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class WarehouseToWarehouseForEditionDTOMapper : IMapper<Warehouse, WarehouseForEditionDTO>
	{
		private readonly IMapper<Address, AddressDTO> mapper;
		private readonly IPosGroupRepository posGroupRepository;
		private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
		private readonly ISerieRepository serieRepository;
		private readonly IMapper<Serie, SerieInListDTO> serieMapper;
		private readonly IMapper<Domain.Mailing.EmailAccount, EmailAccountInListDTO> accountMapper;
		private readonly IEmailAccountRepository emailAccountRepository;
		private readonly ISupplierRepository supplierRepository;
		private readonly IMapper<Supplier, SupplierInListDTO> supplierMapper;
		public WarehouseToWarehouseForEditionDTOMapper(IMapper<Address, AddressDTO> mapper, IMapper<PosGroup, PosGroupInListDTO> posGroupMapper, IPosGroupRepository posGroupRepository, IMapper<Serie, SerieInListDTO> serieMapper, ISerieRepository serieRepository, IEmailAccountRepository emailAccountRepository, IMapper<Domain.Mailing.EmailAccount, EmailAccountInListDTO> accountMapper, ISupplierRepository supplierRepository, IMapper<Supplier, SupplierInListDTO> supplierMapper)
		{
			this.mapper = mapper;
			this.posGroupMapper = posGroupMapper;
			this.posGroupRepository = posGroupRepository;
			this.serieMapper = serieMapper;
			this.serieRepository = serieRepository;
			this.emailAccountRepository = emailAccountRepository;
			this.accountMapper = accountMapper;
			this.supplierRepository = supplierRepository;
			this.supplierMapper = supplierMapper;
		}

		public WarehouseForEditionDTO Map(Warehouse source)
		{
			// Fetched first because the flag below depends on how many groups exist.
			var existingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();
			// As for users, a single existing POS group makes the warehouse count as valid for all
			// groups, and the specific list is then sent empty.
			bool validForAllPosGroups = source.ValidForAllPosGroups || existingPosGroups.Length == 1;

			var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[0] : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();

			// Only series whose document type is a purchase type reach the form; the filtering
			// happens in the initializer below.
			var existingSeries = serieRepository.FindAll();
			var existingAccounts = emailAccountRepository.FindAll().Select(accountMapper.Map).ToArray();

			// The same supplier set feeds both the notes pairing and the list of existing
			// suppliers.
			var suppliers = supplierRepository.FindAll();

			// A missing purchase order, incoming delivery note or purchase invoice series becomes
			// an empty SerieInListDTO rather than null, so the form always receives an object for
			// each of them.
			return new WarehouseForEditionDTO
			{
				Name = source.Name,
				Id = source.Id,
				Address = mapper.Map(source.Address),
				ExistingPosGroups = existingPosGroups,
				ValidForAllPosGroups = validForAllPosGroups,
				ValidPosGroups = validPosGroups,
				Cif = source.FiscalInfo.Cif,
				FiscalName = source.FiscalInfo.FiscalName,
				UseFiscalInfoInDocuments = source.FiscalInfo.UseInDocuments,
				PurchaseOrderSerie = source.PurchaseOrderSerie != null ? serieMapper.Map(source.PurchaseOrderSerie) : new SerieInListDTO(),
				IncomingDeliveryNoteSerie = source.IncomingDeliveryNoteSerie != null ? serieMapper.Map(source.IncomingDeliveryNoteSerie) : new SerieInListDTO(),
				PurchaseInvoiceSerie = source.PurchaseInvoiceSerie != null ? serieMapper.Map(source.PurchaseInvoiceSerie) : new SerieInListDTO(),
				ExistingSeries = existingSeries.Where(x => x.DocumentType.IsPurchase()).Select(serieMapper.Map).ToArray(),
				PurchaseCostPricePolicy = source.PurchaseCostPricePolicy,
				TransferCostPricePolicy = source.TransferCostPricePolicy,
				ExistingEmailAccounts = existingAccounts,
				EmailAccount = accountMapper.Map(source.EmailAccount),
				ProductionCostPricePolicy = source.ProductionCostPricePolicy,
				RestockSupplierSearchMode = source.RestockSupplierSearchMode,
				Notes = source.Notes,
				SupplierNotes = GetSupplierNotes(source, suppliers.ToArray()),
				ExistingSuppliers = suppliers.Select(supplierMapper.Map).ToArray()
			};
		}

		/// <summary>
		/// Builds one entry per supplier id in the warehouse's SupplierNotes, in the dictionary's
		/// key order, with the note text stored under that id.
		/// </summary>
		private WarehouseForEditionDTO.SupplierNotesDTO[] GetSupplierNotes(Warehouse source, Supplier[] allSuppliers)
		{
			return source.SupplierNotes.Keys.Select(k =>
			{
				// An id with no matching supplier leaves s null, and that null is passed to the
				// supplier mapper as it is.
				var s = allSuppliers.FirstOrDefault(x => x.Id == k);

				return new WarehouseForEditionDTO.SupplierNotesDTO
				{
					Supplier = supplierMapper.Map(s),
					Note = source.SupplierNotes[k]
				};
			}).ToArray();
		}
	}
}
