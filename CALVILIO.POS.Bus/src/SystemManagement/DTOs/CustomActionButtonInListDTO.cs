/*
 * List row for a custom action button with id, display text, command and action type. It meets
 * IWithIdentity and defaults to an External action with empty strings.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CustomActionButtonInListDTO : IWithIdentity
    {
        public CustomActionButtonInListDTO()
        {
            Id = 0;
            Text = string.Empty;
            Command = string.Empty;
            ActionType = CustomActionType.External;
        }

        public int Id { get; set; }
        public string Text { get; set; }
        public string Command { get; set; }
        public CustomActionType ActionType { get; set; }
    }
}
