/*
 * Validates a category before it is saved and returns all problems found as notifications keyed by
 * property name, rather than stopping at the first. It enforces a two-level hierarchy, non-blank
 * description text and name, and a case-insensitive unique name. Unlike the settings handlers, it
 * opens its own transaction from the current unit of work and commits it before returning; nothing
 * is modified.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;
using System.Linq;
using CommonRes = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories
{
    public class ValidateCategoryHandler : AbstractMessageHandler<ValidateCategoryRequest>
    {
        private readonly ICategoryRepository categoryRepository;

        public ValidateCategoryHandler(ICategoryRepository categoryRepository)
        {
            this.categoryRepository = categoryRepository;
        }

        public override AbstractMessage Handle(ValidateCategoryRequest message)
        {
            // The transaction is opened and committed by hand here. If any check throws, Commit is
            // skipped and the using block disposes the transaction.
            using (var tran = UnitOfWork.Current.BeginTransaction())
            {
                IList<NotificationMessageDTO> notifications = new List<NotificationMessageDTO>();

                var categoryForValidation = message.Data;

                var categories = categoryRepository.FindAll();

                // Finds the chosen parent among all categories. Id 0 means no parent and yields
                // null. For example, a ParentCategory.Id of 5 finds category 5.
                var parentCategory = categories.SingleOrDefault(x => x.Id == categoryForValidation.ParentCategory.Id && x.Id != 0);
                    
                // A saved category (Id not 0) that is already some category's parent may not be
                // given a parent. For example, if 7's parent is 3, assigning 3 the parent 5 adds a
                // ParentCategory message.
                if (categories.Where(x => x.ParentCategory.Id == categoryForValidation.Id && categoryForValidation.Id != 0).Any() && categoryForValidation.ParentCategory.Id != 0)
                {
                    notifications.Add(new NotificationMessageDTO()
                    {
                        PropertyName = "ParentCategory",
                        MessageText = Localize.Text(CommonRes.Msg.MSG_CATEGORY_PARENT_CAN_NOT_HAVE_CHILDREN)
                    });
                }

                // The chosen parent must be top-level. If category 5 has parent 2, choosing 5
                // would create a third level, so it is rejected.
                if (parentCategory is not null && parentCategory.ParentCategory.Id != 0)
                {
                    notifications.Add(new NotificationMessageDTO()
                    {
                        PropertyName = "ParentCategory",
                        MessageText = Localize.Text(CommonRes.Msg.MSG_CATEGORY_PARENT_CAN_NOT_BE_CHILD)
                    });
                }

                // Trim runs before IsNullOrEmpty, so text made only of spaces counts as empty.
                if (string.IsNullOrEmpty(message.Data.Style.Text.DefaultValue.Trim()))
                {
                    notifications.Add(new NotificationMessageDTO()
                    {
                        PropertyName = "Style.Text",
                        MessageText = Localize.Text(CommonRes.Msg.MSG_CATEGORY_DESCRIPTION_CANNOT_BE_EMPTY)
                    });
                }

                if (string.IsNullOrEmpty(message.Data.Name.DefaultValue.Trim()))
                {
                    notifications.Add(new NotificationMessageDTO()
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(CommonRes.Msg.MSG_CATEGORY_NAME_CANNOT_BE_EMPTY)
                    });
                }
                else
                {
                    // The duplicate check runs only for a non-blank name. Both sides are
                    // lowercased and the category's own id is excluded, so "Drinks " matches
                    // another category named "drinks", while re-saving the same category passes.
                    if ((categoryRepository.FindAll().Any(c => c.Name.ToLower() == message.Data.Name.DefaultValue.Trim().ToLower() && message.Data.Id != c.Id)))
                    {
                        notifications.Add(new NotificationMessageDTO()
                        {
                            PropertyName = "Name",
                            MessageText = Localize.Text(CommonRes.Msg.MSG_CATEGORY_NAME_DUPLICATED)
                        });
                    }
                }

                var response = new ValidateCategoryResponse();

                response.Notification = new NotificationDTO()
                {
                    Messages = notifications.ToArray()
                };

                // Commit is reached only after all checks and the response are built.
                tran.Commit();

                return response;
            }
        }
    }
}
