/*
 * Prepares the default e-mail options for sending a delivery note. These are the recipient
 * address, a localized subject and body with the workplace footer, the RDL templates to choose
 * from with one preselected, and whether the workplace has an e-mail account. The note is loaded
 * first. Its customer, the template list and the e-mail settings of the workplace of its POS group
 * are then read to fill the options.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetDeliveryNoteEmailOptionsHandler(
    IDeliveryNoteRepository deliveryNoteRepository,
    ICustomerRepository customerRepository,
    IPrintTemplateRepository templateRepository,
    IMapper<Domain.Printing.PrintTemplate, PrintTemplateInListDTO> mapper,
    IWorkplaceEmailSettingsRepository emailSettingsRepository)
    : AutoCommitMessageHandler<GetDeliveryNoteEmailOptionsRequest>
{
    private readonly IDeliveryNoteRepository deliveryNoteRepository = deliveryNoteRepository;
    private readonly ICustomerRepository customerRepository = customerRepository;
    private readonly IPrintTemplateRepository templateRepository = templateRepository;
    private readonly IMapper<Domain.Printing.PrintTemplate, PrintTemplateInListDTO> mapper = mapper;
    private readonly IWorkplaceEmailSettingsRepository emailSettingsRepository = emailSettingsRepository;

    protected override AbstractMessage Process(GetDeliveryNoteEmailOptionsRequest message)
    {
        var note = deliveryNoteRepository.FindById(message.DeliveryNoteId);

        // The customer is loaded again by id to read its e-mail. A note with no customer, or with
        // a customer whose id is 0, gets an empty address and no lookup.
        var email = note.Customer is not null && note.Customer.Id != 0 ?
            customerRepository.FindById(note.Customer.Id).Email : "";
        
        // Only RDL templates are offered. The first one found becomes the preselected Template,
        // and with none Template is left at its default value.
        var templates = templateRepository.FindAll<Domain.Printing.Rdl.RdlTemplate>()
            .Select(mapper.Map).ToArray();
        
        var settings = emailSettingsRepository.FindByWorkplace(note.Pos.Group.Workplace);
            
        // Body is the localized message for the note's serial number, then two line breaks, then
        // the settings footer. HasEmailAccount is true only when the e-mail account of the POS's
        // workplace has an id above 0, so an account with id 0 counts as none.
        return new GetDeliveryNoteEmailOptionsResponse
        {
            Options = new DocumentEmailOptionsDTO
            {
                Email = email,
                DocumentId = note.Id,
                Body = Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_EMAIL_BODY, note.SerialNumber)
                    + "\n\n" + settings.Footer,
                Subject = Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_EMAIL_SUBJECT, note.SerialNumber),
                ExistingTemplates = templates,
                Template = templates.FirstOrDefault(),
                HasEmailAccount = note.Pos.Workplace.EmailAccount.Id > 0
            }
        };
    }
}
