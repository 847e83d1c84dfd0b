/*
 * Supplies the shared library's user-facing texts through ICommonMessages. Each property looks up
 * one resource key with Localize.Text, so callers that only see the interface get error messages
 * and filter labels from this application's resources. Every Err_ property reads a key from
 * Res.Msg and every UI_ property reads one from Res.Common. No text is stored, and each read calls
 * Localize.Text again, so the caller gets whatever it returns at that moment.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Common.Localization
{
    /// <summary>
    /// Holds no state, so one instance can serve every caller. A member added to ICommonMessages
    /// needs a matching property here that follows the same key lookup.
    /// </summary>
    public class CALVILIOCommonMessages : ICommonMessages
    {
        public string Err_CannotStartProcess
        {
            get { return Localize.Text(Res.Msg.MSG_CANNOT_START_PROCESS); }
        }

        public string Err_ProcessTimeout
        {
            get { return Localize.Text(Res.Msg.MSG_PROCESS_TIMEOUT); }
        }

        public string Err_InvalidFormat
        {
            get { return Localize.Text(Res.Msg.MSG_INVALID_FORMAT); }
        }

        public string Err_InvalidColumnValue
        {
            get { return Localize.Text(Res.Msg.MSG_INVALID_COLUMN_VALUE); }
        }

        public string Err_InvalidValue
        {
            get { return Localize.Text(Res.Msg.MSG_INVALID_VALUE); }
        }

        public string UI_RemoveFilter
        {
            get { return Localize.Text(Res.Common.CMN_REMOVE_FILTER); }
        }

        /// <summary>
        /// This property and the next give the two messages for an incomplete filter row: one when
        /// no column is chosen, one when no condition is chosen.
        /// </summary>
        public string Err_MustSelectTheFilterColumn
        {
            get { return Localize.Text(Res.Msg.MSG_MUST_SELECT_THE_FILTER_COLUMN); }
        }

        public string Err_MustSelectTheFilterCondition
        {
            get { return Localize.Text(Res.Msg.MSG_MUST_SELECT_THE_FILTER_CONDITION); }
        }
        
        public string UI_Yes
        {
            get { return Localize.Text(Res.Common.YES_BTN); }
        }

        public string UI_No
        {
            get { return Localize.Text(Res.Common.NO_BTN); }
        }

        /// <summary>
        /// The seven UI_Filter properties starting here each return one condition label, and each
        /// maps to its own CMN_FILTER_ key.
        /// </summary>
        public string UI_FilterContains
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_CONTAINS); }
        }

        public string UI_FilterIsEqualTo
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_EQUAL_TO); }
        }

        public string UI_FilterIsGreaterThan
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_GREATER_THAN); }
        }

        public string UI_FilterIsLessThan
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_LESS_THAN); }
        }

        public string UI_FilterIsNotEqualTo
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_NOT_EQUAL_TO); }
        }

        public string UI_FilterIsNotNullOrEmpty
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_NOT_NULL_OR_EMPTY); }
        }

        public string UI_FilterIsNullOrEmpty
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_IS_NULL_OR_EMPTY); }
        }

        /// <summary>
        /// The two properties after this one return the localized CMN_TRUE_REPRESENTATIONS and
        /// CMN_FALSE_REPRESENTATIONS texts; what those texts contain comes only from the resources.
        /// </summary>
        public string Err_CannotConvertTextToBooleanValue
        {
            get { return Localize.Text(Res.Msg.MSG_CANNOT_CONVERT_TEXT_TO_BOOLEAN_VALUE); }
        }

        public string UI_TrueRepresentations
        {
            get { return Localize.Text(Res.Common.CMN_TRUE_REPRESENTATIONS); }
        }

        public string UI_FalseRepresentations
        {
            get { return Localize.Text(Res.Common.CMN_FALSE_REPRESENTATIONS); }
        }

        public string UI_FilterOptions
        {
            get { return Localize.Text(Res.Common.CMN_FILTER_OPTIONS); }
        }

        public string UI_AddFilter
        {
            get { return Localize.Text(Res.Common.CMN_ADD_FILTER); }
        }

        public string UI_RemoveAllFilters
        {
            get { return Localize.Text(Res.Common.CMN_REMOVE_ALL_FILTERS); }
        }

        public string UI_ApplyFilter
        {
            get { return Localize.Text(Res.Common.CMN_APPLY_FILTER); }
        }

        public string UI_ShowFilter
        {
            get { return Localize.Text(Res.Common.CMN_SHOW_FILTER); }
        }

        public string UI_HideFilter
        {
            get { return Localize.Text(Res.Common.CMN_HIDE_FILTER); }
        }

        public string UI_TextFilterDescription
        {
            get { return Localize.Text(Res.Common.CMN_TEXT_FILTER_DESCRIPTION); }
        }

        public string UI_TextFilterEmpty
        {
            get { return Localize.Text(Res.Common.CMN_TEXT_FILTER_EMPTY); }
        }

        /// <summary>
        /// UI_Error and UI_Warning, like UI_Yes and UI_No, read Res.Common keys without the CMN_
        /// prefix that the other labels here use.
        /// </summary>
        public string UI_Error
        {
            get { return Localize.Text(Res.Common.ERROR); }
        }

        public string UI_Warning
        {
            get { return Localize.Text(Res.Common.WARNING); }
        }
    }
}
