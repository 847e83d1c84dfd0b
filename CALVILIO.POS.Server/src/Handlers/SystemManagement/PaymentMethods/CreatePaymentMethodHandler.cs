/*
 * Five handlers serve payment-method requests, each reading from or writing to the payment-method
 * repository and answering with a response message. Create and Duplicate only build edition DTOs
 * for the client: one from a fresh entity, one from a copy of an existing method. Edit returns a
 * stored method as a DTO, and GetAll maps every stored method to a list DTO. Delete removes a
 * method together with the custom action buttons that pay directly with it, then records an audit
 * event. Create, Duplicate and GetAll open their own transaction on the current unit of work,
 * while Delete relies on its auto-commit base class.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PaymentMethods
{
    public class CreatePaymentMethodHandler : AbstractMessageHandler<CreatePaymentMethodRequest>
    {
        private readonly IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper;
        
        public CreatePaymentMethodHandler(IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreatePaymentMethodRequest message)
        {
            AbstractMessage response;

            using (IGenericTransaction transaction = CALVILIO.Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                // The new PaymentMethod is only mapped so the client gets a DTO filled with the
                // entity's default values; no repository call stores it here.
                var defaultDTO = mapper.Map(new PaymentMethod());                
                transaction.Commit();

                response = new CreatePaymentMethodResponse() { Data = defaultDTO };
            }
            return response;
        }        
    }

    /// <summary>
    /// Unlike the other handlers in this file it opens no transaction itself and does its work in
    /// Process, leaving the commit to the AutoCommitMessageHandler base.
    /// </summary>
    public class DeletePaymentMethodHandler : AutoCommitMessageHandler<DeletePaymentMethodRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomActionButtonRepository actionButtonRepository;
        private readonly ICustomPermissionRepository customPermissionRepository;

        public DeletePaymentMethodHandler(IPaymentMethodRepository repository, IAuditEventDAO auditory, ICustomActionButtonRepository actionButtonRepository, ICustomPermissionRepository customPermissionRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.actionButtonRepository = actionButtonRepository;
            this.customPermissionRepository = customPermissionRepository;
        }

        protected override AbstractMessage Process(DeletePaymentMethodRequest message)
        {
            var paymentMethod = this.repository.FindById(message.Id);
            this.repository.Delete(paymentMethod);
            // Buttons of type DirectPayment point at a payment method through ArgumentId, so they
            // are found by filtering every button; ToArray materializes the matches before any
            // button is deleted, so the deletions do not run while the filtered sequence is still
            // being enumerated.
            var customActionButtonsLinked = this.actionButtonRepository.FindAll()
                                                                       .Where(button => button.ActionType == CustomActionType.DirectPayment &&
                                                                                        button.ArgumentId == paymentMethod.Id).ToArray();
            // Each linked button is removed through the static helper on
            // DeleteCustomActionButtonHandler, which receives both the button repository and the
            // custom permission repository.
            customActionButtonsLinked.Each(button => DeleteCustomActionButtonHandler.DeleteCustomActionButton(button, this.actionButtonRepository, this.customPermissionRepository));

            // The audit text is built from the paymentMethod object still held in memory after
            // Delete was called on it.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PaymentMethod_Delete, message)
                                   .Text(Msg.MSG_PAYMENT_METHOD_DELETED, Audit.String(paymentMethod)));

            return new DeletePaymentMethodResponse();
        }
    }

    public class DuplicatePaymentMethodHandler : AbstractMessageHandler<DuplicatePaymentMethodRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper;
        
        public DuplicatePaymentMethodHandler(IPaymentMethodRepository repository, IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicatePaymentMethodRequest message)
        {
            AbstractMessage response;
            using (IGenericTransaction transaction = CALVILIO.Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                var paymentMethod = this.repository.FindById(message.Id);

                var dto = this.mapper.Map(paymentMethod);

                // Id 0 makes the DTO describe a new payment method instead of the source one, and
                // both the name and the button style text get the copy marker so the duplicate can
                // be told apart.
                dto.Id = 0;
                dto.Name = dto.Name.MarkAsCopy();
                dto.Style.Text = dto.Style.Text.MarkAsCopy();

                // The transaction was only needed for reading, so it is rolled back rather than
                // committed; the copy exists only as the returned DTO.
                transaction.Rollback();

                response = new DuplicatePaymentMethodResponse() { Data = dto };
            }
            return response;
        }
    }

    public class EditPaymentMethodHandler : AbstractMessageHandler<EditPaymentMethodRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper;

        public EditPaymentMethodHandler(IPaymentMethodRepository repository, IMapper<PaymentMethod, PaymentMethodForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditPaymentMethodRequest message)
        {
            // No transaction is opened here, unlike Create, Duplicate and GetAll.
            var paymentMethod = repository.FindById(message.Id);
            var response = new EditPaymentMethodResponse();
            response.Data = mapper.Map(paymentMethod);
            return response;
        }        
    }

    public class GetAllPaymentMethodsHandler : AbstractMessageHandler<GetAllPaymentMethodsRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> mapper;

        public GetAllPaymentMethodsHandler(IPaymentMethodRepository repository, IMapper<PaymentMethod, PaymentMethodInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetAllPaymentMethodsRequest message)
        {
            AbstractMessage response;

            using (IGenericTransaction transaction = CALVILIO.Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                // Select is lazy, so the mapping actually runs when ToArray is called in the
                // response initializer below, which is still before Commit and inside the
                // transaction.
                var paymentMethods = this.repository.FindAll().Select(method => mapper.Map(method));
                response = new GetAllPaymentMethodsResponse()
                {
                    All = paymentMethods.ToArray()
                };
                transaction.Commit();
            }
            return response;
        }
    }
}
