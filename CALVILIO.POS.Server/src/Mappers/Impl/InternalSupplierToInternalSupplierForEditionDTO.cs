/*
 * Builds the edit view of an internal supplier. For each related item (POS, user, supplier, price
 * list, default location, workplace), it puts the currently selected value next to the full list
 * of choices. Most lists come from a repository's FindAll passed through the matching list mapper.
 * Locations differ: they are gathered by walking every sale center and its locations. All
 * repositories are read on each Map call.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Extensions;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InternalSupplierToInternalSupplierForEditionDTO : IMapper<InternalSupplier, InternalSupplierForEditionDTO>
    {
        private readonly IMapper<PosBase, PosInListDTO> posMapper;
        private readonly IPosRepository posRepository;

        private readonly IMapper<User, UserInListDTO> userMapper;
        private readonly IUserRepository userRepository;

        private readonly IMapper<Supplier, SupplierInListDTO> supplierMapper;
        private readonly ISupplierRepository supplierRepository;

        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly IPriceListRepository priceListRepository;

        /// <summary>
        /// Has no matching mapper, because GetExistingLocations builds the location DTOs by hand
        /// from each sale center.
        /// </summary>
        private readonly ISaleCenterRepository saleCenterRepository;

        private readonly IMapper<Workplace, WorkplaceInListDTO> workplaceMapper;
        private readonly IWorkplaceRepository workplaceRepository;

        /// <summary>
        /// Maps only the supplier's own selected location. The list of choices is built separately
        /// in GetExistingLocations.
        /// </summary>
        private readonly IMapper<DefaultLocation, DefaultLocationDTO> locationMapper;

        public InternalSupplierToInternalSupplierForEditionDTO(IPosRepository posRepository, IMapper<PosBase,
            PosInListDTO> posMapper, IMapper<User, UserInListDTO> userMapper, IUserRepository userRepository,
            IMapper<Supplier, SupplierInListDTO> supplierMapper, ISupplierRepository supplierRepository,
            IMapper<PriceList, PriceListInListDTO> priceListMapper, IPriceListRepository priceListRepository,
            ISaleCenterRepository saleCenterRepository, IMapper<Workplace, WorkplaceInListDTO> workplaceMapper,
            IWorkplaceRepository workplaceRepository, IMapper<DefaultLocation, DefaultLocationDTO> locationMapper)
        {
            this.posRepository = posRepository;
            this.posMapper = posMapper;
            this.userMapper = userMapper;
            this.userRepository = userRepository;
            this.supplierMapper = supplierMapper;
            this.supplierRepository = supplierRepository;
            this.priceListMapper = priceListMapper;
            this.priceListRepository = priceListRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.workplaceMapper = workplaceMapper;
            this.workplaceRepository = workplaceRepository;
            this.locationMapper = locationMapper;
        }

        /// <summary>
        /// Unlike the other related items, the POS is compared against PosBase.Null. When no POS is
        /// set, an empty PosInListDTO is returned in its place instead of mapping the null object.
        /// The user, supplier, price list, location and workplace go to their mappers as they are.
        /// </summary>
        public InternalSupplierForEditionDTO Map(InternalSupplier source)
        {
            // Each Existing* array is filled right away by ToArray, so the DTO holds fixed
            // snapshots taken at mapping time.
            return new InternalSupplierForEditionDTO
            {
                Id = source.Id,
                Pos = !source.Pos.Equals(PosBase.Null) ? posMapper.Map(source.Pos) : new PosInListDTO(),
                ExistingPos = posRepository.FindAll()
                    .Select(posMapper.Map)
                    .ToArray(),

                User = userMapper.Map(source.User),
                ExistingUsers = userRepository.FindAll()
                    .Select(userMapper.Map)
                    .ToArray(),

                Supplier = supplierMapper.Map(source.Supplier),
                ExistingSuppliers = supplierRepository.FindAll()
                    .Select(supplierMapper.Map)
                    .ToArray(),

                PriceList = priceListMapper.Map(source.PriceList),
                ExistingPriceLists = priceListRepository.FindAll()
                    .Select(priceListMapper.Map)
                    .ToArray(),

                Location = locationMapper.Map(source.Location),
                ExistingLocations = GetExistingLocations(),

                Workplace = workplaceMapper.Map(source.Workplace),
                ExistingWorkplaces = workplaceRepository.FindAll()
                    .Select(workplaceMapper.Map)
                    .ToArray()
            };
        }

        /// <summary>
        /// Flattens sale centers into one entry per location, with the sale center's Id, name and
        /// full name repeated on each entry. For example, two centers with three and two locations
        /// give five entries. A center with no locations adds nothing.
        /// </summary>
        private DefaultLocationDTO[] GetExistingLocations()
        {
            return saleCenterRepository.FindAll()
                .SelectMany(sc => sc.Locations.Select(l => new DefaultLocationDTO
                {
                    SaleCenterId = sc.Id,
                    SaleCenterFullName = sc.GetFullName(),
                    SaleCenterName = sc.Name,
                    SaleLocationName = l.Name
                }))
                .ToArray();
        }
    }
}
