/*
 * Implements the scale system manager with empty Start and Stop.
 */
using CALVILIO.POS.Server.ScaleSystem;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class NullScaleSystemManager : IScaleSystemManager {
        public void Start() { }

        public void Stop() { }
    }
}
