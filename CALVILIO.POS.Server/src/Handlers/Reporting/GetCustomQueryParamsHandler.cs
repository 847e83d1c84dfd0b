/*
 * Answers a request for one custom query's parameters. It finds the query by its Guid and builds
 * one control per declared parameter, holding the values a client may pick from. It also returns
 * the query's name, description and PDF orientation, and whether the sender may run it.
 * GetExistingValues switches on the parameter type and reads either user-scoped lists from
 * dataByUserService or whole tables from repositories, turning each entity into a list DTO through
 * its mapper. Authorization compares the custom permissions of the sender's profile with the
 * permission name the query provider gives for the query name.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    public class GetCustomQueryParamsHandler : AutoCommitMessageHandler<GetCustomQueryParamsRequest>
    {
        /// <summary>
        /// Placeholder put first in the family choice list so a parameter can stay at "not set",
        /// marked by Id 0. Its Name is localized once, when the type is initialized, so it keeps
        /// the language in effect at that moment.
        /// </summary>
        private static readonly FamilyInListDTO NO_FAMILY = new FamilyInListDTO
        {
            Id = 0,
            MajorGroupId = 0,
            MajorGroup = "",
            Name = Localize.Text(Res.Msg.MSG_FAMILY_NOT_SET),
            InvoicePrintOrder = 0,
            ParentFamily = "",
            ParentFamilyId = 0,
            ShowInMenuConfiguration = false,
            ShowInPos = false,
            GroupsSummary = "", 
            WorkplacesSummary = ""
        };
        
        /// <summary>
        /// Category counterpart of NO_FAMILY, also with Id 0 and a Name localized once at type
        /// initialization.
        /// </summary>
        private static readonly CategoryInListDTO NO_CATEGORY = new CategoryInListDTO
        {
            Id = 0,
            Name = Localize.Text(Res.Msg.MSG_CATEGORY_NOT_SET),
            ShowInMenuConfiguration = false,
            ShowInPos = false,
            GroupsSummary = "", 
            WorkplacesSummary = "",
            TagsSummary = "",
            ParentCategoryId = 0,
            ParentCategory = "",
            Tags = Array.Empty<string>()
        };

        /// <summary>
        /// Source of lists filtered by user id, used for families, categories, pos groups,
        /// suppliers, warehouses, sale centers, named discounts, users, price lists and workplaces.
        /// </summary>
        private readonly IDataByUserService dataByUserService;
        private readonly IUserRepository userRepository;
        private readonly IMapper<Category, CategoryInListDTO> categoryMapper;
        private readonly IMapper<Family, FamilyInListDTO> familyMapper;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly IMapper<Supplier, SupplierInListDTO> supplierMapper;
        private readonly IMapper<Warehouse, WarehouseInListDTO> warehouseMapper;
        /// <summary>
        /// Supplies the defined custom queries, and maps a query name to the permission name that
        /// UserIsAuthorizedToRun looks for.
        /// </summary>
        private readonly ICustomQueryProvider queryProvider;
        /// <summary>
        /// Preparation types, preparation orders, payment methods, offers and time frame groups are
        /// read with FindAll and are not filtered by user.
        /// </summary>
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly IMapper<PreparationType, PreparationTypeInListDTO> preparationTypeMapper;
        private readonly IPreparationOrderRepository preparationOrderRepository;
        private readonly IMapper<PreparationOrder, PreparationOrderInListDTO> preparationOrderMapper;
        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> paymentMethodMapper;
        private readonly IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper;
        private readonly IOfferRepository offerRepository;
        private readonly IMapper<Offer, OfferInListDTO> offerMapper;
        private readonly IMapper<NamedDiscount, NamedDiscountInListDTO> discountMapper;
        private readonly IMapper<User, UserInListDTO> userMapper;
        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly ITimeFrameGroupRepository timeFrameGroupRepository;
        private readonly IMapper<TimeFrameGroup, TimeFrameGroupInListDTO> timeFrameGroupMapper;
        private readonly IMapper<Workplace, WorkplaceInListDTO> workplaceMapper;

        public GetCustomQueryParamsHandler(IDataByUserService dataByUserService,
            IUserRepository userRepository, 
            IMapper<Category,CategoryInListDTO> categoryMapper, 
            IMapper<Family,FamilyInListDTO> familyMapper, 
            IMapper<PosGroup,PosGroupInListDTO> posGroupMapper, 
            IMapper<Supplier,SupplierInListDTO> supplierMapper,
            IMapper<Warehouse,WarehouseInListDTO> warehouseMapper,
            ICustomQueryProvider queryProvider,
            IPreparationTypeRepository preparationTypeRepository,
            IMapper<PreparationType,PreparationTypeInListDTO> preparationTypeMapper, 
            IPreparationOrderRepository preparationOrderRepository,
            IMapper<PreparationOrder,PreparationOrderInListDTO> preparationOrderMapper,
            IPaymentMethodRepository paymentMethodRepository,
            IMapper<PaymentMethod,PaymentMethodInListDTO> paymentMethodMapper, 
            IMapper<SaleCenter,SaleCenterInListDTO> saleCenterMapper,
            IOfferRepository offerRepository,
            IMapper<Offer,OfferInListDTO> offerMapper,
            IMapper<NamedDiscount,NamedDiscountInListDTO> discountMapper,
            IMapper<User,UserInListDTO> userMapper,
            IMapper<PriceList,PriceListInListDTO> priceListMapper,
            IMapper<TimeFrameGroup,TimeFrameGroupInListDTO> timeFrameGroupMapper,
            ITimeFrameGroupRepository timeFrameGroupRepository,
            IMapper<Workplace,WorkplaceInListDTO> workplaceMapper)
        {
            this.dataByUserService = dataByUserService;
            this.userRepository = userRepository;
            this.categoryMapper = categoryMapper;
            this.familyMapper = familyMapper;
            this.posGroupMapper = posGroupMapper;
            this.supplierMapper = supplierMapper;
            this.warehouseMapper = warehouseMapper;
            this.queryProvider = queryProvider;
            this.preparationTypeRepository = preparationTypeRepository;
            this.preparationTypeMapper = preparationTypeMapper;
            this.preparationOrderRepository = preparationOrderRepository;
            this.preparationOrderMapper = preparationOrderMapper;
            this.paymentMethodRepository = paymentMethodRepository;
            this.paymentMethodMapper = paymentMethodMapper;
            this.saleCenterMapper = saleCenterMapper;
            this.offerRepository = offerRepository;
            this.offerMapper = offerMapper;
            this.discountMapper = discountMapper;
            this.userMapper = userMapper;
            this.priceListMapper = priceListMapper;
            this.timeFrameGroupMapper = timeFrameGroupMapper;
            this.timeFrameGroupRepository = timeFrameGroupRepository;
            this.workplaceMapper = workplaceMapper;
        }

        /// <summary>
        /// Single throws when no query, or more than one, has the requested Guid, so the Guid must
        /// match exactly one query. The sender must carry a user id, since UserId!.Value throws
        /// when it is null.
        /// </summary>
        protected override Bus.Common.Messages.AbstractMessage Process(GetCustomQueryParamsRequest request)
        {
            var query = queryProvider.GetAll().Single(x => x.Guid == request.QueryGuid);

            // Choice lists are loaded for every parameter before authorization is checked, so they
            // are built whether or not IsAuthorized ends up true. A query with no params gives an
            // empty Params array.
            var controls = query.Params.Select(x => new CustomQueryParamControlDTO
            {
                Param = x,
                ExistingValues = GetExistingValues(request.Sender.UserId!.Value, x.Type, x.CustomValue)
            }).ToArray();

            return new GetCustomQueryParamsResponse
            {
                QueryName = query.Name,
                QueryDescription = query.Description,
                QueryPDFOrientation = query.PDFOrientation,
                Params = controls,
                IsAuthorized = UserIsAuthorizedToRun(request.Sender.UserId!.Value, query.Name)
            };
        }

        /// <summary>
        /// Loads the user, takes the custom permissions of the user's profile and returns true when
        /// any of them has exactly the name GetPermissionName returns for this query. That name is
        /// requested again for each permission the lambda checks, and a profile with no custom
        /// permissions gives false.
        /// </summary>
        private bool UserIsAuthorizedToRun(int userId, string queryName)
        {
            var user = userRepository.FindById(userId);
            var permissions = user.Profile.GetCustomPermissions();

            return permissions.Any(x => x.Name == queryProvider.GetPermissionName(queryName));
        }

        /// <summary>
        /// Returns the values a client can offer for one parameter type, as object[] through array
        /// covariance of the mapped DTO arrays. customValueContent is read only in the Custom case.
        /// </summary>
        private object[] GetExistingValues(int userId, CustomQueryParamType type, string customValueContent)
        {
            switch (type)
            {
                case CustomQueryParamType.Family:
                {
                    // Prepending the placeholder means the list is never empty, even for a user
                    // with no families. With 3 families the result has 4 items, with Id 0 first.
                    var no_family = NO_FAMILY.AsArray();
                    var families = dataByUserService
                        .GetFamiliesByUser(userId)
                        .Select(familyMapper.Map);

                    return no_family.Concat(families).ToArray();
                }
                
                case CustomQueryParamType.Category:
                {
                    // Same layout as families: NO_CATEGORY first, then the categories the service
                    // returns for this user.
                    var no_category = NO_CATEGORY.AsArray();
                    var families = dataByUserService
                        .GetCategoriesBy(userId)
                        .Select(categoryMapper.Map);

                    return no_category.Concat(families).ToArray();
                }

                case CustomQueryParamType.PosGroup:
                    return dataByUserService
                        .GetPosGroupsBy(userId)
                        .Select(posGroupMapper.Map)
                        .ToArray();

                case CustomQueryParamType.Supplier:
                    return dataByUserService
                        .GetSuppliersBy(userId)
                        .Select(supplierMapper.Map)
                        .ToArray();

                case CustomQueryParamType.Warehouse:
                    return dataByUserService
                        .GetWarehousesBy(userId)
                        .Select(warehouseMapper.Map)
                        .ToArray();

                // Dates have no predefined choices, so an empty array is sent.
                case CustomQueryParamType.Date:
                    return Array.Empty<object>();

                // Unlike the user-scoped cases above, these lists come straight from the
                // repository with no user filter.
                case CustomQueryParamType.PreparationType:
                    return preparationTypeRepository.FindAll()
                        .Select(preparationTypeMapper.Map)
                        .ToArray();

                case CustomQueryParamType.PreparationOrder:
                    return preparationOrderRepository.FindAll()
                        .Select(preparationOrderMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.PaymentMethod:
                    return paymentMethodRepository.FindAll()
                        .Select(paymentMethodMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.SaleCenter:
                    return dataByUserService
                        .GetSaleCentersBy(userId)
                        .Select(saleCenterMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.Offer:
                    return offerRepository.FindAll()
                        .Select(offerMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.NamedDiscount:
                    return dataByUserService
                        .GetNamedDiscountsBy(userId)
                        .Select(discountMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.User:
                    return dataByUserService
                        .GetUsers(userId)
                        .Select(userMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.PriceList:
                    return dataByUserService
                        .GetPriceListBy(userId)
                        .Select(priceListMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.TimeFrameGroup:
                    return timeFrameGroupRepository.FindAll()
                        .Select(timeFrameGroupMapper.Map)
                        .ToArray();
                
                case CustomQueryParamType.Workplace:
                    return dataByUserService
                        .GetWorkplacesBy(userId)
                        .Select(workplaceMapper.Map)
                        .ToArray();

                // The text between the first ':' and any next ':' is split on '|' into options, so
                // "Size:S|M|L" gives ["S","M","L"]. Content without a ':' makes the [1] index
                // throw.
                case CustomQueryParamType.Custom:
                    var options = customValueContent.Split(':')[1].Split('|');
                    return options.ToArray();

                // Types without a case get an empty list, the same as Date.
                default:
                    return Array.Empty<object>();
            }
        }
    }
}
