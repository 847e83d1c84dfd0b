/*
 * Declares the bus messages for sale centers as request and response pairs, each tagged with
 * TypeScriptMessage. Most of them close a generic base over the sale center DTOs: the edition DTO
 * for save, duplicate, edit and validate, and the list DTO for delete. Each class only overrides
 * the inherited Id, Data or Notification member, or adds nothing. Every constructor is empty, so
 * Id starts at 0 and Data and Notification start null until a sender or the service assigns them.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    #region SaveSaleCenterResponse

    /// <summary>
    /// Adds no members, so its whole shape comes from SaveResponse closed over the edition DTO.
    /// </summary>
    [TypeScriptMessage]
    public class SaveSaleCenterResponse : SaveResponse<SaleCenterForEditionDTO>
    {
        public SaveSaleCenterResponse() { }
    }
    #endregion

    #region DuplicateSaleCenterRequest

    [TypeScriptMessage]
    public class DuplicateSaleCenterRequest : DuplicateRequest<SaleCenterForEditionDTO>
    {
        /// <summary>
        /// The constructor does not set this, so it keeps the int default of 0.
        /// </summary>
        public override int Id { get; set; }
        public DuplicateSaleCenterRequest() { }
    }
    #endregion

    #region DuplicateSaleCenterResponse

    /// <summary>
    /// This response is marked blocking, but its request is not.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DuplicateSaleCenterResponse : DuplicateResponse<SaleCenterForEditionDTO>
    {
        /// <summary>
        /// Starts null because the constructor does not allocate a DTO; only the sender fills it.
        /// </summary>
        public override SaleCenterForEditionDTO Data { get; set; }
        public DuplicateSaleCenterResponse() { }
    }
    #endregion

    #region DeleteSaleCenterRequest

    /// <summary>
    /// Deletion is keyed on the list DTO type rather than the edition DTO that the other operations
    /// here use.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteSaleCenterRequest : DeleteRequest<SaleCenterInListDTO>
    {
        public override int Id { get; set; }
        public DeleteSaleCenterRequest() { }
    }
    #endregion

    #region DeleteSaleCenterResponse

    [TypeScriptMessage]
    public class DeleteSaleCenterResponse : DeleteResponse<SaleCenterInListDTO>
    {
        public DeleteSaleCenterResponse() { }
    }
    #endregion

    #region EditSaleCenterRequest

    /// <summary>
    /// The request carries only the Id; the edition DTO comes back in EditSaleCenterResponse.Data.
    /// </summary>
    [TypeScriptMessage]
    public class EditSaleCenterRequest : EditRequest<SaleCenterForEditionDTO>
    {
        public override int Id { get; set; }
        public EditSaleCenterRequest() { }
    }
    #endregion

    #region EditSaleCenterResponse

    [TypeScriptMessage]
    public class EditSaleCenterResponse : EditResponse<SaleCenterForEditionDTO>
    {
        public override SaleCenterForEditionDTO Data { get; set; }
        public EditSaleCenterResponse() { }
    }
    #endregion

    #region ValidateSaleCenterRequest

    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSaleCenterRequest : ValidateRequest<SaleCenterForEditionDTO>
    {
        /// <summary>
        /// Starts null, and nothing in this class fills it, so a request built with the default
        /// constructor has no data to validate.
        /// </summary>
        public override SaleCenterForEditionDTO Data { get; set; }
        public ValidateSaleCenterRequest() { }
    }
    #endregion

    #region ValidateSaleCenterResponse

    [TypeScriptMessage]
    public class ValidateSaleCenterResponse : ValidateResponse<SaleCenterForEditionDTO>
    {
        /// <summary>
        /// Starts null rather than holding an empty NotificationDTO.
        /// </summary>
        public override NotificationDTO Notification { get; set; }
        public ValidateSaleCenterResponse() { }
    }
    #endregion

    #region ValidateSetWarehouseToMultipleSaleCentersRequest

    /// <summary>
    /// Derives straight from AbstractMessage, so Data is its own property and not an override. The
    /// three bulk validations that follow use the same layout: the request holds one params DTO and
    /// the response holds one NotificationDTO.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSetWarehouseToMultipleSaleCentersRequest : AbstractMessage
    {
        public SetWarehouseToMultipleSaleCentersParamsDTO Data { get; set; }
        public ValidateSetWarehouseToMultipleSaleCentersRequest() { }
    }
    #endregion

    #region ValidateSetWarehouseToMultipleSaleCentersResponse

    /// <summary>
    /// Notification starts null, as on the generic validate response.
    /// </summary>
    [TypeScriptMessage]
    public class ValidateSetWarehouseToMultipleSaleCentersResponse : AbstractMessage
    {
        public NotificationDTO Notification { get; set; }
        public ValidateSetWarehouseToMultipleSaleCentersResponse() { }
    }
    #endregion

    #region ValidateSetPosGroupsToMultipleSaleCentersRequest

    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSetPosGroupsToMultipleSaleCentersRequest : AbstractMessage
    {
        public SetPosGroupsToMultipleSaleCentersParamsDTO Data { get; set; }
        public ValidateSetPosGroupsToMultipleSaleCentersRequest() { }
    }
    #endregion

    #region ValidateSetPosGroupsToMultipleSaleCentersResponse

    [TypeScriptMessage]
    public class ValidateSetPosGroupsToMultipleSaleCentersResponse : AbstractMessage
    {
        public NotificationDTO Notification { get; set; }
        public ValidateSetPosGroupsToMultipleSaleCentersResponse() { }
    }
    #endregion

    #region ValidateAddPosGroupToMultipleSaleCentersRequest

    /// <summary>
    /// Unlike the Set variant, the params DTO here describes adding a single POS group to several
    /// sale centers.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateAddPosGroupToMultipleSaleCentersRequest : AbstractMessage
    {
        public AddPosGroupToMultipleSaleCentersParamsDTO Data { get; set; }
        public ValidateAddPosGroupToMultipleSaleCentersRequest() { }
    }
    #endregion

    #region ValidateAddPosGroupToMultipleSaleCentersResponse

    [TypeScriptMessage]
    public class ValidateAddPosGroupToMultipleSaleCentersResponse : AbstractMessage
    {
        public NotificationDTO Notification { get; set; }
        public ValidateAddPosGroupToMultipleSaleCentersResponse() { }
    }
    #endregion

    #region ValidateRemovePosGroupFromMultipleSaleCentersRequest

    /// <summary>
    /// Pairs with the Add variant above and follows the same request and response layout.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateRemovePosGroupFromMultipleSaleCentersRequest : AbstractMessage
    {
        public RemovePosGroupFromMultipleSaleCentersParamsDTO Data { get; set; }
        public ValidateRemovePosGroupFromMultipleSaleCentersRequest() { }
    }
    #endregion

    #region ValidateRemovePosGroupFromMultipleSaleCentersResponse

    [TypeScriptMessage]
    public class ValidateRemovePosGroupFromMultipleSaleCentersResponse : AbstractMessage
    {
        public NotificationDTO Notification { get; set; }
        public ValidateRemovePosGroupFromMultipleSaleCentersResponse() { }
    }
    #endregion
}
