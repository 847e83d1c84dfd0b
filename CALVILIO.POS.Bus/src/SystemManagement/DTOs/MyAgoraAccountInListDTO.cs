/*
 * List row holding only an account's numeric Id and email, which start at zero and empty.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class MyAgoraAccountInListDTO : IWithIdentity
    {
        public MyAgoraAccountInListDTO()
        {
            Id = 0;
            Email = string.Empty;
        }
        public int Id { get; set; }
        public string Email { get; set; }
    }
}
