/*
 * Builds the stock button layouts for four terminal kinds: phone, tablet, web terminal and a
 * retail variant of the web terminal. Every method follows the same sequence. It creates the
 * concrete profile with a localized name, sets grid sizes where the type has them, then hands four
 * GUID lists to SetActions in the order select-location, quick, common, other. The grid must be in
 * place before SetActions, because the tablet type computes its required list lengths from the
 * grid at call time. The methods share no state, and each list is a new array built inside the
 * call.
 */
using System;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Domain.Display
{
    /// <summary>
    /// Factory for the built-in button layouts, one per device kind. Each call builds a new,
    /// unsaved profile, so callers can change or persist it without affecting other calls. Inside
    /// every action list, position is the button's place on screen, so reordering entries moves
    /// buttons.
    /// </summary>
    public static class DefaultDisplayProfiles
    {
        #region Static Methods

        /// <summary>
        /// Builds the phone layout. The smartphone profile only accepts exactly 4 quick actions,
        /// any number of common actions, and empty select-location and other lists. Changing the
        /// quick list to any other length makes SetActions fail its precondition.
        /// </summary>
        public static ActionDisplayProfile CreateSmartphone()
        {
            // The name is resolved through Localize at creation time, so it follows the culture
            // active when this runs, not when the profile is later displayed.
            var displayProfile = new SmartphoneActionDisplayProfile()
            {
                Name = Localize.Text(Const.DEFAULT_DATA_LOADER_SMARTPHONE_DISPLAY_PROFILE)
            };

            // Arguments are positional: select-location, quick, common, other. The two empty
            // arrays are required, because SmartphoneActionDisplayProfile rejects any entry in
            // those lists.
            displayProfile.SetActions(
                #region Select Location Actions

                new Guid[0],

                #endregion
                #region Quick Actions

                new[]
                {
                    new Guid("{EF584278-F107-4548-80C2-C453C3FB9689}"),
                    new Guid("{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}"),
                    new Guid("{13950A43-E575-44B8-ACA4-B3006A4ED02F}"),
                    new Guid("{FC577191-A91E-42AB-B356-6FABFE67936E}")
                },

                #endregion
                #region Common Actions

                new[]
                {
                    new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}"),
                    new Guid("{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}"),
                    new Guid("{AD91CF02-260C-4BBF-997B-B41D08214370}"),
                    new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}"),
                    new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{B76DF138-9C30-497E-A24E-A8DD20D82759}"),
                    new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                    new Guid("{C707EF14-BB93-46DC-9163-701494C156E1}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{3208E642-C860-4241-8F84-08CABB99C3E2}"),
                    new Guid("{3BE28070-2151-4be5-802E-BE23F849BC3D}"),
                    new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                    new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                    new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                    new Guid("{9DD6685F-846C-442C-A287-E71CDC9A4EFD}"),
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                    new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                    new Guid("{B2F5FA79-FFB0-4049-8745-38CFB4865FDA}"),
                    new Guid("{170826AA-CC6A-4A8B-B41B-BFBE35B425E5}")
                },

                #endregion
                #region Other Actions

                new Guid[0]);

                #endregion

            // At this point the profile's quick and common lists are the 4-entry and 24-entry
            // arrays built above, because SmartphoneActionDisplayProfile.SetActions keeps them by
            // reference. Its select-location and other lists are fresh empty sequences rather than
            // the empty arrays passed in. No grid size is set, since the phone type exposes none.
            // NumberOfTicketLines stays at the constructor value of 1, and any later value must be
            // between 1 and 5 or the setter's Check.Require fails. Only the quick count is
            // checked, so entries can be added to or removed from the common list without breaking
            // the call.
            return displayProfile;
        }

        /// <summary>
        /// Builds the tablet layout on a 4 x 10 grid. TabletActionDisplayProfile checks list
        /// lengths against the grid: quick = columns - 2 = 8, and common = columns * (rows - 1) =
        /// 10 * 3 = 30.
        /// </summary>
        public static ActionDisplayProfile CreateTablet()
        {
            // The constructor already applies a 4 x 10 grid and fills the lists with placeholder
            // buttons. The explicit size below keeps this layout fixed even if those constructor
            // defaults change.
            var displayProfile = new TabletActionDisplayProfile()
            {
                Name = Localize.Text(Const.DEFAULT_DATA_LOADER_TABLET_DISPLAY_PROFILE)
            };

            // Rows and columns must be set before SetActions, because SetActions reads them to
            // compute the lengths it requires. If the grid is changed here, the quick and common
            // lists must be resized to match, or the length checks throw.
            displayProfile.MainViewActionButtonRows = 4;
            // With these values GetQuickActionsRequiredLength returns 10 - 2 = 8 and
            // GetCommonActionsRequiredLength returns 10 * (4 - 1) = 30, which matches the 8 quick
            // and 30 common entries below. As a worked change, 5 rows would raise the common
            // requirement to 10 * 4 = 40. A grid of 12 columns and 4 rows would need 10 quick and
            // 36 common entries. The checks compare counts only, so repeated GUIDs pass, such as
            // 9EA742D8 at common positions 2 and 6 and 7A96A1ED at positions 3 and 13.
            displayProfile.MainViewActionButtonColumns = 10;

            // The 30 common entries end with five copies of the GUID that GetNullButtonArray uses
            // as its filler. Those copies pad the list to the exact length required for a 4 x 10
            // grid.
            displayProfile.SetActions(
                #region Select Location Actions

                new Guid[0],

                #endregion
                #region Quick Actions

                new[]
                {
                    new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"),
                    new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                    new Guid("{EF584278-F107-4548-80C2-C453C3FB9689}"),
                    new Guid("{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}"),
                    new Guid("{13950A43-E575-44B8-ACA4-B3006A4ED02F}"),
                    new Guid("{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}"),
                    new Guid("{AD91CF02-260C-4BBF-997B-B41D08214370}"),
                    new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}")
                },

                #endregion
                #region Common Actions

                new[]
                {
                    new Guid("{FC577191-A91E-42AB-B356-6FABFE67936E}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}"),
                    new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{B76DF138-9C30-497E-A24E-A8DD20D82759}"),
                    new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                    new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                    new Guid("{C707EF14-BB93-46DC-9163-701494C156E1}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{3208E642-C860-4241-8F84-08CABB99C3E2}"),
                    new Guid("{3BE28070-2151-4be5-802E-BE23F849BC3D}"),
                    new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                    new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                    new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                    new Guid("{9DD6685F-846C-442C-A287-E71CDC9A4EFD}"),
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                    new Guid("{B2F5FA79-FFB0-4049-8745-38CFB4865FDA}"),
                    new Guid("{170826AA-CC6A-4A8B-B41B-BFBE35B425E5}"),
                    new Guid("{9B57AA77-7E1D-48AF-9208-053E6FD4BABD}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}")
                },

                #endregion
                #region Other Actions

                new Guid[0]);

                #endregion

            // SetActions has now replaced the constructor's placeholder arrays with the 8-entry
            // and 30-entry arrays above, which it keeps by reference, and has set select-location
            // and other to empty sequences. The five trailing filler entries hold the same value
            // GetNullButtonArray produces. Common positions 26 to 30 therefore match what a
            // freshly constructed tablet profile holds in every common cell. Tablet quick
            // positions 3 to 5 reuse the phone's first three quick GUIDs, but in different slots,
            // so a change to one layout does not carry over to the other.
            return displayProfile;
        }

        /// <summary>
        /// Builds the web terminal layout. It is the only default here with a non-empty
        /// select-location list, sized on its own 3 x 10 grid, separate from the 9 x 10 main view.
        /// </summary>
        public static ActionDisplayProfile CreateWebPos()
        {
            // The shown code does not include the length rules for WebPosActionDisplayProfile.
            // Keep each list's length in step with the grid values set below when editing.
            var displayProfile = new WebPosActionDisplayProfile()
            {
                Name = Localize.Text(Const.DEFAULT_DATA_LOADER_WEB_POS_DISPLAY_PROFILE)
            };

            // Main view grid is 9 rows by 10 columns, so 90 cells.
            displayProfile.MainViewActionButtonRows = 9;
            // The 80 common entries below equal 10 * (9 - 1), the same product the tablet type
            // requires for its common list. The 9 quick entries are one less than the column
            // count, 10 - 1 = 9, rather than the tablet's columns - 2. Together the common entries
            // leave 90 - 80 = 10 main-view cells, one row of ten, outside the common list.
            displayProfile.MainViewActionButtonColumns = 10;
            // Select-location grid is 3 x 10 = 30 cells, which matches the 30 entries in the first
            // list below.
            displayProfile.SelectSaleLocationViewActionButtonRows = 3;
            // Counting the 30 select-location entries in groups of ten to match these columns, the
            // first group has filler at entries 6 to 9 and A7131F37 in tenth place. The common
            // list likewise puts A7131F37 tenth, right after its first run of filler. The last ten
            // select-location entries are the same GUIDs, in the same order, as common entries 71
            // to 80, so editing one of those rows usually means editing its twin.
            // CreateWebPosForRetail instead sets both select-location sizes to 0 and passes an
            // empty list, pairing a zero grid with zero entries.
            displayProfile.SelectSaleLocationViewActionButtonColumns = 10;

            // Repeated entries of the filler GUID keep later buttons in fixed grid positions.
            // Removing one shifts every following button one cell earlier.
            displayProfile.SetActions(
                #region Select Location Actions

                new[]
                {
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{55956D5D-BA8D-4B16-927A-2EE915FFF4DE}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{40B42EB9-FDA8-4A01-BBA0-87CD8649D877}"),
                    new Guid("{E9787D07-31B9-48B1-986F-181D1912FD5B}"),
                    new Guid("{6CF7246B-257C-445F-9FB2-17FBE916DDEA}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{5232C142-714F-41D6-BA24-038BDC0A79A0}"),
                    new Guid("{46AFB238-6736-42ed-BF62-C48755AA364F}"),
                    new Guid("{1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9}"),
                    new Guid("{13BF4579-2370-4448-A0C6-3F867E0BE0A3}"),
                    new Guid("{BF6ADBEA-FA4E-426e-9E78-39186202E3A0}"),
                    new Guid("{80EF3CF7-B923-437f-9B3B-85313A02F33A}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{04F99D74-8CE1-4825-9730-8AC526C43045}"),
                    new Guid("{312577B3-7E04-4291-A17A-39C17901F810}"),
                    new Guid("{63F310FF-7719-4fc1-93D3-DB06449C88B6}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}")
                },

                #endregion
                #region Quick Actions

                new[]
                {
                    new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"),
                    new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                    new Guid("{EF584278-F107-4548-80C2-C453C3FB9689}"),
                    new Guid("{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}"),
                    new Guid("{13950A43-E575-44B8-ACA4-B3006A4ED02F}"),
                    new Guid("{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}"),
                    new Guid("{AD91CF02-260C-4BBF-997B-B41D08214370}"),
                    new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}"),
                    new Guid("{6BD07A93-79F9-4d78-A82B-1A6009543E79}")
                },

                #endregion
                #region Common Actions

                new[]
                {
                    new Guid("{8E699A70-0F23-4228-A9C1-4B7C786FB9D4}"),
                    new Guid("{37760ED5-D867-4B34-AC4B-655C27D9191B}"),
                    new Guid("{926568E6-AC18-4831-837F-11E983035389}"),
                    new Guid("{CF7EDD5A-C072-425A-BA50-DA59A8CF0FD5}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{A8DC8D02-3D4E-4836-81D5-6814CE1B0D9A}"),
                    new Guid("{F3AF946D-3941-4E38-8FBE-5BE2C2C6FCE4}"),
                    new Guid("{E40C290C-685D-4A2F-B616-691F13500409}"),
                    new Guid("{70CA4472-2B93-4152-8A51-0E7855B7460B}"),
                    new Guid("{4C9F8A93-76D2-4330-8E4C-7696FB8260C3}"),
                    new Guid("{3C3DAD56-0EA8-4D6D-B0EA-ABCCD1232D51}"),
                    new Guid("{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}"),
                    new Guid("{5B2F43B0-447E-41EB-B651-937557D7101C}"),
                    new Guid("{9BC84CE2-FCD8-482B-A1C0-9D0772DE139B}"),
                    new Guid("{F87600DF-2224-448D-9E5F-0630B1CE2B2C}"),
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{C707EF14-BB93-46DC-9163-701494C156E1}"),
                    new Guid("{97CAA18E-85F9-4297-987A-3A9C2C787F81}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{BF6ADBEA-FA4E-426e-9E78-39186202E3A0}"),
                    new Guid("{D8CD73B8-B320-44B8-8546-D9E018A2865F}"),
                    new Guid("{80EF3CF7-B923-437f-9B3B-85313A02F33A}"),
                    new Guid("{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}"),
                    new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                    new Guid("{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}"),
                    new Guid("{B7F6C3FE-33C4-47A9-BA8B-5B6074131FFC}"),
                    new Guid("{0613E5B0-B628-45d3-8EF4-54D214388CD9}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{035D009E-9C93-41EC-A3EC-CE72D615A98B}"),
                    new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                    new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                    new Guid("{13BF4579-2370-4448-A0C6-3F867E0BE0A3}"),
                    new Guid("{40B42EB9-FDA8-4A01-BBA0-87CD8649D877}"),
                    new Guid("{2CE80FB1-CD8B-431D-8046-84B0D00598D7}"),
                    new Guid("{E9787D07-31B9-48B1-986F-181D1912FD5B}"),
                    new Guid("{6CF7246B-257C-445F-9FB2-17FBE916DDEA}"),
                    new Guid("{1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9}"),
                    new Guid("{170826AA-CC6A-4A8B-B41B-BFBE35B425E5}"),
                    new Guid("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}"),
                    new Guid("{5989BD8E-3B73-461B-B56B-442AB021196D}"),
                    new Guid("{3BE28070-2151-4be5-802E-BE23F849BC3D}"),
                    new Guid("{CE626EC3-8F35-4572-9C29-F0A08B04DEF4}"),
                    new Guid("{E920F2EB-848E-4BA1-8C5D-67C1EC239F49}"),
                    new Guid("{00C659B0-5235-47A3-ACE8-3F323EA244F2}"),
                    new Guid("{D007E3C7-3E65-4ADF-940C-E0E3C2881841}"),
                    new Guid("{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}"),
                    new Guid("{FF2C06C1-6219-4455-872A-3D0AF324D84E}"),
                    new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                    new Guid("{3208E642-C860-4241-8F84-08CABB99C3E2}"),
                    new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{46AFB238-6736-42ed-BF62-C48755AA364F}"),
                    new Guid("{5232C142-714F-41D6-BA24-038BDC0A79A0}"),
                    new Guid("{55956D5D-BA8D-4B16-927A-2EE915FFF4DE}"),
                    new Guid("{B2F5FA79-FFB0-4049-8745-38CFB4865FDA}"),
                    new Guid("{B76DF138-9C30-497E-A24E-A8DD20D82759}"),
                    new Guid("{9DD6685F-846C-442C-A287-E71CDC9A4EFD}"),
                    new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                    new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                    new Guid("{FC577191-A91E-42AB-B356-6FABFE67936E}"),
                    new Guid("{345E638C-0587-40A4-8183-FC396F52BA66}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{04F99D74-8CE1-4825-9730-8AC526C43045}"),
                    new Guid("{312577B3-7E04-4291-A17A-39C17901F810}"),
                    new Guid("{63F310FF-7719-4fc1-93D3-DB06449C88B6}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}")
                },

                #endregion
                #region Other Actions

                new Guid[0]
                #endregion
                );

            // The returned profile has not been persisted; saving it is left to the caller.
            return displayProfile;
        }

        /// <summary>
        /// Retorna un displayProfile de tipo WebPos orientado a Retail.
        /// </summary>
        public static ActionDisplayProfile CreateWebPosForRetail()
        {
            // The grid is set in the object initializer, so it is in place before SetActions runs,
            // which keeps any length checks against the grid correct.
            var displayProfile = new WebPosActionDisplayProfile
            {
                Name = Localize.Text(Const.DEFAULT_DATA_LOADER_WEB_POS_DISPLAY_PROFILE),
                MainViewActionButtonRows = 5,
                MainViewActionButtonColumns = 12,
                SelectSaleLocationViewActionButtonRows = 0,
                SelectSaleLocationViewActionButtonColumns = 0
            };

            // Named arguments make the list order explicit here, unlike the positional calls
            // above. The filler GUID again pads gaps so each button lands in its intended cell.
            displayProfile.SetActions(
                selectLocationActions: new Guid[0],
                quickActions: new[]
                {
                        new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"),
                        new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}"),
                        new Guid("{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}"),
                        new Guid("{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}"),
                        new Guid("{763C4F6E-3BC3-4BE5-A94F-7B1F355D0260}"),
                        new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                        new Guid("{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}"),
                        new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                        new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                        new Guid("{9BC84CE2-FCD8-482B-A1C0-9D0772DE139B}"),
                        new Guid("{D0A15D1B-76E7-4D0D-A634-F05E9D742900}")
                },
                commonActions: new[]
                {
                        new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                        new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                        new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                        new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                        new Guid("{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                        new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                        new Guid("{B7F6C3FE-33C4-47A9-BA8B-5B6074131FFC}"),
                        new Guid("{312577B3-7E04-4291-A17A-39C17901F810}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                        new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                        new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                        new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                        new Guid("{345E638C-0587-40A4-8183-FC396F52BA66}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                        new Guid("{0613E5B0-B628-45d3-8EF4-54D214388CD9}"),
                        new Guid("{CF7EDD5A-C072-425A-BA50-DA59A8CF0FD5}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                        new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                        new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                        new Guid("{37760ED5-D867-4B34-AC4B-655C27D9191B}"),
                        new Guid("{FF2C06C1-6219-4455-872A-3D0AF324D84E}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{5989BD8E-3B73-461B-B56B-442AB021196D}"),
                        new Guid("{CE626EC3-8F35-4572-9C29-F0A08B04DEF4}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                        new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}"),
                        new Guid("{63F310FF-7719-4fc1-93D3-DB06449C88B6}")
                },
                otherActions: new Guid[0]
            );

            // The retail layout's 11 quick and 48 common entries follow the same arithmetic as
            // CreateWebPos on its 5 x 12 grid: 12 - 1 = 11 and 12 * (5 - 1) = 48. Twenty of the 48
            // common entries are the filler GUID, so 28 place real actions. The name comes from
            // the same resource key as CreateWebPos, DEFAULT_DATA_LOADER_WEB_POS_DISPLAY_PROFILE,
            // so both profiles carry identical names. Only their grids and action lists tell them
            // apart.
            return displayProfile;
        }
        #endregion
    }
}
