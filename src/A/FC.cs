/*
 * Hands out and takes back TB labels from a BB pool sized by capacity. Release clears ScreenArea
 * before returning a label, Reset calls the pool's ctl, and both C overloads forward.
 */
namespace A {
    public sealed class FC {
        private readonly BB pool;

        public FC(DC context, int capacity) {
            this.pool = new BB(context, capacity);
        }

        public TB Acquire() {
            return this.pool.F();
        }

        public void Release(TB label) {
            label.ScreenArea = null;
            this.pool.G(label);
        }

        public void Reset() {
            this.pool.ctl();
        }

        // Letter names: C() = Acquire, C(label) = Release.
        public TB C() {
            return Acquire();
        }

        public void C(TB label) {
            Release(label);
        }
    }
}
