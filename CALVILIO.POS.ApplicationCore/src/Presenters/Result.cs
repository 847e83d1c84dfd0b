/*
 * Outcome types for presenters. Result carries only whether an operation completed, and Result<T>
 * adds a value that can be read only from a completed result. Equality and hashing both follow
 * that content.
 */
using System;

namespace CALVILIO.POS.ApplicationCore.Presenters {
    public class Result {
        private readonly bool isCompleted;

        public Result(bool isCompleted) {
            this.isCompleted = isCompleted;
        }

        public bool IsCompleted {
            get { return isCompleted; }
        }

        public bool IsFailure {
            get { return !IsCompleted; }
        }

        public static Result Failure() {
            return new Result(false);
        }

        public static Result Completed() {
            return new Result(true);
        }

        public bool Equals(Result obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.isCompleted.Equals(isCompleted);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check means a plain Result never equals a Result<T>, even when the
            // completion flags match.
            if (obj.GetType() != typeof(Result)) return false;
            return Equals((Result)obj);
        }

        public override int GetHashCode() {
            return isCompleted.GetHashCode();
        }
    }

    public class Result<T> : Result {
        private readonly T value;

        /// <summary>
        /// A result created without a value is always a failure; passing any value, even null,
        /// makes it completed.
        /// </summary>
        public Result() : base(false) {
            
        }

        public Result(T value) : base(true) {
            this.value = value;
        }

        public T Value {
            get {
                if (!IsCompleted) {
                    throw new InvalidOperationException("No se puede obtener el valor del resultado porque la operación no ha sido completada");
                }
                return value;
            }
        }

        public static Result<T> Completed(T value) {
            return new Result<T>(value);
        }

        public new static Result<T> Failure() {
            return new Result<T>();
        }

        public bool Equals(Result<T> obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Two results are equal when their flags match and their values are equal by
            // object.Equals, so two failures holding default values compare equal.
            return base.Equals(obj) && Equals(obj.value, value);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as Result<T>);
        }

        public override int GetHashCode() {
            // Multiplying by 397 moves the flag into higher bits. A completed result (flag hash 1)
            // whose value hashes to 5 gives 397 XOR 5 = 392, and a failure with a null value gives
            // 0.
            return (base.GetHashCode()*397) ^ (value == null ? 0 : value.GetHashCode());
        }
    }
}
