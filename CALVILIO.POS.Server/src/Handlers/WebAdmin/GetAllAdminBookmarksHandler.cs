/*
 * Returns all admin bookmarks of the user who sent the request. The user is found by the sender's
 * user id, and the bookmarks are copied into an array.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.WebAdmin.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.WebAdmin
{
    public class GetAllAdminBookmarksHandler : AutoCommitMessageHandler<GetAllAdminBookmarksRequest>
    {
        private readonly IUserRepository repository;

        public GetAllAdminBookmarksHandler(IUserRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetAllAdminBookmarksRequest request)
        {
            // UserId.Value throws when the sender has no user id.
            var user = repository.FindById(request.Sender.UserId.Value);

            return new GetAllAdminBookmarksResponse()
            {
                Bookmarks = user.AdminBookmarks.ToArray()
            };
        }
    }
}
