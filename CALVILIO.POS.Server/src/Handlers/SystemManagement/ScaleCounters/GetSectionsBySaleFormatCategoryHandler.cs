/*
 * Lists the distinct product families, as sections, of the base sale formats that are saleable as
 * main within a category. The category id must be non-zero. Formats whose product has the null
 * family are skipped.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters;

public class GetSectionsBySaleFormatCategoryHandler : AutoCommitMessageHandler<GetSectionsBySaleFormatCategoryRequest>
{
	private readonly ISaleFormatRepository saleFormatRepository;
	private readonly ICategoryRepository repository;

	public GetSectionsBySaleFormatCategoryHandler(
		ICategoryRepository repository,
		ISaleFormatRepository saleFormatRepository)
	{
		this.repository = repository;
		this.saleFormatRepository = saleFormatRepository;
	}

	protected override AbstractMessage Process(GetSectionsBySaleFormatCategoryRequest request)
	{
		// Rejects a zero category id before any repository lookup is made.
		Check.Require(request.CategoryId != 0, "Se debe seleccionar una categoría para poder obtener las secciones");
		var category = repository.FindById(request.CategoryId);

		// Products whose family equals the Family.Null object are dropped. Distinct then removes
		// repeats when several formats share one family, using Family's equality.
		var families = this.saleFormatRepository
			.FindBaseFormatsSaleablesAsMainByCategory(category)
			.Where(f => Equals(f.Product.Family, Family.Null) == false)
			.Select(f => f.Product.Family)
			.Distinct();

		// The query stays lazy until ToArray runs here, so the repository call happens at this
		// point.
		var sections = families.Select(x => new FamilyForSectionDTO
		{
			Id = x.Id,
			Name = x.Name
		}).ToArray();

		return new GetSectionsBySaleFormatCategoryResponse
		{
			Sections = sections
		};
	}

}
