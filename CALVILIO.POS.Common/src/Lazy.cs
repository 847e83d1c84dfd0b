/*
 * Defers calling the builder until Value is first read, then keeps returning that cached result.
 * The flag is checked again under the lock, so threads racing on the first read run the builder
 * once between them. If it throws, the flag stays false and the next read retries.
 */
using System;

namespace CALVILIO.POS.Common{
    public class Lazy<T>
    {       
        private T value;
		private bool initialized;
        private readonly Func<T> builder;
    	private readonly object syncRoot = new object();

        public Lazy(Func<T> builder)
        {
            this.builder = builder;
            initialized = false;
        }
        public bool IsValueCreated => initialized;

        public T Value
        {
            get
            {
                if (!initialized)
                {
                    lock (syncRoot)
                    {
                        if (!initialized)
                        {
                            value = builder();
                            initialized = true;
                        }
                    }
                }
                return value;
            }
        }
    }
}
