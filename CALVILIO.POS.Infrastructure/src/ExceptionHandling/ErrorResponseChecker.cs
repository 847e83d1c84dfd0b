/*
 * Non-error messages, and null, pass through without effect. Each listed ErrorMessage type is
 * turned into one exception that carries its message and any identifiers or codes. The type is
 * compared exactly, so a subclass of a listed error does not match and reaches the generic
 * exception at the end.
 */
using System;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.ExceptionHandling
{
	/// <summary>
	/// "Traduce" una respuesta recibida del Bus en la excepción correspondiente según el tipo de mensaje. 
	/// </summary>
	public static class ErrorResponseChecker
	{
		public static void ThrowIfError(AbstractMessage error)
		{
			if (!(error is ErrorMessage))
				return;

			// GetType gives the exact runtime type, which each check compares by equality rather
			// than by assignability.
			var errorType = error.GetType();

			if (errorType == typeof(ServerError))
				throw new ServerException(error.As<ServerError>().Message);

			if (errorType == typeof(DomainError))
				throw new OperationException(error.As<DomainError>().Message);

			if (errorType == typeof(PrintError))
				throw new PrintException(error.As<PrintError>().Message);

			if (errorType == typeof(VersionCompatibilityError))
				throw new VersionCompatibilityException(error.As<VersionCompatibilityError>().Message);

			// The license exception also keeps the error's ErrorType, so callers can tell license
			// failures apart.
			if (errorType == typeof(LicenseError))
				throw new LicenseException(error.As<LicenseError>().Message, error.As<LicenseError>().ErrorType);

			// Both the local and the global ticket identifiers are forwarded, so the ticket can be
			// located either way.
			if (errorType == typeof(TicketNotFoundError))
				throw new TicketNotFoundException(error.As<TicketNotFoundError>().TicketId, error.As<TicketNotFoundError>().TicketGlobalId, error.As<TicketNotFoundError>().Message);

			// Carries the ticket id together with the line's local and global ids.
			if (errorType == typeof(TicketLineNotFoundError))
				throw new TicketLineNotFoundException(error.As<TicketLineNotFoundError>().TicketId, error.As<TicketLineNotFoundError>().TicketLineId, error.As<TicketLineNotFoundError>().TicketLineGlobalId, error.As<TicketLineNotFoundError>().Message);

			if (errorType == typeof(TicketSynchronizationError))
				throw new TicketSynchronizationException(error.As<TicketSynchronizationError>().TicketId, error.As<TicketSynchronizationError>().Message);

			// Keeps the offending line's status as well as its id.
			if (errorType == typeof(InvalidTicketLineStateError))
				throw new InvalidTicketLineStateException(error.As<InvalidTicketLineStateError>().LineId, error.As<InvalidTicketLineStateError>().LineStatus, error.As<InvalidTicketLineStateError>().Message);

			if (errorType == typeof(InvalidPaymentError))
				throw new InvalidPaymentException(error.As<InvalidPaymentError>().Message);

			if (errorType == typeof(EmptyTicketError))
				throw new EmptyTicketException(error.As<EmptyTicketError>().TicketId, error.As<EmptyTicketError>().Message);

			if (errorType == typeof(InvalidPriceListError))
				throw new InvalidPriceListException(error.As<InvalidPriceListError>().Message);

			if (errorType == typeof(FrozenTicketError))
				throw new FrozenTicketException(error.As<FrozenTicketError>().TicketId, error.As<FrozenTicketError>().Message);

			if (errorType == typeof(FrozenPaymentsError))
				throw new FrozenPaymentsException(error.As<FrozenPaymentsError>().Message);

			if (errorType == typeof(FrozenSalesOrderError))
				throw new FrozenSalesOrderException(error.As<FrozenSalesOrderError>().OrderId, error.As<FrozenSalesOrderError>().Message);

			if (errorType == typeof(FrozenDeliveryNoteError))
				throw new FrozenDeliveryNoteException(error.As<FrozenDeliveryNoteError>().NoteId, error.As<FrozenDeliveryNoteError>().Message);

			if (errorType == typeof(InvalidCustomerCifError))
				throw new InvalidCustomerCifException(error.As<InvalidCustomerCifError>().Message);

			if (errorType == typeof(ExcelIntegrationError))
				throw new ExcelIntegrationException(error.As<ExcelIntegrationError>().Message);

			if (errorType == typeof(ProductNotAvailableError))
				throw new ProductNotAvailableException(error.As<ProductNotAvailableError>().Message);
			
			// The sync exception keeps the numeric or coded reason from the message.
			if (errorType == typeof(SyncError))
				throw new SyncException(error.As<SyncError>().Code, error.As<SyncError>().Message);

			if(errorType == typeof(DeliveryNoteNotFoundError))
				throw new DeliveryNoteNotFoundException(error.As<DeliveryNoteNotFoundError>().NoteId, error.As<DeliveryNoteNotFoundError>().Message);

			// Any other ErrorMessage type ends here, and its type name is included in the message.
			throw new Exception("Error de tipo desconocido: {0}".F(errorType.Name));
		}
	}
}
