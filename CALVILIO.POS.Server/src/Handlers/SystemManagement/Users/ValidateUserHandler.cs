/*
 * Validates a single user edit form and returns the problems found as notification messages.
 * Handle runs GetValidationMessages inside a transaction and always rolls it back. Rolling back
 * discards any session changes made while the DTO is mapped and the current user is loaded. The
 * checks cover several areas: style text, a unique name, digit-only passwords, an assigned profile
 * and the sender's right to grant it, delivery-platform URLs, card numbers that are unique and
 * distinct from each other, and keeping at least one administrator. All the checks run, so several
 * messages can come back for the same property.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users;

public class ValidateUserHandler
    : AbstractMessageHandler<ValidateUserRequest>
{
    private readonly IUserRepository userRepository;
    /// <summary>
    /// Maps the DTO to a User entity, so the domain permission checks can run on the user as it
    /// would be after the edit.
    /// </summary>
    private readonly IMapper<UserForEditionDTO, User> userMapper;

    public ValidateUserHandler(IUserRepository userRepository,
        IMapper<UserForEditionDTO, User> userMapper)
    {
        this.userRepository = userRepository;
        this.userMapper = userMapper;
    }

    public override AbstractMessage Handle(ValidateUserRequest message)
    {
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var messages = GetValidationMessages(message);

            ValidateUserResponse response = new ValidateUserResponse
            {
                Notification = new(){ Messages = messages.ToArray() }
            };

            // Rollback runs after the messages are collected, so validation never persists
            // anything.
            transaction.Rollback();

            return response;
        }
    }

    private bool ValidateUrl(string url)
    {
        return Uri.TryCreate(url, UriKind.Absolute, out Uri urlResult)
            && (urlResult.Scheme == Uri.UriSchemeHttp
            || urlResult.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>
    /// Public, so the checks can be run without Handle's transaction. The caller then owns any
    /// session side effects.
    /// </summary>
    public IList<NotificationMessageDTO> GetValidationMessages(ValidateUserRequest request)
    {
        UserForEditionDTO dto = request.Data;
        var messages = new List<NotificationMessageDTO>();

        // Trim is called directly, so Style.Text.DefaultValue must not be null.
        if (string.IsNullOrEmpty(dto.Style.Text.DefaultValue.Trim()))
        {
            messages.Add(new()
            {
                PropertyName = "Style.Text",
                MessageText = Localize.Text(Res.Msg.MSG_USER_STYLE_TEXT_SHOULD_NOT_BE_EMPTY)
            });
        }

        IList<User> users = userRepository.FindAll();

        if (string.IsNullOrEmpty(dto.Name.Trim()))
        {
            messages.Add(new()
            {
                PropertyName = "Name",
                MessageText = Localize.Text(Res.Msg.MSG_USER_NAME_SHOULD_NOT_BE_EMPTY)
            });
        }
        else if (users.Any(u => u.Name.ToLower() == dto.Name.Trim().ToLower() && dto.Id != u.Id))
        {
            messages.Add(new()
            {
                PropertyName = "Name",
                MessageText = Localize.Text(Res.Msg.MSG_USER_NAME_SHOULD_BE_UNIQUE)
            });
        }

        // The pattern is anchored and uses \d*, so an empty password passes and a null password
        // skips the check. In .NET, \d also matches non-ASCII Unicode digits.
        if (dto.Password != null && !Regex.IsMatch(dto.Password, @"^\d*$"))
        {
            messages.Add(new()
            {
                PropertyName = "Password",
                MessageText = Localize.Text(Res.Msg.MSG_USER_PASSWORD_MUST_BE_NUMERIC)
            });
        }

        if(dto.SmartphonePassword != null && !Regex.IsMatch(dto.SmartphonePassword, @"^\d*$"))
        {
            messages.Add(new()
            {
                PropertyName = "SmartphonePassword",
                MessageText = Localize.Text(Res.Msg.MSG_USER_PASSWORD_MUST_BE_NUMERIC)
            });
        }

        // The permission checks need a real profile, so they run only when one is assigned.
        if (dto.Profile == null || dto.Profile.Id == 0)
        {
            messages.Add(new()
            {
                PropertyName = "Profile",
                MessageText = Localize.Text(Res.Msg.MSG_PROFILE_MUST_BE_ASSIGNED)
            });
        }
        else
        {
            ValidateCurrentUserPermissions(request, dto, messages);
        }

        // The delivery checks apply only when the delivery platform is enabled. Both URLs are then
        // required and each is checked separately.
        if (dto.UseDeliveryPlatform)
        {
            if (!dto.IsDeliveryPerson)
            {
                messages.Add(new()
                {
                    PropertyName = "UseDeliveryPlatform",
                    MessageText = Localize.Text(Res.Msg.MSG_USER_MUST_BE_A_DELIVERY_PERSON_TO_USE_DELIVERY_PLATFORM)
                });
            }

            if (!ValidateUrl(dto.AssignOrderUrl))
            {
                messages.Add(new()
                {
                    PropertyName = "AssignOrderUrl",
                    MessageText = Localize.Text(Res.Msg.MSG_USER_MUST_HAVE_VALID_DELIVERY_URL)
                });
            }

            if (!ValidateUrl(dto.UnassignOrderUrl))
            {
                messages.Add(new()
                {
                    PropertyName = "UnassignOrderUrl",
                    MessageText = Localize.Text(Res.Msg.MSG_USER_MUST_HAVE_VALID_DELIVERY_URL)
                });
            }
        }

        if (!string.IsNullOrEmpty(dto.CardNumber.Trim()))
        {
            // A card number clashes if it equals either card field of any other user, ignoring
            // case. For example, entering "ab12" while another user has CardNumber2 "AB12" reports
            // that user's name.
            var u = users.Where(x => x.Id != dto.Id).FirstOrDefault(x => x.CardNumber.ToLower() == dto.CardNumber.Trim().ToLower()
                                                                         || x.CardNumber2.ToLower() == dto.CardNumber.Trim().ToLower());
            if (u != null)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "CardNumber",
                    MessageText = Localize.Text(Res.Msg.MSG_DUPLICATED_USER_CARD_NUMBER, u.Name, dto.CardNumber)
                });
            }
        }

        if (!string.IsNullOrEmpty(dto.CardNumber2.Trim()))
        {
            var u = users.Where(x => x.Id != dto.Id).FirstOrDefault(x => x.CardNumber.ToLower() == dto.CardNumber2.Trim().ToLower()
                                                                         || x.CardNumber2.ToLower() == dto.CardNumber2.Trim().ToLower());
            if (u != null)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "CardNumber2",
                    MessageText = Localize.Text(Res.Msg.MSG_DUPLICATED_USER_ADDITIONAL_CARD_NUMBER, u.Name, dto.CardNumber2)
                });
            }
        }

        // This equality test lowercases the two values but does not trim them, unlike the
        // emptiness tests before it.
        if (!string.IsNullOrEmpty(dto.CardNumber.Trim()) && !string.IsNullOrEmpty(dto.CardNumber2.Trim())
                                                         && string.Equals(dto.CardNumber.ToLower(), dto.CardNumber2.ToLower()))
        {
            messages.Add(new()
            {
                PropertyName = "CardNumber2",
                MessageText = Localize.Text(Res.Msg.MSG_USER_SAME_CARD_NUMBER)
            });
        }

        // This runs last and can add a second Profile message, for example when no profile is
        // assigned and no other admin exists.
        EnsureThatAtLeastExistsOneAdministratorUser(dto, users, messages);

        return messages;
    }

    private void ValidateCurrentUserPermissions(ValidateUserRequest request,
        UserForEditionDTO dto, List<NotificationMessageDTO> messages)
    {
        // Sender.UserId is read with .Value, so the request must carry the sender's user id.
        User currentUser = userRepository.FindById(request.Sender.UserId.Value);
        InitializeLazyCollectionsAndEvictUser(currentUser);

        // The mapped user carries the profile and POS groups being requested, which are then
        // checked against the sender's rights.
        User user = this.userMapper.Map(dto);

        // CanManageProfile returns its own localized reason through message, and that text is used
        // as given.
        if (!currentUser.CanManageProfile(user.Profile, Permission.User_CreateOrModify, p => p.UserEditionPermission, out string message))
        {
            messages.Add(new()
            {
                PropertyName = "Profile",
                MessageText = message,
            });
        }

        if (!currentUser.CanManagePosGroups(user))
        {
            messages.Add(new()
            {
                PropertyName = "ValidForAllPosGroups",
                MessageText = Localize.Text(Res.Msg.MSG_USER_CANNOT_MANAGE_OTHER_USER_POS_GROUPS),
            });
        }
    }

    protected virtual void InitializeLazyCollectionsAndEvictUser(User currentUser)
    {
        // The collection is loaded before Evict, because a detached entity can no longer load it
        // lazily when CanManagePosGroups reads it later.
        currentUser.ValidPosGroups.ToArray(); // Initialize lazy collection
        UnitOfWork.CurrentSession.Evict(currentUser);
    }

    private void EnsureThatAtLeastExistsOneAdministratorUser(UserForEditionDTO dto,
        IEnumerable<User> existingUsers, ICollection<NotificationMessageDTO> messages)
    {
        // An administrator other than the user being edited is enough. For example, if user 5 is
        // the only admin and the form gives user 5 a non-admin profile, this is false and the
        // profile test below decides.
        var existsAdministrator = existingUsers.Any(user => user.Id != dto.Id && user.Profile.IsAdmin);
        if (existsAdministrator)
        {
            return;
        }

        // A null profile counts as non-admin, so the message is added when no other admin exists.
        if (dto.Profile != null && dto.Profile.IsAdmin)
        {
            return;
        }

        messages.Add(new()
        {
            PropertyName = "Profile",
            MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_USER_MUST_BE_ADMINISTRATOR),
        });
    }
}
