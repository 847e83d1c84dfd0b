/*
 * Validates one sale format of a product under edition, picked by index. It gathers every problem
 * into a single Notification, with messages keyed by property path, rather than stopping at the
 * first. Checks run for name, style text, presentation texts, add-in roles, ratio and preparation
 * times, and several can add messages to the same property. Name uniqueness is checked among the
 * product's own formats and against a stored format found by name through the product loader. Role
 * entries are handed to the roles validator and their messages are re-keyed under the role index.
 */
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Services.Impl;

public class SaleFormatValidator(IProductLoader loader, IAddinRolesValidator rolesValidator) : ISaleFormatValidator
{
    public Notification Validate(ProductForEditionDTO product, int saleFormatIndex)
    {
        // An index outside the product's sale formats throws here, before any check runs.
        var saleFormat = product.SaleFormats[saleFormatIndex];
        var notification = new Notification();

        ValidateName(product, saleFormat, notification);
        ValidateStyle(saleFormat, notification);
        ValidatePresentationText(saleFormat, notification);
        ValidateRoles(saleFormat, notification);
        ValidateRatio(saleFormat, notification);
        ValidatePreparationTimes(saleFormat, notification);

        return notification;
    }

    /// <summary>
    /// A warning time requires a preparation time, both must be positive, and the warning must be
    /// strictly smaller. With preparation 10, a warning of 10 is rejected and 8 passes. A warning
    /// of 0 with no preparation time adds two messages.
    /// </summary>
    private void ValidatePreparationTimes(SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        if (saleFormat.PreparationTimeWarningMinutes.HasValue)
        {
            if (!saleFormat.PreparationTimeInMinutes.HasValue)
            {
                notification.AddMessage(nameof(saleFormat.PreparationTimeInMinutes), Localize.Text(Res.Msg.MSG_SALE_FORMAT_PREPARATION_TIME_BE_EMTY));
            }
        }

        if (saleFormat.PreparationTimeInMinutes.HasValue)
        {
            if (saleFormat.PreparationTimeInMinutes.Value <= 0)
            {
                notification.AddMessage(nameof(saleFormat.PreparationTimeInMinutes), Localize.Text(Res.Msg.MSG_SALE_FORMAT_TIME_MUST_BE_GREATER_THAN_ZERO));
            }
        }

        if (saleFormat.PreparationTimeWarningMinutes.HasValue)
        {
            if (saleFormat.PreparationTimeWarningMinutes.Value <= 0)
            {
                notification.AddMessage(nameof(saleFormat.PreparationTimeWarningMinutes), Localize.Text(Res.Msg.MSG_SALE_FORMAT_TIME_MUST_BE_GREATER_THAN_ZERO));
            }
        }

        if (saleFormat.PreparationTimeWarningMinutes.HasValue && saleFormat.PreparationTimeInMinutes.HasValue)
        {
            if (saleFormat.PreparationTimeWarningMinutes.Value >= saleFormat.PreparationTimeInMinutes.Value)
            {
                notification.AddMessage(nameof(saleFormat.PreparationTimeWarningMinutes), Localize.Text(Res.Msg.MSG_SALE_FORMAT_PREADVISE_TIME_MUST_BE_LESS_THAN_PREPARATION_TIME));
            }
        }
    }

    private void ValidatePresentationText(SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        // Only the default value is tested, and without trimming, so text made only of spaces
        // passes here, unlike the name and style checks.
        if (string.IsNullOrEmpty(saleFormat.DocumentText.DefaultValue))
        {
            notification.AddMessage(nameof(saleFormat.DocumentText), Localize.Text(Res.Msg.MSG_SALE_FORMAT_DOCUMENT_TEXT_CANNOT_BE_EMTY));
        }

        if (string.IsNullOrEmpty(saleFormat.PreparationText.DefaultValue))
        {
            notification.AddMessage(nameof(saleFormat.PreparationText), Localize.Text(Res.Msg.MSG_SALE_FORMAT_PREPARATION_TEXT_CANNOT_BE_EMTY));
        }
    }

    private void ValidateRoles(SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        // Every role index is validated, and its message paths are prefixed "AddinRoles[i]." so
        // they bind to that entry.
        if (saleFormat.AddinRoles.Length == 0) return;
        
        for (var i = 0; i < saleFormat.AddinRoles.Length; i++)
        foreach (var message in rolesValidator.Validate(saleFormat, i).GetAllMessages())
        {
            notification.AddMessage("AddinRoles[{0}].{1}".F(i, message.PropertyName), message.MessageText);
        }

        // Any role with Min above zero makes add-ins required, so the format must also be set to
        // ask for them.
        if (saleFormat.AddinRoles.Any(x => x.Min > 0) && saleFormat.AskForAddins == false)
        {
            notification.AddMessage(nameof(saleFormat.AskForAddins), Localize.Text(Res.Msg.MSG_SALE_FORMAT_MUST_ASK_FOR_ADDINS_IF_ADDINS_ARE_REQUIRED));
        }

    }

    private void ValidateRatio(SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        // Zero and negative ratios are both rejected.
        if (saleFormat.Ratio <= 0m)
        {
            notification.AddMessage(nameof(saleFormat.Ratio), Localize.Text(Res.Msg.MSG_SALE_FORMAT_RATIO_MUST_GREATER_OR_EQUAL_THAN_ZERO));
        }

        // This check runs independently of the one above, so a single ratio can add two messages
        // on Ratio.
        if (saleFormat.Ratio.DecimalPlaces() > 3)
        {
            notification.AddMessage(nameof(saleFormat.Ratio), Localize.Text(Res.Msg.MSG_MUST_HAVE_LESS_OR_EQUAL_THAN_THREE_DECIMAL_PLACES));
        }
    }

    private void ValidateStyle(SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        // Trimming first means text made only of whitespace counts as empty, and the message is
        // keyed "Style.Text" so it binds to the nested field.
        if (string.IsNullOrEmpty(saleFormat.Style.Text.DefaultValue.Trim()))
        {
            notification.AddMessage($"{nameof(saleFormat.Style)}.{nameof(saleFormat.Style.Text)}",
                Localize.Text(Res.Msg.MSG_STYLE_TEXT_SHOULD_NOT_BE_EMPTY));
        }
    }

    private void ValidateName(ProductForEditionDTO product, SaleFormatForEditionDTO saleFormat, Notification notification)
    {
        if (string.IsNullOrEmpty(saleFormat.Name.DefaultValue.Trim()))
        {
            notification.AddMessage(nameof(saleFormat.Name),
                Localize.Text(Res.Msg.MSG_SALE_FORMAT_NAME_SHOULD_NOT_BE_EMPTY));
        }

        // The comparison is trimmed and case-insensitive, so " Large" and "large" clash. The count
        // must exceed 1 because the format always matches itself.
        if (product.SaleFormats.Count(x => x.Name.DefaultValue.Trim().ToLower() == saleFormat.Name.DefaultValue.Trim().ToLower()) > 1)
        {
            notification.AddMessage(nameof(saleFormat.Name),
                Localize.Text(Res.Msg.MSG_SALE_FORMAT_NAME_MUST_BE_UNIQUE, saleFormat.Name.DefaultValue, product.Name));
        }

        // The stored lookup uses the untrimmed default name, unlike the in-product comparison
        // above.
        var other = loader.FindSaleFormatByName(saleFormat.Name.DefaultValue);

        // When no stored format has this name, the remaining name checks are skipped.
        if (other == null) return;
        if (other.ProductId != product.Id)
        {
            notification.AddMessage(nameof(saleFormat.Name),
                Localize.Text(Res.Msg.MSG_SALE_FORMAT_NAME_MUST_BE_UNIQUE, saleFormat.Name.DefaultValue, other.ProductName));
        }


        if (other.ProductId == product.Id && other.Id != saleFormat.Id && product.SaleFormats.Any(x => x.Id == other.Id))
        {
            // The conflict only counts while the saved format is still in the edited product's
            // list.
            var otherSaleFormatName = product.SaleFormats.First(x => x.Id == other.Id).Name;
            // The message uses the listed format's current name from the edited product, which can
            // differ from its stored name.
            notification.AddMessage(nameof(saleFormat.Name),
                Localize.Text(Res.Msg.MSG_SALE_FORMAT_NAME_MUST_BE_UNIQUE_WITHIN_PRODUCT, otherSaleFormatName.DefaultValue, saleFormat.Name.DefaultValue));
        }
    }
}
