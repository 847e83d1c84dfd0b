using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// Knows the skins, which one the user chose (kept in a file in the user's application data)
    /// and which one is loaded now.
    /// </summary>
    public static class SkinManager
    {
        private static readonly Skin[] Skins = { new Skin("Default_Light", false), new Skin("Default_Dark", true) };
        private static readonly Lazy<SkinInfo[]> SkinInfos = new Lazy<SkinInfo[]>(() => Skins.Select(x => new SkinInfo(x.Name, x.CreatePreview())).ToArray());
        private static Skin currentSkin;

        private static string SelectedSkinFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CALVILIO", "SelectedSkin.txt"); }
        }

        /// <summary>
        /// The loaded skin; until LoadSkin is called, the one the user chose.
        /// </summary>
        public static Skin CurrentSkin
        {
            get { return currentSkin ?? (currentSkin = Find(GetSelectedSkinName())); }
        }

        /// <summary>
        /// A new list on each call, holding the same SkinInfo instances.
        /// </summary>
        public static List<SkinInfo> GetAllSkins()
        {
            return SkinInfos.Value.ToList();
        }

        /// <summary>
        /// The saved choice, or the first skin's name when nothing was saved.
        /// </summary>
        public static string GetSelectedSkinName()
        {
            var file = SelectedSkinFile;
            var name = File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
            return name.Length > 0 ? name : Skins[0].Name;
        }

        public static void SaveSelectedSkin(string skinName)
        {
            var file = SelectedSkinFile;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, skinName ?? string.Empty);
        }

        /// <summary>
        /// Makes the named skin current. A part of a name such as "_Dark" picks the skin whose
        /// name ends with it; an unknown or empty name loads the first skin.
        /// </summary>
        public static void LoadSkin(string skinName)
        {
            currentSkin = Find(skinName);
        }

        private static Skin Find(string skinName)
        {
            if (string.IsNullOrEmpty(skinName))
            {
                return Skins[0];
            }
            return Skins.FirstOrDefault(x => string.Equals(x.Name, skinName, StringComparison.OrdinalIgnoreCase))
                ?? Skins.FirstOrDefault(x => x.Name.EndsWith(skinName, StringComparison.OrdinalIgnoreCase))
                ?? Skins[0];
        }
    }
}
