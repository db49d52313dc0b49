namespace A {
    /// <summary>
    /// The world's generic element factory (world.get_C().C&lt;T&gt;() at the letter call sites). Each element
    /// is made new, joined to the world and initialised for the current screen size, as the pools
    /// prepare theirs.
    /// </summary>
    public sealed class ElementFactory {
        private readonly DC world;

        public ElementFactory(DC world) {
            this.world = world;
        }

        public T Create<T>() where T : K, new() {
            T element = new T();
            element.World = world;
            element.Initialise(XP.D(Stage.ScreenWidth), XP.D(Stage.ScreenHeight));
            return element;
        }

        // Letter name: C<T>() = Create<T>().
        public T C<T>() where T : K, new() {
            return Create<T>();
        }
    }
}
