/*
 * Request and response messages for a calendar of appointments: reading a monthly view for a date
 * range, and creating, editing, cancelling, closing, saving and deleting one appointment. The
 * create and edit responses return an editable appointment DTO, and the save request carries that
 * same DTO type. Closing takes a ticket location and returns a ticket. The cancel, save and delete
 * responses carry no data. Constructors fill every property, so none starts null and ids start at
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetMonthlyAppointmentsRequest : AbstractMessage
{
    public GetMonthlyAppointmentsRequest()
    {
        // All three dates default to today's date from SystemTime, so an unset request starts and
        // ends its range on the current day.
        CurrentDate = SystemTime.Today();
        To = SystemTime.Today();
        From = SystemTime.Today();
    }

    public DateTime CurrentDate { get; set; }
    public DateTime From { get; set; }
    public DateTime To { get; set; }
}

[TypeScriptMessage]
public class GetMonthlyAppointmentsResponse : AbstractMessage
{
    public GetMonthlyAppointmentsResponse()
    {
        Calendar = new MonthlyAppointmentsDTO();
    }

    public MonthlyAppointmentsDTO Calendar { get; set; }
}

[TypeScriptMessage]
public class CreateAppointmentRequest : AbstractMessage
{
    public CreateAppointmentRequest()
    {
        Date = SystemTime.Today();
    }

    public DateTime Date { get; set; }
}

[TypeScriptMessage]
public class CreateAppointmentResponse : AbstractMessage
{
    public CreateAppointmentResponse()
    {
        Appointment = new AppointmentForEditionDTO();
    }
    public AppointmentForEditionDTO Appointment { get; set; }
}

[TypeScriptMessage]
public class EditAppointmentRequest : AbstractMessage
{
    public EditAppointmentRequest()
    {
        Id = 0;
    }

    public int Id { get; set; }
}

[TypeScriptMessage]
public class EditAppointmentsResponse : AbstractMessage
{
    public EditAppointmentsResponse()
    {
        Appointment = new AppointmentForEditionDTO();
    }
    public AppointmentForEditionDTO Appointment { get; set; }
}

[TypeScriptMessage]
public class CancelAppointmentRequest : AbstractMessage
{
    public CancelAppointmentRequest()
    {
        AppointmentId = 0;
    }

    public int AppointmentId { get; set; }
}

[TypeScriptMessage]
public class CancelAppointmentResponse: AbstractMessage
{ }


[TypeScriptMessage]
public class CloseAppointmentRequest : AbstractMessage
{
    public CloseAppointmentRequest()
    {
        AppointmentId = 0;
        // Fully qualified because the Tickets.DTOs namespace is not imported in this file.
        Location = new CALVILIO.POS.Bus.Sales.Tickets.DTOs.TicketLocationDTO();
    }

    public int AppointmentId { get; set; }
    public CALVILIO.POS.Bus.Sales.Tickets.DTOs.TicketLocationDTO Location { get; set; }
}

[TypeScriptMessage]
public class CloseAppointmentResponse: AbstractMessage
{
    public CloseAppointmentResponse()
    {
        Ticket = new CALVILIO.POS.Bus.Sales.Tickets.DTOs.TicketDTO();
    }

    public CALVILIO.POS.Bus.Sales.Tickets.DTOs.TicketDTO Ticket { get; set; }
}


[TypeScriptMessage]
public class SaveAppointmentRequest : AbstractMessage
{
    public SaveAppointmentRequest()
    {
        Appointment = new AppointmentForEditionDTO();
    }

    public AppointmentForEditionDTO Appointment { get; set; }
}

[TypeScriptMessage]
public class SaveAppointmentResponse: AbstractMessage
{}


[TypeScriptMessage]
public class DeleteAppointmentRequest : AbstractMessage
{
    public DeleteAppointmentRequest()
    {
        AppointmentId = 0;
    }

    public int AppointmentId { get; set; }
}

[TypeScriptMessage]
public class DeleteAppointmentResponse : AbstractMessage
{ }
