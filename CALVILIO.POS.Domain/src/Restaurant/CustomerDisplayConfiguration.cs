/*
 * Describes what a customer-facing display shows: no display, a display on a serial port, or a
 * screen with an image, line notes and a screen saver. The private constructor is reached only
 * through the three factories, while the public one gives the same values as None. Equality needs
 * the same runtime type and compares all five values, the screen saver by its fields. The shared
 * Null instance is a subclass whose overridden getters answer the "none" values whatever is
 * written to them.
 */
using System;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// The factories reset the parts a display type does not use to defaults, so equality compares
    /// like with like.
    /// </summary>
    public class CustomerDisplayConfiguration
    {
        /// <summary>
        /// Equals requires the exact same runtime type, so Null never equals None(), even with
        /// identical values.
        /// </summary>
        public static readonly CustomerDisplayConfiguration Null = new NullCustomerDisplayConfiguration();

        /// <summary>
        /// In the Null subclass this constructor also runs, but the DisplayType, ScreenImageId and
        /// ScreenShowLineNotes setters it calls are no-ops there, so only ScreenSaverConfiguration
        /// and the PortConfig backing value are stored.
        /// </summary>
        public CustomerDisplayConfiguration()
        {
            ScreenImageId = Guid.Empty;
            DisplayType = CustomerDisplayType.None;
            PortConfig = new SerialPortConfiguration();
            ScreenShowLineNotes = false;
            ScreenSaverConfiguration = new ScreenSaverConfiguration();
        }

        public static CustomerDisplayConfiguration None()
        {
            return new CustomerDisplayConfiguration(CustomerDisplayType.None, new SerialPortConfiguration(), new ScreenSaverConfiguration(), Guid.Empty, false);
        }

        /// <summary>
        /// Only the port comes from the caller; the image is Guid.Empty, line notes are off and the
        /// screen saver is a fresh default.
        /// </summary>
        public static CustomerDisplayConfiguration Serie(SerialPortConfiguration portConfiguration)
        {
            return new CustomerDisplayConfiguration(CustomerDisplayType.Serie, portConfiguration, new ScreenSaverConfiguration(), Guid.Empty, false);
        }

        /// <summary>
        /// The serial port part is replaced by a fresh default, since a screen display does not use
        /// it.
        /// </summary>
        public static CustomerDisplayConfiguration Screen(Guid imageId, bool showLineNotes, ScreenSaverConfiguration screenSaverConfiguration)
        {
            return new CustomerDisplayConfiguration(CustomerDisplayType.Screen, new SerialPortConfiguration(), screenSaverConfiguration, imageId, showLineNotes);
        }

        private CustomerDisplayConfiguration(CustomerDisplayType displayType, SerialPortConfiguration portConfig, ScreenSaverConfiguration screenSaverConfiguration, Guid screenImageId, bool screenShowLineNotes)
        {
            DisplayType = displayType;
            PortConfig = portConfig;
            ScreenImageId = screenImageId;
            ScreenShowLineNotes = screenShowLineNotes;
            ScreenSaverConfiguration = screenSaverConfiguration;
        }

        public virtual CustomerDisplayType DisplayType { get; set; }

        public virtual SerialPortConfiguration PortConfig { get; private set; }

        public virtual Guid ScreenImageId { get; set; }

        public virtual bool ScreenShowLineNotes { get; set; }

        public virtual ScreenSaverConfiguration ScreenSaverConfiguration
        {
            get; set;
        }

        /// <summary>
        /// Null members are handled by the static object.Equals calls. The tuple compares each
        /// screen saver field with its own default equality, so ScreenSaverUrl strings must match
        /// exactly, case included.
        /// </summary>
        protected bool Equals(CustomerDisplayConfiguration other)
        {
            return DisplayType == other.DisplayType 
                && Equals(PortConfig, other.PortConfig) 
                && ScreenImageId.Equals(other.ScreenImageId)
                && ScreenShowLineNotes.Equals(other.ScreenShowLineNotes)
                && Equals(ScreenSaverValues(ScreenSaverConfiguration), ScreenSaverValues(other.ScreenSaverConfiguration));
        }

        // ScreenSaverConfiguration has no Equals of its own, so its values are compared.
        private static object ScreenSaverValues(ScreenSaverConfiguration c) =>
            c == null ? null : (object)(c.IsEnabled, c.Seconds, c.ScreenImageId, c.ScreenSaverType, c.ScreenSaverUrl);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CustomerDisplayConfiguration)obj);
        }

        /// <summary>
        /// The screen saver is left out of the hash. This is still consistent, because equal
        /// objects share every hashed field, but Screen(id, true, a) and Screen(id, true, b) with
        /// different Seconds get the same hash while not being equal.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (int)DisplayType;
                hashCode = (hashCode * 397) ^ (PortConfig != null ? PortConfig.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ScreenImageId.GetHashCode();
                hashCode = (hashCode * 397) ^ ScreenShowLineNotes.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Setters are ignored and the getters always return the "none" values. PortConfig builds a
        /// new instance on each read.
        /// </summary>
        private class NullCustomerDisplayConfiguration : CustomerDisplayConfiguration
        {
            /// <summary>
            /// The getter ignores the stored value, so Null.DisplayType stays None even right after
            /// an assignment.
            /// </summary>
            public override CustomerDisplayType DisplayType
            {
                get { return CustomerDisplayType.None; }
                set { }
            }

            public override SerialPortConfiguration PortConfig
            {
                get { return new SerialPortConfiguration(); }
            }

            public override Guid ScreenImageId
            {
                get { return Guid.Empty; }
                set { }
            }

            public override bool ScreenShowLineNotes
            {
                get { return false; }
                set { }
            }
        }
    }
}
