/*
 * Holds whether sessions close automatically and after how many seconds, plus a Null instance that
 * always reports disabled and zero and ignores writes. Equality compares both values and the exact
 * runtime type.
 */
namespace CALVILIO.POS.Domain.Restaurant
{
    public class AutoCloseSessionConfiguration
    {
        /// <summary>
        /// Its setters do nothing, so the base constructor's assignments of false and 60,
        /// dispatched to these overrides, leave this instance reporting false and 0.
        /// </summary>
        private class NullAutoCloseSessionConfiguration : AutoCloseSessionConfiguration
        {
            public override bool Enabled
            {
                get
                {
                    return false;
                }
                set { }
            }

            public override int Seconds
            {
                get
                {
                    return 0;
                }
                set { }
            }
        };

        public static readonly AutoCloseSessionConfiguration Null = new NullAutoCloseSessionConfiguration();

        public AutoCloseSessionConfiguration()
        {
            this.Enabled = false;
            this.Seconds = 60;
        }

        public virtual bool Enabled { get; set; }
        public virtual int Seconds { get; set; }

        protected bool Equals(AutoCloseSessionConfiguration other)
        {
            return this.Enabled == other.Enabled && this.Seconds == other.Seconds;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The type test keeps Null apart from a plain instance holding the same false and 0.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((AutoCloseSessionConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // Booleans hash to 1 or 0, so Enabled true with 60 seconds gives 397 ^ 60 = 433, and
            // Enabled false with 60 seconds gives 60.
            return (this.Enabled.GetHashCode() * 397) ^ this.Seconds;
        }
    }

}
