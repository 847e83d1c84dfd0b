/*
 * Checks a customer edition DTO without saving anything. It collects localized
 * NotificationMessageDTO entries, each tagged with the property it concerns, and returns them all
 * at once; an empty array means the data passed. Every rule runs independently, so one property
 * can collect several messages. All customers are loaded once and searched in memory for a
 * duplicate card number and for the one-level parent/child rules. The internal-customer record
 * drives the price-list rule, and the fiscal-name and Spanish document-id checks live in separate
 * helpers that append to the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Customer = CALVILIO.POS.Domain.Restaurant.Customer;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers;

public class ValidateCustomerHandler : AutoCommitMessageHandler<ValidateCustomerRequest>
{
    private readonly ICustomerDAO dao;
    private readonly IInternalCustomerRepository internalCustomerRepository;

    public ValidateCustomerHandler(ICustomerDAO dao, IInternalCustomerRepository internalCustomerRepository)
    {
        this.dao = dao;
        this.internalCustomerRepository = internalCustomerRepository;
    }
    
    protected override AbstractMessage Process(ValidateCustomerRequest request)
    {
        var messages = new List<NotificationMessageDTO>();
        // This single load feeds the parent lookup, the child query and the card-number search
        // below.
        var customers = dao.FindAll();
        
        var data = request.Data;
        // Parent id 0 means no parent and can match nothing. SingleOrDefault throws if more than
        // one loaded customer has the same id.
        var parentCustomer =
            customers.SingleOrDefault(c => c.Id == data.ParentCustomer.Id && c.Id != 0);

        var internalCustomer = internalCustomerRepository.FindByCustomerId(request.Data.Id);
        
        // These are the customers whose parent is the one being validated; the query is empty for
        // a new customer (Id 0). It is evaluated lazily when Any() runs.
        var childCustomers = customers
            .Where(c => c.ParentCustomer != null && c.ParentCustomerId == data.Id && data.Id != 0);

        // The incoming card number is trimmed and both sides are lower-cased, and the customer
        // being edited is excluded by id. For example, a stored "ab12" matches an input of " AB12
        // " from any other customer.
        var duplicatedCustomer = customers
            .FirstOrDefault(customer => !string.IsNullOrEmpty(customer.CardNumber)
                                        && customer.CardNumber.ToLower() == data.CardNumber.Trim().ToLower()
                                        && data.Id != customer.Id);

        // The fiscal-name messages are added first, so they come before the others in the
        // response.
        ValidateFiscalName(messages, request.Data);

        if (duplicatedCustomer != null)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "CardNumber",
                MessageText = Localize.Text(
                    Msg.MSG_CUSTOMER_CARD_NUMBER_MUST_BE_UNIQUE, data.CardNumber,
                    duplicatedCustomer.FiscalName)
            });
        }
        
        // A customer that requires an identification card must have a card number.
        if (data.RequireIdentificationCard && string.IsNullOrEmpty(data.CardNumber))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "CardNumber",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_CARD_NUMBER_CANNOT_BE_EMPTY)
            });
        }
        
        // Together with the next check, this enforces an inclusive range of 0 to 100; both 0 and
        // 100 pass.
        if (request.Data.DiscountPercentage < 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "DiscountPercentage",
                MessageText = Localize.Text(Msg.MSG_DISCOUNT_CANNOT_BE_NEGATIVE)
            });
        }
        
        if (request.Data.DiscountPercentage > 100)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "DiscountPercentage",
                MessageText = Localize.Text(Msg.MSG_DISCOUNT_PERCENTAGE_MUST_BE_IN_RANGE)
            });
        }

        // The precision rule is independent of the range checks, so a value can fail both.
        if (request.Data.DiscountPercentage.DecimalPlaces() > 2)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "DiscountPercentage",
                MessageText = Localize.Text(Msg.MSG_MORE_THAN_TWO_DECIMAL_PLACES_ARE_NOT_ALLOWED)
            });
        }

        // The email is trimmed first, so a whitespace-only address counts as empty when mailing is
        // enabled.
        if (request.Data.SendMailing && string.IsNullOrEmpty(request.Data.Email.Trim()))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Email",
                MessageText = Localize.Text(Msg.MSG_EMAIL_CAN_NOT_BE_EMPTY_IF_CUSTOMER_WILL_RECEIVE_EMAILINGS)
            });
        }

        // Showing notes is allowed only when the notes text is non-empty.
        if (request.Data.ShowNotes)
        {
            if (string.IsNullOrEmpty(request.Data.Notes))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "ShowNotes",
                    MessageText = Localize.Text(Msg.MSG_CANNOT_SHOW_NOTES_WHEN_NOTES_ARE_EMPTY)
                });
            }
        }
        
        // A customer that already has children cannot be given a parent.
        if (childCustomers.Any() && data.ParentCustomer.Id != 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "ParentCustomer",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_PARENT_CAN_NOT_HAVE_CHILDREN)
            });
        }

        // The chosen parent must not itself have a parent. Combined with the previous rule, this
        // keeps the hierarchy at most one level deep.
        if (parentCustomer is { ParentCustomer: not null, ParentCustomerId: not 0 })
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "ParentCustomer",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_PARENT_CAN_NOT_BE_CHILD)
            });
        }

        // A customer with an internal-customer record needs a price list whose ticket type is
        // VatNotIncluded.
        if (internalCustomer.HasValue && data.PriceList.TicketType != TicketType.VatNotIncluded)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "PriceList",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_MUST_HAVE_PRICE_LIST_WITH_VAT_NOT_INCLUDED_IF_IT_IS_INTERNAL)
            });
        }

        if (internalCustomer.HasValue && data.PriceList.TicketType != TicketType.VatNotIncluded)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "PriceList",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_MUST_HAVE_PRICE_LIST_WITH_VAT_NOT_INCLUDED_IF_IT_IS_INTERNAL)
            });
        }

        // The document-id checks run last, so their messages end the list.
        ValidateSpanishDocumentId(messages, request.Data);

        return new ValidateCustomerResponse
        {
            Notification = new NotificationDTO
            {
                Messages = messages.ToArray()
            }
        };
    }

    /// <summary>
    /// Runs only when the country code equals Customer.DEFAULT_COUNTRY_CODE (ignoring case), the
    /// document type is not Other, and Cif is non-empty. Otherwise no message is added.
    /// </summary>
    private void ValidateSpanishDocumentId(IList<NotificationMessageDTO> messages, CustomerForEditionDTO dto)
    {
        if (!dto.CountryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, StringComparison.InvariantCultureIgnoreCase) ||
            dto.DocumentIdType == CustomerDocumentIdType.Other ||
            string.IsNullOrEmpty(dto.Cif))
        {
            return;
        }

        // The document type selects which validator checks Cif, and only the matching type's check
        // can add a message. The message names the type through its description.
        if (dto.DocumentIdType == CustomerDocumentIdType.DNI && !SpanishIdValidator.IsValidDNI(dto.Cif))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = nameof(dto.Cif),
                MessageText = Localize.Text(Msg.MSG_NOT_VALID_DOCUMENT_ID, CustomerDocumentIdType.DNI.GetDescription())
            });
        }

        if (dto.DocumentIdType == CustomerDocumentIdType.CIF && !SpanishIdValidator.IsValidCIF(dto.Cif))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = nameof(dto.Cif),
                MessageText = Localize.Text(Msg.MSG_NOT_VALID_DOCUMENT_ID, CustomerDocumentIdType.CIF.GetDescription())
            });
        }

        if (dto.DocumentIdType == CustomerDocumentIdType.NIE && !SpanishIdValidator.IsValidNIE(dto.Cif))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = nameof(dto.Cif),
                MessageText = Localize.Text(Msg.MSG_NOT_VALID_DOCUMENT_ID, CustomerDocumentIdType.NIE.GetDescription())
            });
        }
    }

    /// <summary>
    /// The empty-name rule applies to every document type; the remaining person-name rules apply
    /// only to DNI.
    /// </summary>
    private void ValidateFiscalName(IList<NotificationMessageDTO> messages, CustomerForEditionDTO dto)
    {
        var fiscalName = dto.FiscalName.Trim();

        if (string.IsNullOrEmpty(fiscalName))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "FiscalName",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_FISCAL_NAME_CANNOT_BE_EMPTY)
            });
        }

        // An empty name has already been reported, so the rules below are skipped; they are also
        // skipped for any type other than DNI.
        if (string.IsNullOrEmpty(fiscalName) || dto.DocumentIdType != CustomerDocumentIdType.DNI)
        {
            return;
        }

        // A single digit anywhere triggers this message. Because a digit also breaks the
        // character-set rule below, a name like "Jose2 Ruiz" gets both messages.
        if (Regex.IsMatch(fiscalName, @"\d"))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "FiscalName",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_FISCAL_NAME_CANNOT_CONTAIN_NUMBERS)
            });
        }

        // The whole trimmed name must consist of Unicode letters, whitespace, apostrophes or
        // hyphens.
        if (!Regex.IsMatch(fiscalName, @"^[\p{L}\s'-]+$"))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "FiscalName",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_FISCAL_NAME_CAN_ONLY_CONTAIN_LETTERS_SPACES_APOSTROPHES_HYPHENS)
            });
        }

        // The name is split on the space character only, with empty entries dropped. So "Jose
        // Ruiz" gives two parts, while a tab does not separate parts.
        var nameParts = fiscalName.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        // At least two parts are required: a first name and at least one surname.
        if (nameParts.Length < 2)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "FiscalName",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_FISCAL_NAME_MUST_HAVE_AT_LEAST_ONE_FIRST_NAME_AND_ONE_LAST_NAMES)
            });
        }

        // Every part needs at least three characters, so "Jose Li" fails because of "Li".
        if (nameParts.Any(n => n.Length < 3))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "FiscalName",
                MessageText = Localize.Text(Msg.MSG_CUSTOMER_FISCAL_NAME_OR_LAST_NAME_MUST_HAVE_MIN_3_CHARACTERS)
            });
        }
    }
}
