namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Representa los estados posibles de una Transferencia.
/// </summary>
public enum TransferState
{
    /// <summary>
    /// Transferencia Borrador.
    /// </summary>
    [LocalizableDescription("ENUM_TRANSFER_STATE_DRAFT")]
    Draft,

    /// <summary>
    /// Transferencia Enviada.
    /// </summary>
    [LocalizableDescription("ENUM_TRANSFER_STATE_SENT")]
    Sent,

    /// <summary>
    /// Transferencia Recibida.
    /// </summary>
    [LocalizableDescription("ENUM_TRANSFER_STATE_RECEIVED")]
    Received,
}
