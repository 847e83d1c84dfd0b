/*
 * Request and response messages for creating, saving, duplicating, deleting, editing and
 * validating working periods, plus fetching users for the working period Excel. The CRUD classes
 * narrow generic bases to WorkingPeriodForEditionDTO, or to WorkingPeriodInListDTO for delete.
 * Most of them override Data, Id or Notification, so that a freshly built message holds a new DTO
 * or an id of 0. With nullable annotations disabled, the compiler gives no null warnings on these
 * reference properties.
 */
#nullable disable

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using DTOs;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateWorkingPeriodResponse : CreateResponse<WorkingPeriodForEditionDTO>
    {
        /// <summary>
        /// Data = new() builds an empty WorkingPeriodForEditionDTO through target-typed new, so the
        /// response's Data is non-null before a handler fills it.
        /// </summary>
        public CreateWorkingPeriodResponse()
        {
            Data = new();
        }

        public override WorkingPeriodForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class SaveWorkingPeriodRequest : SaveRequest<WorkingPeriodForEditionDTO>
    {
        public SaveWorkingPeriodRequest()
        {
            Data = new();
        }

        public override WorkingPeriodForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Declares no members of its own; everything it carries comes from SaveResponse of
    /// WorkingPeriodForEditionDTO.
    /// </summary>
    [TypeScriptMessage]
    public class SaveWorkingPeriodResponse : SaveResponse<WorkingPeriodForEditionDTO>
    {
    }

    [TypeScriptMessage]
    public class DuplicateWorkingPeriodRequest : DuplicateRequest<WorkingPeriodForEditionDTO>
    {
        public DuplicateWorkingPeriodRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DuplicateWorkingPeriodResponse : DuplicateResponse<WorkingPeriodForEditionDTO>
    {
        public DuplicateWorkingPeriodResponse()
        {
            Data = new();
        }

        public override WorkingPeriodForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Delete is typed on WorkingPeriodInListDTO rather than the edition DTO and sends only the Id,
    /// which starts at 0.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteWorkingPeriodRequest : DeleteRequest<WorkingPeriodInListDTO>
    {
        public DeleteWorkingPeriodRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteWorkingPeriodResponse : DeleteResponse<WorkingPeriodInListDTO>
    {
    }

    [TypeScriptMessage]
    public class EditWorkingPeriodRequest : EditRequest<WorkingPeriodForEditionDTO>
    {
        public EditWorkingPeriodRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class EditWorkingPeriodResponse : EditResponse<WorkingPeriodForEditionDTO>
    {
        public EditWorkingPeriodResponse()
        {
            Data = new();
        }

        public override WorkingPeriodForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateWorkingPeriodRequest : ValidateRequest<WorkingPeriodForEditionDTO>
    {
        public ValidateWorkingPeriodRequest()
        {
            Data = new();
        }

        public override WorkingPeriodForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage]
    public class ValidateWorkingPeriodResponse : ValidateResponse<WorkingPeriodForEditionDTO>
    {
        /// <summary>
        /// Notification starts as a new NotificationDTO, so the response holds a non-null
        /// notification before a handler sets anything on it.
        /// </summary>
        public ValidateWorkingPeriodResponse()
        {
            Notification = new();
        }

        public override NotificationDTO Notification { get; set; }
    }

    /// <summary>
    /// Declares no parameters beyond what AbstractMessage holds. The users come back in the paired
    /// response's AvailableUsers, which starts as an empty array.
    /// </summary>
    [TypeScriptMessage]
    public class GetAllUsersForWorkingPeriodExcelRequest : AbstractMessage { }

    [TypeScriptMessage]
    public class GetAllUsersForWorkingPeriodExcelResponse : AbstractMessage
    {
        public GetAllUsersForWorkingPeriodExcelResponse()
        {
            AvailableUsers = [];
        }

        public UserInListDTO[] AvailableUsers { get; set; }
    }
}
