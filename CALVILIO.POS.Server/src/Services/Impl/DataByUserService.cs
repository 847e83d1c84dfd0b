/*
 * Answers, for a user id, which records that user may work with, judged by shared pos groups. Most
 * methods load the user and then filter the whole repository listing through
 * HasACommonPosGroupWith, so each call reads every entry of that repository. Pos groups and
 * workplaces work differently. A user not valid for all pos groups gets only their own groups or
 * those groups' workplaces, and any other user gets the full list. GetEmailAccounts builds on the
 * warehouse and workplace queries.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class DataByUserService : IDataByUserService
    {
        private readonly IUserRepository userRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ISupplierRepository supplierRepository;
        private readonly IFamilyRepository familyRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly INamedDiscountRepository discountRepository;
        private readonly IPriceListRepository priceListRepository;

        public DataByUserService(IUserRepository userRepository,
            IWarehouseRepository warehouseRepository,
            ISupplierRepository supplierRepository,
            IFamilyRepository familyRepository,
            ICategoryRepository categoryRepository,
            ISaleCenterRepository saleCenterRepository, 
            IPosGroupRepository posGroupRepository, 
            IWorkplaceRepository workplaceRepository, 
            INamedDiscountRepository discountRepository, 
            IPriceListRepository priceListRepository)
        {
            this.userRepository = userRepository;
            this.warehouseRepository = warehouseRepository;
            this.supplierRepository = supplierRepository;
            this.familyRepository = familyRepository;
            this.categoryRepository = categoryRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.posGroupRepository = posGroupRepository;
            this.workplaceRepository = workplaceRepository;
            this.discountRepository = discountRepository;
            this.priceListRepository = priceListRepository;
        }

        /// <summary>
        /// FindAll is called at once, but the Where filter is deferred and runs each time the
        /// caller enumerates the result.
        /// </summary>
        public IEnumerable<User> GetUsers(int userId)
        {
            var user = userRepository.FindById(userId);
            return userRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<Warehouse> GetWarehousesBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return warehouseRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<Supplier> GetSuppliersBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return supplierRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<Family> GetFamiliesByUser(int userId)
        {
            var user = userRepository.FindById(userId);
            return familyRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<Category> GetCategoriesBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return categoryRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<SaleCenter> GetSaleCentersBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return saleCenterRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<PosGroup> GetPosGroupsBy(int userId)
        {
            var user = userRepository.FindById(userId);
            // ValidForAllPosGroups skips any filtering. Otherwise the user's own ValidPosGroups
            // are returned as they are.
            if (!user.ValidForAllPosGroups)
            {
                return user.ValidPosGroups;
            }
            return posGroupRepository.FindAll();
        }

        public IEnumerable<PriceList> GetPriceListBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return priceListRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        public IEnumerable<Workplace> GetWorkplacesBy(int userId)
        {
            var user = userRepository.FindById(userId);
            if (!user.ValidForAllPosGroups)
            {
                // Distinct drops a workplace that is reached through more than one of the user's
                // pos groups. Unlike the filtered methods, both branches build an array, so the
                // result is fixed at call time.
                return user.ValidPosGroups.Select(x => x.Workplace).Distinct().ToArray();
            }
            return workplaceRepository.FindAll().ToArray();
        }

        public IEnumerable<NamedDiscount> GetNamedDiscountsBy(int userId)
        {
            var user = userRepository.FindById(userId);
            return discountRepository.FindAll().Where(x => x.HasACommonPosGroupWith(user));
        }

        /// <summary>
        /// Combines the email accounts of the user's warehouses and workplaces, drops
        /// EmailAccount.Null entries and collapses duplicates by EmailAccount equality. For
        /// example, a warehouse and a workplace sharing one account, plus a workplace with
        /// EmailAccount.Null, yield a single account.
        /// </summary>
        public IEnumerable<EmailAccount> GetEmailAccounts(int userId)
        {
            return GetWarehousesBy(userId).Select(x => x.EmailAccount)
                .Concat(GetWorkplacesBy(userId).Select(x => x.EmailAccount))
                .Where(x => !Equals(x, EmailAccount.Null))
                .Distinct();
        }
    }
}
