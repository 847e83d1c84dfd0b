using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    #region GetAllSifSettingsRequest

    /// <summary>
    /// Represents a request send from a client to the service in order get all the DTO's objects
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllSifSettingsRequest : GetAllRequest<SifSettingsInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSifSettingsRequest() { }
    }
    #endregion

    #region GetAllSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to get all the DTO's objects 
    /// </summary>
    [TypeScriptMessage]
    public class GetAllSifSettingsResponse : GetAllResponse<SifSettingsInListDTO>
    {
        /// <summary>
        ///  Gets or sets a list of DTO's
        /// </summary>
        public override SifSettingsInListDTO[] All { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSifSettingsResponse()
        {
            // Starts as an empty array so a response with no settings still serializes as a list.
            this.All = new SifSettingsInListDTO[] { };
        }
    }
    #endregion

    #region CreateSifSettingsRequest

    /// <summary>
    /// Represents a request to create the DTO for edition
    /// </summary>
    [TypeScriptMessage]
    public class CreateSifSettingsRequest : CreateRequest<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSifSettingsRequest() { }
    }
    #endregion

    #region CreateSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to create a new DTO 
    /// </summary>
    [TypeScriptMessage]
    public class CreateSifSettingsResponse : CreateResponse<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO for edition
        /// </summary>
        public override SifSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSifSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SifSettingsForEditionDTO();
        }
    }
    #endregion

    #region SaveSifSettingsRequest

    /// <summary>
    /// Represents a request to save the DTO
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveSifSettingsRequest : SaveRequest<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO save
        /// </summary>
        public override SifSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SaveSifSettingsRequest()
        {
            // Starts with an empty DTO; the caller replaces it with the settings to save.
            this.Data = new SifSettingsForEditionDTO();            
        }        
    }
    #endregion

    #region SaveSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to save the DTO
    /// </summary>    
    [TypeScriptMessage]
    public class SaveSifSettingsResponse : SaveResponse<SifSettingsForEditionDTO>
    {
        /// <summary>
        ///Initializes a new instance of the class
        /// </summary>
        public SaveSifSettingsResponse() { }
    }
    #endregion

    #region DuplicateSifSettingsRequest

    /// <summary>
    /// Represents a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSifSettingsRequest : DuplicateRequest<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id for the new DTO
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSifSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to copy.
            this.Id = 0;
        }
    }
    #endregion

    #region DuplicateSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSifSettingsResponse : DuplicateResponse<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the new duplicated DTO 
        /// </summary>
        public override SifSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSifSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SifSettingsForEditionDTO();
        }
    }
    #endregion

    #region DeleteSifSettingsRequest

    /// <summary>
    /// Represents a request to delete the DTO
    /// </summary>    
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteSifSettingsRequest : DeleteRequest<SifSettingsInListDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to delete
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSifSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to delete.
            this.Id = 0;
        }
    }
    #endregion

    #region DeleteSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to delete the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DeleteSifSettingsResponse : DeleteResponse<SifSettingsInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSifSettingsResponse() { }
    }
    #endregion

    #region  EditSifSettingsRequest

    /// <summary>
    /// Represents a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditSifSettingsRequest : EditRequest<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to edit
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSifSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to load.
            this.Id = 0;
        }
    }
    #endregion

    #region  EditSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditSifSettingsResponse : EditResponse<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to edit
        /// </summary>
        public override SifSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSifSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SifSettingsForEditionDTO();
        }
    }
    #endregion

    #region ValidateSifSettingsRequest

    /// <summary>
    /// Represents a request to validate the DTO 
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSifSettingsRequest : ValidateRequest<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to validate
        /// </summary>
        public override SifSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateSifSettingsRequest() 
        {
            // Starts with an empty DTO; the caller replaces it with the settings to validate.
            this.Data = new SifSettingsForEditionDTO();
        }
    }
    #endregion

    #region ValidateSifSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to validate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class ValidateSifSettingsResponse : ValidateResponse<SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the notification generated if there is any error 
        /// </summary>
        public override NotificationDTO Notification { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateSifSettingsResponse()
        {
            // Starts with an empty notification so callers can read it without a null check.
            this.Notification = new NotificationDTO();
        }
    }
    #endregion
}
