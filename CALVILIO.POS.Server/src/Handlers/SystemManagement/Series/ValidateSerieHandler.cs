/*
 * Checks a serie from the edit form before it is saved. Each problem becomes a notification
 * message tied to the property it concerns. The name must be non-blank and unique, and the next
 * number must be greater than the highest number already issued for that name. An empty message
 * array means the serie passed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class ValidateSerieHandler : AutoCommitMessageHandler<ValidateSerieRequest>
  {
    private readonly ISerieRepository repository;

    public ValidateSerieHandler(ISerieRepository repository)
    {
      this.repository = repository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(ValidateSerieRequest request)
    {
      var errors = new List<NotificationMessageDTO>();

      // A whitespace-only name counts as empty. The uniqueness check runs only for a non-blank
      // name, so the name gets at most one error.
      if (string.IsNullOrEmpty(request.Data.Name.Trim()))
      {
        errors.Add(new NotificationMessageDTO
        {
          PropertyName = "Name",
          MessageText = Localize.Text(Res.Msg.MSG_SERIE_NAME_SHOULD_NOT_BE_EMPTY)
        });
      }
      else if (NameIsDuplicated(request.Data))
      {
        errors.Add(new NotificationMessageDTO
        {
          PropertyName = "Name",
          MessageText = Localize.Text(Res.Msg.MSG_SERIE_NAME_SHOULD_BE_UNIQUE)
        });
      }

      // This check runs even when the name failed, so one request can report both a Name and a
      // NewNextNumber error. For example, if the highest existing number is 12, a NewNextNumber of
      // 12 is rejected and 13 passes.
      var maxExistingNumber = repository.GetMaxExistingNumber(request.Data.Name);
      if (request.Data.NewNextNumber <= maxExistingNumber)
      {
        errors.Add(new NotificationMessageDTO
        {
          PropertyName = "NewNextNumber",
          MessageText = Localize.Text(Res.Msg.MSG_SERIE_NEXT_NUMBER_SHOULD_BE_GREATER_THAN_CURRENT_NUMBER, maxExistingNumber)
        });
      }

      return new ValidateSerieResponse { Notification = new NotificationDTO { Messages = errors.ToArray() } };
    }

    private bool NameIsDuplicated(SerieForEditionDTO dto)
    {
      // The comparison ignores case but trims only the incoming name. The serie with the same Id
      // is skipped, so editing a serie never clashes with itself. For example, a stored "Main"
      // with Id 3 clashes with " main " sent with Id 0, but not with Id 3.
      return repository.FindAll().Any(s => s.Name.ToLower() == dto.Name.Trim().ToLower() && s.Id != dto.Id);
    }
  }
}
