/*
 * Maps a MyAgoraAccount to its list DTO by copying only the Id and Email, so no other account data
 * reaches the list view.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class MyAgoraAccountToMyAgoraAccountInListDTO : IMapper<MyAgoraAccount, MyAgoraAccountInListDTO>
    {
        public MyAgoraAccountInListDTO Map(MyAgoraAccount source)
        {
            MyAgoraAccountInListDTO result = new MyAgoraAccountInListDTO
            {
                Id = source.Id,
                Email = source.Email              
            };

            return result;
        }
    }
}
