/*
 * Returns every user's stored fingerprint data, one entry per user with its id and name. When the
 * sender names a point of sale, the list is first narrowed to users valid for that point of sale's
 * group. This is the same filter the available-users handler applies, but without the ShowInPos
 * flag or any ordering.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;

using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetUsersFingerprintsHandler : AutoCommitMessageHandler<GetUsersFingerprintsRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;

        public GetUsersFingerprintsHandler(IUserRepository userRepository, IPosRepository posRepository)
        {
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetUsersFingerprintsRequest request)
        {
            // All users are loaded, including those hidden from the point of sale. The array is
            // replaced by the group filter only when the sender has a PosId.
            var users = userRepository.FindAll().ToArray();

            (request.Sender.PosId.HasValue ? (Maybe<PosBase>)posRepository.FindById(request.Sender.PosId.Value) : Maybe<PosBase>.Empty)
                .Apply(pos => users = users.Where(x => x.IsValidForPosGroup(pos.Group.Id)).ToArray());

            // A user with no fingerprints still appears, with an empty Fingerprints array. Each
            // array element is the raw Data of one fingerprint.
            return new GetUsersFingerprintsResponse
            {
                Users = users.Select(x => new UserFingerprintDTO
                {
                    UserId = x.Id,
                    UserName = x.Name,
                    Fingerprints = x.Fingerprints.Select(f=>f.Data).ToArray()
                }).ToArray()    
            };
           
        }
    }
}
