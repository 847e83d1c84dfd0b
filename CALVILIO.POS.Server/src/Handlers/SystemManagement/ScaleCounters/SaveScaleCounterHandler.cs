/*
 * Saves a scale counter from an edition DTO and registers an audit event for it. GetScaleCounter
 * creates a new counter when the DTO id is 0, or loads the stored counter otherwise. It then
 * overwrites the counter's fields from the DTO, resolving each referenced id through its
 * repository. Process saves the resulting counter and then records the audit entry.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters;

public class SaveScaleCounterHandler : AutoCommitMessageHandler<SaveScaleCounterRequest>
{
	private readonly IScaleCounterRepository repository;
	private readonly IPriceListRepository priceListRepository;
	private readonly ICategoryRepository categoryRepsitory;
	private readonly IAuditEventDAO auditory;
	private readonly ISaleFormatRepository saleFormatRepository;
	private readonly IWorkplaceRepository workplaceRepository;
	private readonly IFamilyRepository familyRepository;

	public SaveScaleCounterHandler(IScaleCounterRepository repository,
		IAuditEventDAO auditory,
		IPriceListRepository priceListRepository,
		ICategoryRepository categoryRepsitory,
		ISaleFormatRepository saleFormatRepository,
		IWorkplaceRepository workplaceRepository,
		IFamilyRepository familyRepository
	)
	{
		this.repository = repository;
		this.saleFormatRepository = saleFormatRepository;
		this.workplaceRepository = workplaceRepository;
		this.familyRepository = familyRepository;
		this.categoryRepsitory = categoryRepsitory;
		this.priceListRepository = priceListRepository;
		this.auditory = auditory;
	}

	/// <summary>
	/// Maps the DTO onto a ScaleCounter entity. The counter is not saved here; Process does that.
	/// </summary>
	private ScaleCounter GetScaleCounter(ScaleCounterForEditionDTO dto)
	{
		var workplace = this.workplaceRepository.FindById(dto.Workplace.Id);
		// The workplace is only used by the constructor. An existing counter therefore keeps its
		// workplace even if the DTO names a different one.
		ScaleCounter scaleCounter = dto.Id == 0 ? new ScaleCounter(dto.Name, workplace) :
			 repository.FindById(dto.Id);
		// The constructor receives the untrimmed name. This line then replaces it with the trimmed
		// name for new counters too.
		scaleCounter.Name = dto.Name.Trim();
		scaleCounter.Number = dto.CounterNumber;
		scaleCounter.PriceList = priceListRepository.FindById(dto.PriceList.Id);
		scaleCounter.ScaleCount = dto.ScaleCount;
		scaleCounter.KeyTables = dto.KeyTables;
		scaleCounter.KeyTableRows = dto.KeyTableRows;
		scaleCounter.KeyTableColumns = dto.KeyTableColumns;
		// A key whose sale format id is not found is dropped rather than failing the save. For
		// example, five keys with one unknown format save four keys.
		scaleCounter.SetKeys(dto.Keys
			.Select(x =>
			{
				var saleFormat = this.saleFormatRepository.FindById(x.SaleFormat.Id);
				if (saleFormat == null)
				{
					return null;
				}
				return new ScaleKey(x.Table, x.Row, x.Column, saleFormat);
			})
			.Where(x => x != null)
			.ToArray());

		// Unlike keys, sections are not filtered for missing families. The sequence is handed to
		// SetSections without being materialized first.
		scaleCounter.SetSections(dto.Sections.Select(x => new ScaleSection(
			family: familyRepository.FindById(x.Family.Id),
			section: x.Section
		)));

		scaleCounter.Category = categoryRepsitory.FindById(dto.Category.Id);

		return scaleCounter;
	}

	protected override AbstractMessage Process(SaveScaleCounterRequest request)
	{
		var scaleCounter = GetScaleCounter(request.Data);
		// The counter is saved before the audit event is registered. If Save throws, no audit
		// event is recorded.
		repository.Save(scaleCounter);
		auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.ScaleCounter_Save, request)
			.Text(Res.Msg.MSG_PRICE_LIST_SAVED, Audit.String(scaleCounter))
			.Details(Audit.Details(scaleCounter)));
		return new SaveScaleCounterResponse();
	}
}
