/*
 * Restricts categories and families to those that share a pos group with a given warehouse. The
 * warehouse is loaded by id, and then every repository entry is tested with
 * HasACommonPosGroupWith. The repository listing is fetched at call time, while the filtering runs
 * lazily when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class DataByWarehouseService : IDataByWarehouseService
    {
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IFamilyRepository familyRepository;

        public DataByWarehouseService(IWarehouseRepository warehouseRepository, ICategoryRepository categoryRepository, IFamilyRepository familyRepository)
        {
            this.warehouseRepository = warehouseRepository;
            this.categoryRepository = categoryRepository;
            this.familyRepository = familyRepository;
        }

        public IEnumerable<Category> GetCategoriesBy(int warehouseId)
        {
            var warehouse = warehouseRepository.FindById(warehouseId);
            return categoryRepository.FindAll().Where(x => x.HasACommonPosGroupWith(warehouse));
        }

        public IEnumerable<Family> GetFamiliesBy(int warehouseId)
        {
            var warehouse = warehouseRepository.FindById(warehouseId);
            return familyRepository.FindAll().Where(x => x.HasACommonPosGroupWith(warehouse));
        }
    }
}
