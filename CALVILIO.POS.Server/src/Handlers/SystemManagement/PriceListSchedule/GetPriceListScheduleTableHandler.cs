/*
 * Builds everything the price list schedule editor needs in one response. It returns all price
 * lists and sale centers as list DTOs, every value of the date-kind enum, and the stored schedule
 * rows. Those rows come from the scheduler DAO's Load and are copied field by field into edition
 * DTOs.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceListSchedule;

public class GetPriceListScheduleTableHandler : AutoCommitMessageHandler<GetPriceListScheduleTableRequest> {
	private readonly IPriceListRepository priceListRepository;
	private readonly ISaleCenterRepository saleCenterRepository;
	/// <summary>
	/// Source of the stored schedule table. Load is called once per request, in GetSchedules.
	/// </summary>
	private readonly IPriceListSchedulerDAO dao;
	private readonly IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper;
	private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;

	public GetPriceListScheduleTableHandler(IPriceListRepository priceListRepository,
		IPriceListSchedulerDAO dao,
		ISaleCenterRepository saleCenterRepository,
		IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper,
		IMapper<PriceList, PriceListInListDTO> priceListMapper) {
		this.priceListRepository = priceListRepository;
		this.priceListMapper = priceListMapper;
		this.saleCenterMapper = saleCenterMapper;
		this.saleCenterRepository = saleCenterRepository;
		this.dao = dao;
	}

	protected override AbstractMessage Process(GetPriceListScheduleTableRequest request) {
		// The option lists hold the full repository contents, not filtered per sale center. The
		// date kinds come from the enum by reflection, so any enum member added later appears
		// without changing this code.
		return new GetPriceListScheduleTableResponse {
			Schedule = new PriceListScheduleTableDTO {
				ExistingPriceLists = priceListRepository.FindAll()
					.Select(x => priceListMapper.Map(x))
					.ToArray(),
				ExistingSaleCenters = saleCenterRepository.FindAll()
					.Select(x => saleCenterMapper.Map(x))
					.ToArray(),
				ExistingDateKinds = typeof(PriceListScheduleDateKind).GetEnumValues().Cast<PriceListScheduleDateKind>().ToArray(),
				Schedules = GetSchedules()
			}
		};
	}

	/// <summary>
	/// Each row's price list and sale center are reduced by hand to Id and Name, not passed through
	/// the injected mappers, so these nested DTOs carry only those two fields. FromDate and ToDate
	/// are copied for every DateKind, so a SingleDay row still sends its ToDate.
	/// </summary>
	private PriceListScheduleForEditionDTO[] GetSchedules() {
		return dao.Load().Schedules.Select(x => new PriceListScheduleForEditionDTO {
			PriceList = new PriceListInListDTO {
				Id = x.PriceList.Id,
				Name = x.PriceList.Name
			},
			SaleCenter = new SaleCenterInListDTO {
				Id = x.SaleCenter.Id,
				Name = x.SaleCenter.Name
			},
			StartTime = x.StartTime,
			EndTime = x.EndTime,
			DateKind = x.DateKind,
			FromDate = x.FromDate,
			ToDate = x.ToDate,
			Monday = x.Monday,
			Tuesday = x.Tuesday,
			Wednesday = x.Wednesday,
			Thursday = x.Thursday,
			Friday = x.Friday,
			Saturday = x.Saturday,
			Sunday = x.Sunday
		}).ToArray();
	}
}
