/*
 * Hands out and takes back MB markers from an AB pool sized by capacity. Release clears ScreenArea
 * before returning a marker, Reset calls the pool's ctl, and both C overloads forward.
 */
namespace A {
    public sealed class EC {
        private readonly AB pool;

        public EC(DC context, int capacity) {
            this.pool = new AB(context, capacity);
        }

        public MB Acquire() {
            return this.pool.F();
        }

        public void Release(MB marker) {
            marker.ScreenArea = null;
            this.pool.G(marker);
        }

        public void Reset() {
            this.pool.ctl();
        }

        // Letter names: C() = Acquire, C(marker) = Release.
        public MB C() {
            return Acquire();
        }

        public void C(MB marker) {
            Release(marker);
        }
    }
}
