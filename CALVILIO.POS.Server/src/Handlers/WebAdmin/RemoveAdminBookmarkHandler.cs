/*
 * Removes a bookmark from the requesting user's admin bookmarks and returns the list that remains,
 * so the caller sees the result without a second request.
 */
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.WebAdmin.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.WebAdmin
{
    public class RemoveAdminBookmarkHandler : AutoCommitMessageHandler<RemoveAdminBookmarkRequest>
    {
        private readonly IUserRepository repository;

        public RemoveAdminBookmarkHandler(IUserRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(RemoveAdminBookmarkRequest request)
        {
            // UserId.Value throws when the sender has no user id.
            var user = repository.FindById(request.Sender.UserId.Value);
            user.RemoveBookmark(request.Bookmark);

            return new RemoveAdminBookmarkResponse
            {
                Bookmarks = user.AdminBookmarks.ToArray()
            };
        }
    }
}
