/*
 * Defines a configurable POS button whose behaviour is driven by a text Command, with optional
 * light and dark images, an action type and a required permission. The static Build methods
 * produce command strings such as "named-discount:12", and ArgumentId and
 * AllowAdvancedDirectPayment parse those same strings back, so the builder formats and the regex
 * patterns must stay in step.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Domain.Display
{
    public class CustomActionButton : Entity<CustomActionButton>
    {
        /// <summary>
        /// Each pattern is anchored at both ends and captures the numeric id in group 1, which
        /// ArgumentId reads.
        /// </summary>
        static readonly Regex[] COMMAND_PATTERNS = new[]
        {
            new Regex(@"^direct-payment:(\d+)\?advanced=(True|False)$"),
            new Regex(@"^named-discount:(\d+)$"),
            new Regex(@"^price-list:(\d+)$"),
            new Regex(@"^offer:(\d+)$")
        };

        /// <summary>
        /// The bool is interpolated as "True" or "False", which is exactly what the direct-payment
        /// pattern accepts; for example (4, true) gives "direct-payment:4?advanced=True".
        /// </summary>
        public static string BuildCommandForDirectPayment(int methodId, bool allowSetAmountAndPrepayment)
        {
            return $"direct-payment:{methodId}?advanced={allowSetAmountAndPrepayment}";
        }

        public static string BuildCommandForNamedDiscount(int namedDiscountId)
        {
            return $"named-discount:{namedDiscountId}";
        }

        public static string BuildCommandForPriceList(int priceListId)
        {
            return $"price-list:{priceListId}";
        }

        public static string BuildCommandForOffer(int offerId)
        {
            return $"offer:{offerId}";
        }

        /// <summary>
        /// Each button gets a fresh ActionId here, including those built by the public constructor,
        /// which chains to this one.
        /// </summary>
        internal CustomActionButton()
        {
            this.ActionId = Guid.NewGuid();
        }

        public CustomActionButton(
            string text,
            string command,
            byte[] lightImage,
            byte[] darkImage,
            bool showUrlInEmbeddedViewer,
            CustomActionType actionType,
            CustomPermission permission
        )
            : this()
        {
            Check.Require(text != null, "El texto no puede ser nulo");
            Check.Require(command != null, "El comando no puede ser nulo");
            Check.Require(permission != null, "El permiso no puede ser nulo");
            Text = text;
            LightImage = lightImage;
            DarkImage = darkImage;
            ActionType = actionType;
            Command = command;
            ShowUrlInEmbeddedViewer = showUrlInEmbeddedViewer;
            Permission = permission;
        }

        public virtual Guid ActionId { get; protected set; }

        public virtual string Text { get; set; }

        public virtual string Command { get; set; }

        public virtual byte[] LightImage { get; set; }

        public virtual byte[] DarkImage { get; set; }

        public virtual CustomActionType ActionType { get; set; }

        public virtual CustomPermission Permission { get; protected set; }

        public virtual bool ShowUrlInEmbeddedViewer { get; set; }

        /// <summary>
        /// Tries the patterns in order and returns the first match's id: "offer:25" yields 25,
        /// while an unknown command or one with extra text such as "offer:25x" yields null. Digits
        /// beyond the Int32 range make Convert.ToInt32 throw.
        /// </summary>
        public virtual int? ArgumentId
        {
            get
            {
                foreach (var regex in COMMAND_PATTERNS)
                {
                    var m = regex.Match(this.Command);
                    if (m.Success)
                    {
                        return Convert.ToInt32(m.Groups[1].Value);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Reads the part after the first '?' as name=value pairs separated by '&amp;'; with no '?'
        /// or no pair of that name it returns an empty string.
        /// </summary>
        private string GetParam(string name)
        {
            var components = Command.Split('?');
            if (components.Length <= 1)
            {
                return string.Empty;
            }

            var paramDict = components[1].Split('&').ToDictionary(x => x.Split('=')[0], x => x.Split('=')[1]);
            if (!paramDict.ContainsKey(name))
            {
                return string.Empty;
            }

            return paramDict[name];
        }

        /// <summary>
        /// For "direct-payment:4?advanced=True", GetParam returns "True" and this is true; a
        /// command without the parameter gives false.
        /// </summary>
        public virtual bool AllowAdvancedDirectPayment
        {
            get
            {
                var allowAdvanced = GetParam("advanced");
                return !string.IsNullOrEmpty(allowAdvanced) && Convert.ToBoolean(allowAdvanced);
            }
        }

        public override string ToString()
        {
            return $"Botón Personalizado/{Id}: {Text}";
        }
    }
}
