/*
 * Copies an account's id, email and password into its edit DTO field by field, with no lookups or
 * conversion.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class MyAgoraAccountToMyAgoraAccountForEditionDTO : IMapper<MyAgoraAccount, MyAgoraAccountForEditionDTO>
    {
        public MyAgoraAccountForEditionDTO Map(MyAgoraAccount source)
        {
            return new MyAgoraAccountForEditionDTO
            {
                Id = source.Id,
                Email = source.Email,
                Password = source.Password
            };
        }
    }
}
