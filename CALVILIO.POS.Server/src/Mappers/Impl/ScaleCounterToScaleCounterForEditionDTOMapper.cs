/*
 * Builds the editing DTO for a scale counter. Its own settings are copied. Its category, price
 * list, workplace, keys and sections go through the injected child mappers. Every category, price
 * list and workplace is loaded from the repositories and mapped, so the editor can offer them as
 * choices. Each call therefore reads all three repositories in full.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ScaleCounterToScaleCounterForEditionDTOMapper : IMapper<Domain.ScaleSystem.ScaleCounter, ScaleCounterForEditionDTO>
    {
        private readonly ICategoryRepository categoryRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly IMapper<Category, CategoryInListDTO> categoryMapper;
        private readonly IMapper<Domain.Restaurant.PriceList, PriceListInListDTO> priceListMapper;
        private readonly IMapper<Domain.ScaleSystem.ScaleKey, ScaleKeyDTO> keyMapper;
        private readonly IWorkplaceRepository workplaceRepository;
        /// <summary>
        /// One mapper instance serves both the counter's own workplace and the list of existing
        /// workplaces, so both appear in the same shape.
        /// </summary>
        private readonly IMapper<Domain.Restaurant.Workplace, WorkplaceInListDTO> mapper;
        private readonly IMapper<Domain.ScaleSystem.ScaleSection, ScaleSectionDTO> sectionMapper;
        /// <summary>
        /// All dependencies arrive through this constructor; none is checked for null here.
        /// </summary>
        public ScaleCounterToScaleCounterForEditionDTOMapper(
            ICategoryRepository categoryRepository,
            IPriceListRepository priceListRepository,
            IMapper<Category, CategoryInListDTO> categoryMapper,
            IMapper<Domain.Restaurant.PriceList, PriceListInListDTO> priceListMapper,
            IMapper<Domain.ScaleSystem.ScaleKey, ScaleKeyDTO> keyMapper,
            IWorkplaceRepository workplaceRepository,
            IMapper<Domain.Restaurant.Workplace, WorkplaceInListDTO> mapper,
            IMapper<Domain.ScaleSystem.ScaleSection, ScaleSectionDTO> sectionMapper)
        {
            this.categoryRepository = categoryRepository;
            this.keyMapper = keyMapper;
            this.workplaceRepository = workplaceRepository;
            this.mapper = mapper;
            this.sectionMapper = sectionMapper;
            this.priceListMapper = priceListMapper;
            this.categoryMapper = categoryMapper;
            this.priceListRepository = priceListRepository;
        }

        public ScaleCounterForEditionDTO Map(Domain.ScaleSystem.ScaleCounter source)
        {
            // Category, PriceList and Workplace are handed to their child mappers as they are, so
            // what an unset value produces depends on those mappers. KeyTables, KeyTableColumns
            // and KeyTableRows are copied as stored. Keys and Sections are mapped one by one and
            // keep their stored order.
            return new ScaleCounterForEditionDTO
            {
                Category = categoryMapper.Map(source.Category),
                CounterNumber = source.Number,
                ExistingCategories = categoryRepository.FindAll().Select(x => categoryMapper.Map(x)).ToArray(),
                ExistingPriceLists = priceListRepository.FindAll().Select(x => priceListMapper.Map(x)).ToArray(),
                Id = source.Id,
                Name = source.Name,
                PriceList = priceListMapper.Map(source.PriceList),
                ScaleCount = source.ScaleCount,
                KeyTables = source.KeyTables,
                KeyTableColumns = source.KeyTableColumns,
                KeyTableRows = source.KeyTableRows,
                Keys = source.Keys.Select(keyMapper.Map).ToArray(),
                Sections = source.Sections.Select(sectionMapper.Map).ToArray(),
                Workplace = mapper.Map(source.Workplace),
                ExistingWorkplaces = workplaceRepository.FindAll().Select(mapper.Map).ToArray()
            };
        }
    }
}
