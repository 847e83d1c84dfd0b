/*
 * Turns the Base64 images stored on an action button definition into an image that matches the
 * current skin's light or dark look.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Common.System;

namespace CALVILIO.POS.ApplicationCore.UI.Actions;

public static class ActionButtonExtensions
{
    public static Image? LoadImage(this ActionButtonDefinitionDTO definition)
    {
        // The test ignores case, so any skin whose name contains "dark" in any casing picks the
        // dark image.
        var isDark = SkinManager.GetSelectedSkinName().ToLower().Contains("dark");

        var image = isDark
            ? definition.DarkImageAsBase64
            : definition.LightImageAsBase64;

        // A null or empty string means no image, and the method returns null. Text that is not
        // valid Base64 makes Convert throw.
        return string.IsNullOrEmpty(image)
            ? null
            : Image.FromStream(new MemoryStream(Convert.FromBase64String(image)));
    }
}
