using System.Collections.Generic;

namespace A {
    public sealed class DC {
        private readonly LinkedList<W> warriors = new LinkedList<W>();
        protected XI scene;
        protected PB camera;
        protected H sound;
        protected SB effects;
        protected EC markerPool;
        protected FC labelPool;
        protected LC hud;
        protected N physics;
        protected KC projectiles;
        protected NC rules;
        protected JC timers;
        /// <summary>
        /// Renderables are keyed by get_E and then get_L, both visited in ascending order, and kept
        /// in insertion order within one bucket.
        /// </summary>
        protected SortedDictionary<int, SortedDictionary<int, LinkedList<K>>> renderables;

        public DC() {
            renderables = new SortedDictionary<int, SortedDictionary<int, LinkedList<K>>>();
        }

        public XI Scene {
            get { return this.scene; }
            set { this.scene = value; }
        }

        public LinkedList<W> Warriors {
            get { return this.warriors; }
        }

        /// <summary>
        /// The layer control Game.InitWorldContainer made last (see WorldControl).
        /// </summary>
        public WorldControl Control { get; set; }

        /// <summary>
        /// A renderable added twice appears twice. RenderingNode then points only at the later
        /// entry.
        /// </summary>
        public void AddRenderable(K renderable) {
            SortedDictionary<int, LinkedList<K>> sortedDictionary;
            if (this.renderables.ContainsKey(renderable.get_E()))
                sortedDictionary = this.renderables[renderable.get_E()];
            else {
                sortedDictionary = new SortedDictionary<int, LinkedList<K>>();
                this.renderables.Add(renderable.get_E(), sortedDictionary);
            }
            LinkedList<K> linkedList;
            if (sortedDictionary.ContainsKey(renderable.get_L()))
                linkedList = sortedDictionary[renderable.get_L()];
            else {
                linkedList = new LinkedList<K>();
                sortedDictionary.Add(renderable.get_L(), linkedList);
            }
            // The stored node lets removal run without searching the list.
            renderable.RenderingNode = linkedList.AddLast(renderable);
        }

        /// <summary>
        /// get_E and get_L must return the same values as when the renderable was added. Otherwise
        /// the dictionary lookups throw KeyNotFoundException. A renderable that was never added
        /// throws the same way.
        /// </summary>
        public void RemoveRenderable(K renderable) {
            SortedDictionary<int, LinkedList<K>> sortedDictionary = this.renderables[renderable.get_E()];
            LinkedList<K> linkedList = sortedDictionary[renderable.get_L()];
            linkedList.Remove(renderable.RenderingNode);
            // Empty buckets are pruned, so iteration never visits empty layers.
            if (linkedList.Count == 0) {
                sortedDictionary.Remove(renderable.get_L());
                if (sortedDictionary.Count == 0)
                    this.renderables.Remove(renderable.get_E());
            }
            renderable.RenderingNode = null;
        }

        /// <summary>
        /// Letter names of AddRenderable and RemoveRenderable.
        /// </summary>
        public void C(K renderable) {
            AddRenderable(renderable);
        }

        public void D(K renderable) {
            RemoveRenderable(renderable);
        }

        /// <summary>
        /// The collection must not change while this is being enumerated. Adding or removing a
        /// renderable during the loop makes SortedDictionary or LinkedList throw.
        /// </summary>
        public IEnumerable<K> GetRenderables() {
            foreach (KeyValuePair<int, SortedDictionary<int, LinkedList<K>>> layer in this.renderables) {
                foreach (LinkedList<K> list in layer.Value.Values) {
                    foreach (K renderable in list) {
                        yield return renderable;
                    }
                }
            }
        }

        public PB Camera {
            get { return this.camera; }
            set { this.camera = value; }
        }

        public H Sound {
            get { return this.sound; }
            set { this.sound = value; }
        }

        public SB Effects {
            get { return this.effects; }
            set { this.effects = value; }
        }

        public EC MarkerPool {
            get { return this.markerPool; }
            set { this.markerPool = value; }
        }

        public FC LabelPool {
            get { return this.labelPool; }
            set { this.labelPool = value; }
        }

        public LC Hud {
            get { return this.hud; }
            set { this.hud = value; }
        }

        public N Physics {
            get { return this.physics; }
            set { this.physics = value; }
        }

        public KC Projectiles {
            get { return this.projectiles; }
            set { this.projectiles = value; }
        }

        public NC Rules {
            get { return this.rules; }
            set { this.rules = value; }
        }

        public JC Timers {
            get { return this.timers; }
            set { this.timers = value; }
        }

        private ElementFactory elements;

        /// <summary>
        /// The generic element factory (world.get_C().C&lt;T&gt;() at the letter call sites), made on
        /// first use.
        /// </summary>
        public ElementFactory Elements {
            get {
                if (this.elements == null)
                    this.elements = new ElementFactory(this);
                return this.elements;
            }
        }

        /// <summary>
        /// The text-box pool under the name Quad and Text use.
        /// </summary>
        public LC TextBoxes {
            get { return this.hud; }
        }

        /// <summary>
        /// Returns null (default T) when the list is empty or every candidate is skipped. On equal
        /// distances the earlier candidate is kept, because the comparison is strict.
        /// </summary>
        public T FindNearest<T>(ZP position, LinkedList<T> candidates) where T : W {
            XP nearestDistance = XP.cmm;
            T nearest = default(T);
            foreach (T candidate in candidates) {
                // Candidates whose get_M equals zero are ignored.
                if (!XP.IsLessOrEqual(candidate.Health, XP.D(0.0f))) {
                    XP distance = ZP.K(ZP.D(((L)candidate).get_L()), position).H();
                    if (XP.G(distance, nearestDistance)) {
                        nearestDistance = distance;
                        nearest = candidate;
                    }
                }
            }
            return nearest;
        }

        // The tutorial's and the battle intro's names: world.Objects and
        // world.Board are this world; their lookups forward to the level-object registry
        // (Timers, JC), the warrior registry (Rules, NC), the sprite pool (LabelPool, FC) and
        // the camera. The tutorial's Warriors(side/type) is read as Rules.C at its call sites,
        // as the name is taken by the Warriors list above.
        public DC Objects {
            get { return this; }
        }

        public DC Board {
            get { return this; }
        }

        public LinkedList<V> Get(ELevelObj kind) {
            return this.timers.C(kind);
        }

        public LinkedList<V> FindAll(ELevelObj kind) {
            return this.timers.C(kind);
        }

        /// <summary>The first object of the kind, or null (JC.ctt).</summary>
        public V Find(ELevelObj kind) {
            return this.timers.ctt(kind);
        }

        public LinkedList<V> Units(ESide side) {
            return this.timers.C(side);
        }

        public V Nearest(ZP target, ELevelObj kind, ESide side) {
            return this.timers.C(target, kind, side);
        }

        public V FindNearest(ZP target, ELevelObj kind, ESide side) {
            return this.timers.C(target, kind, side);
        }

        public BC Nearest(ZP target, EWarrior warrior) {
            return this.rules.C(target, warrior);
        }

        /// <summary>
        /// The first warrior of the type's position, or AQ.None when none of that type is left.
        /// </summary>
        public AQ PositionOf(EWarrior warrior) {
            LinkedList<BC> list = this.rules.C(warrior);
            return list.Count == 0 ? AQ.None : ((L)list.First.Value).Position;
        }

        /// <summary>The screen point of a world position (the camera's WorldToScreen).</summary>
        public AQ? NearestCell(AQ position) {
            return this.camera.L(position);
        }

        public TB CreateSprite() {
            return this.labelPool.Acquire();
        }

        public TB CreateTutorialHand() {
            return this.labelPool.Acquire();
        }

        // The souls manager the battle world's callers reach as world.C:
        // cth(V) = GetAttached, D(V) = Destroy, ctg(EWarrior) = GetWarriorCount,
        // C(ESide) = GetSideCount, C(AQ, AL, LL) = Add, C.Count = Warriors.Count.
        public WarriorParticles Souls { get; set; }

        // GameplayGUI's names: context.Sprites and World.Layout are this world;
        // Create = a sprite from the sprite pool (LabelPool, FC), CreateLabel = a text box (Hud,
        // LC), CreateOverlay = a plain quad (MarkerPool, EC). TopLayer is the battle camera's
        // object (VisualCamera.K, which carries the Unity Camera) that the screenshot renders.
        public DC Sprites {
            get { return this; }
        }

        public DC Layout {
            get { return this; }
        }

        // The other stage files' names for this world as an element maker (see Sprites/Layout):
        // OSLogo and SplashScreen call it Gui, ChooseSide and EndCampaignScreen Canvas, EndGame Root.
        public DC Gui {
            get { return this; }
        }

        public DC Canvas {
            get { return this; }
        }

        public DC Root {
            get { return this; }
        }

        /// <summary>
        /// EndGame's name for a new sprite (Create). Its curtain quad, also AddSprite there, is
        /// taken with CreateOverlay at the call site (the two differ only by return type).
        /// </summary>
        public TB AddSprite() {
            return this.labelPool.Acquire();
        }

        public TB Create() {
            return this.labelPool.Acquire();
        }

        public WB CreateLabel() {
            return this.hud.C();
        }

        public MB CreateOverlay() {
            return this.markerPool.Acquire();
        }

        public UnityEngine.GameObject TopLayer {
            get { return this.camera.K; }
        }

        // SplashScreen's name: DestroyAndClearAsset = LabelPool.Release, as the
        // other callers free a sprite (world.LabelPool.C(sprite); sprite = null).
        public void DestroyAndClearAsset(TB sprite) {
            this.labelPool.Release(sprite);
        }
    }
}
