/*
 * Starts sending an emailing to a chosen set of customers. The emailing and the customers are
 * loaded by Id, and Start is called on the emailing with those customers. The action is then
 * audited and the current session is flushed, and only after that is the emailing manager woken.
 * The flush comes before Awake so that the changes made by Start and the audit entry are flushed
 * before the manager is prompted to act.
 */
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="Emailing"/> entities.
    /// </summary>
    public class StartEmailingHandler : AutoCommitMessageHandler<StartEmailingRequest>
    {
        private readonly IAuditEventDAO service = null;
        private readonly IEmailingRepository emailingRepository = null;
        private readonly IEmailingManager emailingManager = null;
        private readonly ICustomerRepository customerRepository = null;

        /// <summary>
        /// Base constructor for StartEmailing handlers.
        /// </summary>
        /// <param name="service">Audit event service.</param>
        /// <param name="emailingRepository">Emailing repository.</param>
        /// <param name="customerRepository">Customer repository.</param>
        /// <param name="emailingManager">Emailing manager.</param>
        public StartEmailingHandler(
            IAuditEventDAO service, IEmailingRepository emailingRepository, ICustomerRepository customerRepository, IEmailingManager emailingManager)
        {
            this.service = service;
            this.emailingManager = emailingManager;
            this.emailingRepository = emailingRepository;
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(StartEmailingRequest request)
        {
            Emailing emailing = this.emailingRepository.FindById(request.EmailingId);
            
            // The customer set is whatever FindByIds returns for the requested Ids, and Start
            // receives it directly.
            var customers = this.customerRepository.FindByIds(request.CustomerIds);

            emailing.Start(customers);

            this.service.Register(Audit.Event(AuditEventType.Emailing_Send, request).
                Text(Res.Msg.MSG_SEND_EMAILING, Audit.String(emailing)).
                Details(Audit.Details(emailing)));

            // Keep the flush ahead of Awake; calling Awake first would wake the manager while
            // Start's changes are still pending in the session.
            UnitOfWork.CurrentSession.Flush();

            this.emailingManager.Awake();

            return new StartEmailingResponse();
        }
    }
}
