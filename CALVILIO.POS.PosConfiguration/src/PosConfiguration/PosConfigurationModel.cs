/*
 * Holds the choices for a point-of-sale configuration: the POS entries, languages and skins to
 * choose from, and the current selections. The constructor sets every value once. Afterwards, only
 * the Set and Select methods change the language, skin, exit password and selected POS, while the
 * lists keep what the constructor gave them.
 */
using System;
using CALVILIO.UI.SkinnableControls;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public class PosConfigurationModel
    {
        public PosConfigurationModel(PosInListDTO[] posList, PosInListDTO selectedPos, string[] availableLanguages, string language, bool isServer, SkinInfo skin, String exitPassword)
        {
            // An empty list passes this check, since All returns true when there are no entries; a
            // null list throws before Check.Require is reached.
            Check.Require(posList.All(x => x.Type == CALVILIO.POS.Common.Restaurant.PosType.POS), "Los puntos de venta sólo pueden ser de tipo POS");

            PosList = posList;
            AvailableLanguages = availableLanguages;
            DefaultLanguage = language;
            IsServer = isServer;
            this.ExitPassword = exitPassword;
            DefaultSkin = skin;
            // Nothing checks that selectedPos is one of the entries in posList.
            SelectedPos = selectedPos;
            // The skins are read once here, so skins that SkinManager offers later are not seen by
            // this model.
            AvailableSkins = AllSkins;
        }

        #region Propiedades

        public string[] AvailableLanguages
        {
            get; 
            private set;
        }

        public SkinInfo[] AvailableSkins
        {
            get; 
            private set;
        }

        public string DefaultLanguage
        {
            get; 
            private set;
        }

        public bool IsServer
        {
            get; 
            private set;
        }

        public PosInListDTO[] PosList
        { 
            get; 
            private set;
        }

        public SkinInfo DefaultSkin
        {
            get; 
            private set;
        }

        public String ExitPassword { get; private set; }

        public PosInListDTO SelectedPos
        {
            get;
            private set;
        }
        #endregion Propiedades

        #region Metodos Públicos

        /// <summary>
        /// The value is not checked against AvailableSkins.
        /// </summary>
        public void SetDefaultSkin(SkinInfo value)
        {
            DefaultSkin = value;
        }

        public void SetDefaultLanguage(String language)
        {
            DefaultLanguage = language;
        }

        public void SetExitPassword(String password)
        {
            ExitPassword = password;
        }

        /// <summary>
        /// Any entry is accepted, including one outside PosList, and the PosType check made in the
        /// constructor is not repeated here.
        /// </summary>
        public void SelectPos(PosInListDTO pos)
        {
            SelectedPos = pos;
        }
        #endregion Metodos Públicos

        #region Metodos Privados
       
        /// <summary>
        /// Each read calls SkinManager.GetAllSkins again and builds a new array.
        /// </summary>
        private SkinInfo[] AllSkins
        {
            get
            {
                return SkinManager.GetAllSkins().ToArray();
            }
        }
        #endregion Metodos Privados
    }
}
