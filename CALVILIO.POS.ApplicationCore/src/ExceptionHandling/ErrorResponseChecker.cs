/*
 * Turns an error reply from the message bus into a typed exception, and does nothing for any other
 * message. Each recognised error subtype is thrown as its matching exception, carrying the error's
 * message and, where the error has them, its ticket, line, order or note identifiers or its
 * license error type. Matching is by exact runtime type, so a subclass of a listed error, or an
 * ErrorMessage of an unlisted type, returns without throwing.
 */
using System;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.ApplicationCore.ExceptionHandling
{
    public static class ErrorResponseChecker
    {
        public static void ThrowIfError(AbstractMessage error)
        {
            // A null message also returns here, because a null reference is never "is
            // ErrorMessage".
            if (!(error is ErrorMessage)) { return; }

            // The comparisons below use the concrete type rather than "is", so a type derived from
            // ServerError does not match the ServerError branch.
            Type type = error.GetType();

            if (type == typeof(ServerError)) { throw new ServerException(error.As<ServerError>().Message); }
            if (type == typeof(DomainError)) { throw new OperationException(error.As<DomainError>().Message); }
            if (type == typeof(PrintError)) { throw new PrintException(error.As<PrintError>().Message); }
            if (type == typeof(VersionCompatibilityError)) { throw new VersionCompatibilityException(error.As<VersionCompatibilityError>().Message); }
            // A license error keeps its ErrorType alongside the text so the exception still says
            // what kind of license failure occurred.
            if (type == typeof(LicenseError)) { throw new LicenseException(error.As<LicenseError>().Message, error.As<LicenseError>().ErrorType); }
            if (type == typeof(TicketNotFoundError)) { throw new TicketNotFoundException(error.As<TicketNotFoundError>().TicketId, error.As<TicketNotFoundError>().TicketGlobalId, error.As<TicketNotFoundError>().Message); }
            // A missing line is reported with its ticket id as well as the line's own local and
            // global ids.
            if (type == typeof(TicketLineNotFoundError)) { throw new TicketLineNotFoundException(error.As<TicketLineNotFoundError>().TicketId,error.As<TicketLineNotFoundError>().TicketLineId, error.As<TicketLineNotFoundError>().TicketLineGlobalId, error.As<TicketLineNotFoundError>().Message); }
            if (type == typeof(TicketSynchronizationError)) { throw new TicketSynchronizationException(error.As<TicketSynchronizationError>().TicketId, error.As<TicketSynchronizationError>().Message); }
            if (type == typeof(InvalidPaymentError)) { throw new InvalidPaymentException(error.As<InvalidPaymentError>().Message); }
            if (type == typeof(EmptyTicketError)) { throw new EmptyTicketException(error.As<EmptyTicketError>().TicketId, error.As<EmptyTicketError>().Message); }
            if (type == typeof(InvalidPriceListError)) { throw new InvalidPriceListException(error.As<InvalidPriceListError>().Message); }
            if (type == typeof(FrozenTicketError)) { throw new FrozenTicketException(error.As<FrozenTicketError>().TicketId, error.As<FrozenTicketError>().Message); }
            if (type == typeof(FrozenPaymentsError)) { throw new FrozenPaymentsException(error.As<FrozenPaymentsError>().Message); }
            if (type == typeof(FrozenSalesOrderError)) { throw new FrozenSalesOrderException(error.As<FrozenSalesOrderError>().OrderId, error.As<FrozenSalesOrderError>().Message); }
            if (type == typeof(FrozenDeliveryNoteError)) { throw new FrozenDeliveryNoteException(error.As<FrozenDeliveryNoteError>().NoteId, error.As<FrozenDeliveryNoteError>().Message); }
            if (type == typeof(InvalidAppointmentStatusError)) { throw new InvalidAppointmentStatusException(error.As<InvalidAppointmentStatusError>().Message); }
            if (type == typeof(InvalidCustomerCifError)) { throw new InvalidCustomerCifException(error.As<InvalidCustomerCifError>().Message); }
        }
    }
}
