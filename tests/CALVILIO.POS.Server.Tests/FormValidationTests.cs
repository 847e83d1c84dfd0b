/*
 * Loads an entity through the administration's edit request, empties a required choice on the
 * returned data, and sends it back through the validate request. Each test checks that the
 * notification names the emptied property.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's forms validated over HTTP with a choice left empty: the server answers
    /// with the form's messages instead of failing.
    /// </summary>
    public class FormValidationTests : ServerOverHttp
    {
        [Fact]
        public void A_sale_centre_with_a_guest_fee_and_no_default_price_list_is_told_to_choose_one()
        {
            // The edit response's Data is the sale centre form for the fixture's sale centre. Only
            // the copy sent back to validation is changed.
            var saleCenter = Send<EditSaleCenterResponse>(new EditSaleCenterRequest { Id = saleCenterId }).Data;
            saleCenter.AskForTableCompanions = WhenAskForTableCompanions.OnOpenDocument;
            saleCenter.GuestFee = new GuestFeeDTO { FormatId = saleFormatId };
            saleCenter.DefaultPriceList = null;

            var messages = Send<ValidateSaleCenterResponse>(new ValidateSaleCenterRequest { Data = saleCenter }).Notification.Messages;

            // Only the presence of a message for DefaultPriceList is required; other messages may
            // come with it.
            Assert.Contains(messages, x => x.PropertyName == "DefaultPriceList");
        }

        [Fact]
        public void The_only_administrator_left_without_a_profile_is_told_to_have_one()
        {
            var user = Send<EditUserResponse>(new EditUserRequest { Id = 1 }).Data;
            user.Profile = null;

            var messages = Send<ValidateUserResponse>(new ValidateUserRequest { Data = user }).Notification.Messages;

            // Exactly two messages must name Profile for user 1 once the profile is set to null.
            Assert.Equal(2, messages.Count(x => x.PropertyName == "Profile"));
        }
    }
}
