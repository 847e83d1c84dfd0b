using System;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Configuracion de la balanza.
    /// </summary>
    public class ScaleConfiguration
    {
        //only for nhibernate
        public ScaleConfiguration()
        {
            // Parameterless construction leaves the scale disabled with a default port
            // configuration, so PortConfig is never null on this path.
            Enabled = false;
            PortConfig = new SerialPortConfiguration();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="enabled">indica si el uso de la balanza debe habilitarse o no</param>
        /// <param name="portConfig">configuracion del puerto serie</param>
        public ScaleConfiguration(bool enabled, SerialPortConfiguration portConfig)
        {
            Enabled = enabled;
            // portConfig is stored as given; GetHashCode tolerates a null here.
            PortConfig = portConfig;
        }

        /// <summary>
        /// Indica si el uso de la balanza debe habilitarse o no.
        /// </summary>
        public virtual bool Enabled
        {
            get; set;
        }

        /// <summary>
        /// Configuracion del puerto serie.
        /// </summary>
        public virtual SerialPortConfiguration PortConfig
        {
            get; private set;
        }

        /// <summary>
        /// Only the getters are overridden: reads always give false and a fresh default
        /// SerialPortConfiguration, whatever is assigned to Enabled.
        /// </summary>
        private class NullScaleConfiguration : ScaleConfiguration
        {
            public override SerialPortConfiguration PortConfig => new SerialPortConfiguration();
            public override bool Enabled => false;
        }

        /// <summary>
        /// OBJETO NULO
        /// </summary>
        public static readonly ScaleConfiguration Null = new NullScaleConfiguration();

        public bool Equals(ScaleConfiguration obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.Enabled.Equals(Enabled) && Equals(obj.PortConfig, PortConfig);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match, so an instance of any subclass, Null included, compares unequal to
            // a plain ScaleConfiguration.
            if (obj.GetType() != typeof(ScaleConfiguration))
            {
                return false;
            }

            return Equals((ScaleConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return (Enabled.GetHashCode() * 397) ^ (PortConfig != null ? PortConfig.GetHashCode() : 0);
        }
    }
}
