/*
 * Validates an RDL print template form and returns per-property notifications. The name must be
 * non-blank and unique, ignoring case, among stored RdlTemplates other than the template itself.
 * The body must have a file name, and a language must be given. Every check runs, so several
 * messages can come back together. An empty message array means the form passed. The transaction
 * brackets the read of existing templates and is committed.
 */
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates
{
  public class ValidateRdlTemplateHandler : AbstractMessageHandler<ValidateRdlTemplateRequest>
  {
    private readonly IPrintTemplateRepository repository;

    public ValidateRdlTemplateHandler(IPrintTemplateRepository repository)
    {
      this.repository = repository;
    }

    public override AbstractMessage Handle(ValidateRdlTemplateRequest message)
    {
      using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
      {
        RdlTemplateForEditionDTO dto = message.Data;

        List<NotificationMessageDTO> notifications = new List<NotificationMessageDTO>();

        var allTemplates = repository.FindAll<RdlTemplate>();
        
        // Trimming first makes a name of only spaces count as empty; uniqueness is checked only
        // when the name is non-blank.
        if (string.IsNullOrEmpty(dto.Name.Trim()))
        {
          notifications.Add(new NotificationMessageDTO
          {
            PropertyName = "Name",
            MessageText = Localize.Text(Msg.MSG_TEMPLATE_NAME_SHOULD_BE_NOT_BE_EMPTY)
          });
        }
        else if (allTemplates.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
        {
          notifications.Add(new NotificationMessageDTO
          {
            PropertyName = "Name",
            MessageText = Localize.Text(Msg.MSG_TEMPLATE_NAME_SHOULD_BE_UNIQUE)
          });
        }

        // The body is judged only by its FileName; its content is not inspected here.
        if (string.IsNullOrEmpty(message.Data.Body.FileName))
        {
          notifications.Add(new NotificationMessageDTO
          {
            PropertyName = "Body",
            MessageText = Localize.Text(Msg.MSG_TEMPLATE_BODY_SHOULD_NOT_BE_EMPTY)
          });
        }

        if (string.IsNullOrEmpty(message.Data.Language))
        {
          notifications.Add(new NotificationMessageDTO
          {
            PropertyName = "Language",
            MessageText = Localize.Text(Msg.MSG_TEMPLATE_LANGUAGE_IS_REQUIRED)
          });
        }

        ValidateRdlTemplateResponse res = new ValidateRdlTemplateResponse();
        res.Notification = new NotificationDTO() { Messages = notifications.ToArray() };

        tx.Commit();

        return res;
    }
  }
}
}
