/*
 * Assigns the current workplace as owner through the SmartMenu service and audits it. Both steps
 * run inside an explicit transaction from the current unit of work. Failures do not propagate:
 * they are logged, rolled back and reported in the response with Success false and the exception
 * message.
 */
namespace CALVILIO.POS.Server.Handlers.Common;

public class SetSmartMenuWorkplaceOwnerHandler : AbstractMessageHandler<Bus.Common.Messages.SetSmartMenuWorkplaceOwnerRequest>
{
	private readonly SmartMenu.ISmartMenuService service;
	private readonly log4net.ILog log;
	private readonly Services.IAuditEventDAO auditory;
	private readonly Domain.Repositories.IWorkplaceRepository workplaceRepository;

	public SetSmartMenuWorkplaceOwnerHandler(SmartMenu.ISmartMenuService service, log4net.ILog log, Services.IAuditEventDAO auditory, Domain.Repositories.IWorkplaceRepository workplaceRepository)
	{
		this.service = service;
		this.log = log;
		this.auditory = auditory;
		this.workplaceRepository = workplaceRepository;
	}

	public override Bus.Common.Messages.AbstractMessage Handle(Bus.Common.Messages.SetSmartMenuWorkplaceOwnerRequest message)
	{
		// The using declaration disposes the transaction on both the success and failure paths.
		using var transaction = Stack.Persistence.UnitOfWork.Current.BeginTransaction();

		try
		{
			var wp = workplaceRepository.Get();
			// The owner is set from the workplace the repository currently returns.
			service.SetOwner(wp);

			auditory.Register(Services.Audit.Event(Bus.Security.DTOs.AuditEventType.DigitalMenu_SetWorkplaceOwner, message)
					.Text(POS.Common.Localization.Res.Msg.MSG_WORKPLACE_SET_OWNER));

			// Commit comes after the audit registration, so an exception in either step reaches
			// the catch before anything is committed.
			transaction.Commit();
			return new Bus.Common.Messages.SetSmartMenuWorkplaceOwnerResponse() { Success = true, ErrorMsg = "" };
		}
		catch (Exception ex)
		{
			log.Error("Error al reasignar el machineId del local", ex);
			transaction.Rollback();
			// ErrorMsg carries the exception message. On success it is set to an empty string
			// instead.
			return new Bus.Common.Messages.SetSmartMenuWorkplaceOwnerResponse() { Success = false, ErrorMsg = ex.Message };
		}
	}
}
