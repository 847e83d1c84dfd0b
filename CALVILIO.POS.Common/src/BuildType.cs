/// <summary>
/// Defines the type of build and can be used to branch
/// in code that will be different.
/// </summary>

using System;
namespace CALVILIO.POS.Common {

    /// <summary>
    /// Each concrete build type is a private nested subclass, and each of its two methods runs only
    /// the delegate for its own build, so the other delegate is never invoked.
    /// </summary>
    public abstract class BuildType {
        // Public members

        /// <summary>
        /// Gets the current build type.
        /// </summary>
        public static readonly BuildType Current;
        /// <summary>
        /// Typed as object, so callers must cast to BuildType before they can call Choose or
        /// DoTheRightThing on it.
        /// </summary>
        public static readonly object Mini;
        public static readonly object Standard;

        /// <summary>
        /// Returns the result of whichever delegate matches the concrete subclass; any side effects
        /// of the other delegate never happen.
        /// </summary>
        public abstract T Choose<T>(Func<T> standardGet, Func<T> miniGet);
        public abstract void DoTheRightThing(Action standardDo, Action miniDo);

        // Static constructor

        static BuildType() {
            Mini = new MiniBuildType();
            Standard = new StandardBuildType();
            // With the cast, Current is the Mini instance, so Current.Choose runs miniGet.
            Current = Mini as BuildType;
        }
        /// <summary>
        /// Returns false for both build types.
        /// </summary>
        public bool IsDebug
        {
            get
            {
                return false;
            }
        }


        // Nested types

        private class StandardBuildType : BuildType {
            public override string ToString() {
                return "Standard";
            }

            public override T Choose<T>(Func<T> standardGet, Func<T> miniGet) {
                return standardGet();
            }

            public override void DoTheRightThing(Action standardDo, Action miniDo) {
                standardDo();
            }
            
        }

        private class MiniBuildType : BuildType {
            public override string ToString() {
                return "Mini";
            }

            public override T Choose<T>(Func<T> standardGet, Func<T> miniGet) {
                return miniGet();
            }

            public override void DoTheRightThing(Action standardDo, Action miniDo) {
                miniDo();
            }
            
        }
    }
}
