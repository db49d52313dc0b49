/*
 * Pools of reusable objects built on Pool<T>, where each subclass says how a new object is made,
 * how it is readied when handed out, and how it is cleared when returned. Pool.Get reuses the last
 * returned object or calls Create, and then always calls Prepare; Return calls Reset before the
 * object goes back on the list. Each created object is given the world the pool was built with,
 * and particles also get the battle and list. The model pool clones a prefab and keeps each clone
 * inactive while it sits in the pool and when it is handed out.
 */
using System;
using A;

namespace A
{
    public sealed partial class Efect : Pool<MB>
    {
        /// <summary>
        /// Shared by every object this pool creates; it is set once in Create and never replaced
        /// later.
        /// </summary>
        private readonly DC world;

        public Efect(DC world, int startSize) : base(startSize)
        {
            this.world = world;
        }

        public override MB Create()
        {
            var ret = new MB();

            ret.World = world;

            return ret;
        }

        /// <summary>
        /// Every effect handed out is initialised for the screen size the pool was made with.
        /// </summary>
        public override void Prepare(MB obj)
        {
            ((K)obj).Initialise(screenWidth, screenHeight);
        }

        public override void Reset(MB obj)
        {
            // Return runs this before the object goes back on the list, so the next Get starts
            // from a cleared object.
            obj.M();
        }
    }

    public sealed partial class New : Pool<TB>
    {
        private readonly DC world;

        public New(DC world, int startSize) : base(startSize)
        {
            this.world = world;
        }

        public override TB Create()
        {
            var ret = new TB();

            ret.World = world;

            return ret;
        }

        /// <summary>
        /// Every sprite handed out is initialised for the screen size the pool was made with.
        /// </summary>
        public override void Prepare(TB obj)
        {
            ((K)obj).Initialise(screenWidth, screenHeight);
        }

        public override void Reset(TB obj)
        {
            ((K)obj).M();
        }
    }

    public sealed class FastParticle : Pool<M>
    {
        private readonly Battle battle;
        private readonly DC world;
        private readonly System.Collections.Generic.List<object> args;
        private readonly int countLimit;

        public FastParticle(Battle battle, DC world, System.Collections.Generic.List<object> args, int startSize, int countLimit) : base(startSize)
        {
            this.battle = battle;
            this.world = world;
            this.args = args;
            this.countLimit = countLimit;
        }

        public override M Create()
        {
            var ret = new M();

            ret.Battle = battle;
            // M names these Display, FinishedList and Layer (FlyingTextManager passes its layer
            // as the last argument).
            ret.Display = world;
            ret.FinishedList = args;
            ret.Layer = countLimit;

            return ret;
        }

        /// <summary>
        /// Does nothing, so a reused particle starts from whatever state Release left on it.
        /// </summary>
        public override void Prepare(M obj)
        {
        }

        public override void Reset(M obj)
        {
            obj.Release();
        }
    }

    public sealed class Sprite : Pool<Model>
    {
        private readonly DC world;
        private readonly UnityEngine.GameObject prefab;

        public Sprite(DC world, UnityEngine.GameObject prefab, int startSize) : base(startSize)
        {
            this.world = world;
            this.prefab = prefab;
        }

        public override Model Create()
        {
            var ret = new Model();

            ret.World = world;
            // Each pooled Model owns its own clone. The name is copied back because Unity's
            // Instantiate appends a clone suffix.
            ret.K = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(prefab);
            ret.K.name = prefab.name;
            // Prepare and Reset also deactivate the clone, so a model always leaves Get hidden and
            // its user must show it.
            ret.K.active = false;

            return ret;
        }

        public override void Prepare(Model obj)
        {
            obj.K.active = false;
        }

        public override void Reset(Model obj)
        {
            obj.K.active = false;
        }
    }
}
