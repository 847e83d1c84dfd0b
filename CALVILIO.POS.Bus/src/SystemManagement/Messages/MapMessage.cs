/*
 * Declares the map messages: a list query answered with MapInListDTO summaries, plus create, save,
 * duplicate, delete, edit and validate pairs built around MapForEditionDTO. Requests that act on
 * an existing map carry an Id, while save and validate requests send a whole edition DTO in Data.
 * Responses that return a map hold it in Data, and the validate response returns a NotificationDTO
 * instead. Constructors preset the array, DTO and notification properties declared here to new
 * empty values, so a freshly made message holds none of them as null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Among the map requests, the list, save, delete and validate requests are marked IsBlocking;
    /// the create, duplicate and edit requests are not.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllMapsRequest : GetAllRequest<MapInListDTO>
    {
    }

    [TypeScriptMessageAttribute]
    public class GetAllMapsResponse : GetAllResponse<MapInListDTO>
    {
        public GetAllMapsResponse()
        {
            // An empty array rather than null, so All can be enumerated on a new response even
            // when nothing has been added.
            All = new MapInListDTO[0];
        }

        public override MapInListDTO[] All { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class CreateMapRequest : CreateRequest<MapForEditionDTO>
    {
        public CreateMapRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreateMapResponse : CreateResponse<MapForEditionDTO>
    {
        public CreateMapResponse()
        {
            Data = new MapForEditionDTO();
        }

        public override MapForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveMapRequest : SaveRequest<MapForEditionDTO>
    {
        public SaveMapRequest()
        {
            // The request starts with an empty MapForEditionDTO, so Data is non-null before the
            // sender fills it with the map to store.
            Data = new MapForEditionDTO();
        }

        public override MapForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class SaveMapeResponse : SaveResponse<MapForEditionDTO>
    {
        public SaveMapeResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateMapRequest : DuplicateRequest<MapForEditionDTO>
    {
        public DuplicateMapRequest()
        {
            Id = 0;
        }

        /// <summary>
        /// Overrides the base Id with a plain auto-property; the constructor's 0 matches the value
        /// int would hold anyway.
        /// </summary>
        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateMapResponse : DuplicateResponse<MapForEditionDTO>
    {
        public DuplicateMapResponse()
        {
            Data = new MapForEditionDTO();
        }

        public override MapForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteMapRequest : DeleteRequest<MapInListDTO>
    {
        public DeleteMapRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DeleteMapResponse : DeleteResponse<MapForEditionDTO>
    {
        public DeleteMapResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class EditMapRequest : EditRequest<MapForEditionDTO>
    {
        public EditMapRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class EditMapResponse : EditResponse<MapForEditionDTO>
    {
        public EditMapResponse()
        {
            Data = new MapForEditionDTO();
        }

        public override MapForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateMapRequest : ValidateRequest<MapForEditionDTO>
    {
        public ValidateMapRequest()
        {
            Data = new MapForEditionDTO();
        }

        public override MapForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateMapResponse : ValidateResponse<MapForEditionDTO>
    {
        /// <summary>
        /// Validation results travel in Notification, preset to an empty NotificationDTO, rather
        /// than in a Data property.
        /// </summary>
        public ValidateMapResponse()
        {
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
