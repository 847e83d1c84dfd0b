// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable UnusedType.Global
// ReSharper disable UnusedMemberInSuper.Global

namespace CALVILIO.Common
{
    /// <summary>
    /// Read-only text properties with no behaviour of their own; the Err_ members are named as
    /// error messages and the UI_ members as interface labels, and each implementation supplies the
    /// actual wording.
    /// </summary>
    public interface ICommonMessages
    {
        string Err_CannotStartProcess { get; }
        string Err_ProcessTimeout { get; }
        string Err_InvalidFormat { get; }
        string Err_InvalidColumnValue { get; }
        string Err_InvalidValue { get; }
        string UI_RemoveFilter { get; }
        string Err_MustSelectTheFilterColumn { get; }
        string Err_MustSelectTheFilterCondition { get; }
        string UI_Yes { get; }
        string UI_No { get; }
        string UI_FilterContains { get; }
        string UI_FilterIsEqualTo { get; }
        string UI_FilterIsGreaterThan { get; }
        string UI_FilterIsLessThan { get; }
        string UI_FilterIsNotEqualTo { get; }
        string UI_FilterIsNotNullOrEmpty { get; }
        string UI_FilterIsNullOrEmpty { get; }
        string Err_CannotConvertTextToBooleanValue { get; }
        /// <summary>
        /// Each of these is a single string; the interface itself does not define how several
        /// representations are separated inside it.
        /// </summary>
        string UI_TrueRepresentations { get; }
        string UI_FalseRepresentations { get; }
        string UI_FilterOptions { get; }
        string UI_AddFilter { get; }
        string UI_RemoveAllFilters { get; }
        string UI_ApplyFilter { get; }
        string UI_ShowFilter { get; }
        string UI_HideFilter { get; }
        string UI_TextFilterDescription { get; }
        string UI_TextFilterEmpty { get; }
        string UI_Error { get; }
        string UI_Warning { get; }
    }

    /// <summary>
    /// Gives an object an integer Id that callers can read but not set through this interface.
    /// </summary>
    public interface IWithIdentity
    {
        int Id { get; }
    }
}
