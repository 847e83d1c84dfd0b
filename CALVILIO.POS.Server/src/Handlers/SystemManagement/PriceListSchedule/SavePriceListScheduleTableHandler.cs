/*
 * Replaces the whole stored price list schedule table with the rows sent in the request. Process
 * loads the scheduler, clears it, and rebuilds each row from its DTO through GetSchedule and
 * SetDates. It then saves the scheduler and audits the new table. Price lists and sale centers are
 * reloaded by Id, so rows refer to stored entities rather than to the DTOs' names.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceListSchedule;

public class SavePriceListScheduleTableHandler : AutoCommitMessageHandler<SavePriceListScheduleTableRequest> {
	private readonly IPriceListRepository priceListRepository;
	private readonly ISaleCenterRepository saleCenterRepository;
	private readonly IAuditEventDAO auditory;
	private readonly IPriceListSchedulerDAO dao;

	public SavePriceListScheduleTableHandler(IPriceListRepository priceListRepository,
		ISaleCenterRepository saleCenterRepository,
		IAuditEventDAO auditory,
		IPriceListSchedulerDAO dao) {
		this.priceListRepository = priceListRepository;
		this.saleCenterRepository = saleCenterRepository;
		this.auditory = auditory;
		this.dao = dao;
	}

	protected override AbstractMessage Process(SavePriceListScheduleTableRequest request) {
		var priceListScheduler = dao.Load();
		// Clearing before adding makes the save a full replace. Any stored row absent from the
		// request is removed, and an empty request leaves an empty table.
		priceListScheduler.Clear();

		// Rows are added in request order. Duplicate rows in the request are not merged here.
		request.Schedules.Select(x => GetSchedule(x)).Each(priceListScheduler.Add);
		dao.Save(priceListScheduler);

		// The audit details are taken from the scheduler after saving, so they describe the table
		// as it now stands.
		auditory.Register(Audit.Event(AuditEventType.PriceList_SetScheduleTable, request)
			.Text(Res.Msg.MSG_PRICE_LIST_SCHEDULE_TABLE_SAVED)
			.Details(Audit.Details(priceListScheduler)));

		return new SavePriceListScheduleTableResponse();
	}

	private CALVILIO.POS.Domain.Restaurant.PriceListSchedule GetSchedule(PriceListScheduleForEditionDTO dto) {
		var priceList = priceListRepository.FindById(dto.PriceList.Id);
		var saleCenter = saleCenterRepository.FindById(dto.SaleCenter.Id);
		// The start and end times are handed to SetTimeInterval unchanged, and its return value is
		// used as the schedule that the rest of this method fills in.
		var schedule = new CALVILIO.POS.Domain.Restaurant.PriceListSchedule(priceList, saleCenter).SetTimeInterval(dto.StartTime, dto.EndTime);
		SetDates(schedule, dto);
		schedule.Monday = dto.Monday;
		schedule.Tuesday = dto.Tuesday;
		schedule.Wednesday = dto.Wednesday;
		schedule.Thursday = dto.Thursday;
		schedule.Friday = dto.Friday;
		schedule.Saturday = dto.Saturday;
		schedule.Sunday = dto.Sunday;
		return schedule;
	}

	private static void SetDates(CALVILIO.POS.Domain.Restaurant.PriceListSchedule schedule, PriceListScheduleForEditionDTO dto) {
		// SingleDay uses only FromDate, and ToDate is read only for DateRange. A DateKind outside
		// these three cases makes no date call, so the schedule keeps the dates it was constructed
		// with.
		switch(dto.DateKind) {
			case PriceListScheduleDateKind.Always:
				schedule.ValidOnAnyDate();
				break;
			case PriceListScheduleDateKind.DateRange:
				schedule.ValidOnlyBetween(dto.FromDate, dto.ToDate);
				break;
			case PriceListScheduleDateKind.SingleDay:
				schedule.ValidOnlyOn(dto.FromDate);
				break;
		}
	}
}
