using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Id defaults to zero, so the caller must set the family to load for editing before sending.
    /// </summary>
    [TypeScriptMessage]
    public class EditFamilyRequest : EditRequest<FamilyForEditionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFamilyRequest"/> class with default values.
        /// </summary>
        public EditFamilyRequest()
        {
            // Casting for exclude this property of typescript message generation
            Id = 0;
        }
        /// <summary>
        /// Identifier of the family to edit.
        /// </summary>
        public override int Id { get; set; }
    }
}
