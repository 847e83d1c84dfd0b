/*
 * Saves a working period edited on the client, updating the stored one or creating it when the
 * DTO's Id matches nothing. The DTO's clockings are turned into Clocking values by looking up each
 * point of sale and joining a date with a time. The clock-out is optional and stays empty when it
 * has no date. After the update, an audit event with the period's user and details is recorded.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public partial class SaveWorkingPeriodHandler : AutoCommitMessageHandler<SaveWorkingPeriodRequest>
{
    private readonly IWorkingPeriodRepository repository;
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly IAuditEventDAO auditory;

    public SaveWorkingPeriodHandler(IWorkingPeriodRepository repository, IUserRepository userRepository, IPosRepository posRepository, IAuditEventDAO auditory)
    {
        this.repository = repository;
        this.userRepository = userRepository;
        this.posRepository = posRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(SaveWorkingPeriodRequest request)
    {
        var dto = request.Data;
        // A new period is first created already clocked in, and then Update below sets the
        // business day, user and both clockings again, so new and existing periods follow the same
        // path.
        var item = repository.FindById(dto.Id) ?? CreateWorkingPeriod(request.Data);
        item.Update(request.Data.BusinessDay, userRepository.FindById(dto.User.Id), GetClockIn(dto), GetClockOut(dto));
        auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.WorkingPeriod_Save, request).Text(Res.Msg.MSG_WORKING_PERIOD_SAVED, Audit.String(item.User)).Details(Audit.Details(item)));
        return new SaveWorkingPeriodResponse();
    }

    /// <summary>
    /// Clocks the DTO's user in with the DTO's clock-in and stores the new period.
    /// </summary>
    private WorkingPeriod CreateWorkingPeriod(WorkingPeriodForEditionDTO dto)
    {
        var clockIn = GetClockIn(dto);
        // repository.Add is handed to ClockIn as a method group; this handler never calls Add
        // itself.
        return WorkingPeriod.ClockIn(dto.BusinessDay, userRepository.FindById(dto.User.Id), clockIn.Pos, clockIn.When, repository.Add);
    }

    /// <summary>
    /// The clock-in is required: GetDate throws InvalidOperationException if its date or time is
    /// missing.
    /// </summary>
    private Clocking GetClockIn(WorkingPeriodForEditionDTO dto)
    {
        return new Clocking(posRepository.FindById(dto.In.Pos.Id), GetDate(dto.In));
    }

    private Maybe<Clocking> GetClockOut(WorkingPeriodForEditionDTO dto)
    {
        // Only the date decides whether a clock-out exists; if the date is set but the time is
        // not, GetDate throws.
        if (!dto.Out.Date.HasValue)
        {
            return Maybe<Clocking>.Empty;
        }

        return new Clocking(posRepository.FindById(dto.Out.Pos.Id), GetDate(dto.Out));
    }

    private DateTime GetDate(ClockingDTO dto)
    {
        // Keeps the day from Date and the time of day from Time. For example, a Date carrying
        // 09:00 and a Time carrying 14:30 give the Date's day at 14:30, and the Date's own time is
        // discarded.
        return dto.Date!.Value.Date.Add(dto.Time!.Value.TimeOfDay);
    }
}
