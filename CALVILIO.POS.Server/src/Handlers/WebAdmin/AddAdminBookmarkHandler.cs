/*
 * Adds a bookmark to the requesting user's admin bookmarks and returns the user's full bookmark
 * list afterwards, so the caller can refresh its view in one round trip.
 */
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.WebAdmin.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.WebAdmin
{
    public class AddAdminBookmarkHandler : AutoCommitMessageHandler<AddAdminBookmarkRequest>
    {
        private readonly IUserRepository repository;

        public AddAdminBookmarkHandler(IUserRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(AddAdminBookmarkRequest request)
        {
            // Sender.UserId is nullable, and .Value throws if the request carries no user id.
            var user = repository.FindById(request.Sender.UserId.Value);
            user.AddBookmark(request.Bookmark);

            return new AddAdminBookmarkResponse
            {
                Bookmarks = user.AdminBookmarks.ToArray()
            };
        }
    }
}
