namespace CALVILIO.POS.Common
{
    /// <summary>
    /// A value that may be missing. Empty holds none; reading Value of an empty one throws.
    /// </summary>
    public sealed class Maybe<T>
    {
        public static readonly Maybe<T> Empty = new Maybe<T>(default, false);

        private readonly T value;

        private Maybe(T value, bool hasValue)
        {
            this.value = value;
            HasValue = hasValue;
        }

        public bool HasValue { get; }

        public T Value
        {
            get
            {
                if (!HasValue) throw new InvalidOperationException($"Maybe<{typeof(T).Name}> has no value.");
                return value;
            }
        }

        public static implicit operator Maybe<T>(T value)
        {
            return value == null ? Empty : new Maybe<T>(value, true);
        }

        public Maybe<TResult> Convert<TResult>(Func<T, TResult> converter)
        {
            return HasValue ? converter(value) : Maybe<TResult>.Empty;
        }

        public Maybe<TResult> Convert<TResult>(Func<T, Maybe<TResult>> converter)
        {
            return HasValue ? converter(value) : Maybe<TResult>.Empty;
        }

        public T GetValueOr(T defaultValue = default)
        {
            return HasValue ? value : defaultValue;
        }

        public T GetValueOrCreateWith(Func<T> factory)
        {
            return HasValue ? value : factory();
        }

        public void Match(Action none, Action<T> some)
        {
            if (HasValue) some(value);
            else none();
        }

        /// <summary>
        /// Runs the action on the value, if any, and returns this same Maybe so calls can chain.
        /// </summary>
        public Maybe<T> Apply(Action<T> action)
        {
            if (HasValue) action(value);
            return this;
        }

        public void IfEmpty(Action action)
        {
            if (!HasValue) action();
        }

        /// <summary>
        /// The value, or an InvalidOperationException with the given message when empty.
        /// </summary>
        public T GetValueOrThrow(string message)
        {
            if (!HasValue) throw new InvalidOperationException(message);
            return value;
        }

        public override string ToString()
        {
            return HasValue ? Convert(x => x.ToString()).GetValueOr(string.Empty) : string.Empty;
        }
    }

    public static class MaybeExtensions
    {
        /// <summary>
        /// Null gives Empty.
        /// </summary>
        public static Maybe<T> ToMaybe<T>(this T value)
        {
            return value;
        }
    }
}
