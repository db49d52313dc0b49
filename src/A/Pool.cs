using System;
using A;
using UnityEngine; // We'll state this explicitly for code sharing
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// An object pool.  Keeps ready to use things T around
    /// </summary>
    /// <typeparam name="T">The type of objects to pool.</typeparam>
    public abstract class Pool<T> where T : class
    {
        protected LinkedList<T> items;
        protected int created = 0;

        protected int startSize; // Start size
        protected XP screenWidth; // Current screen width
        protected XP screenHeight; // Current screen height

        public abstract T Create();
        public abstract void Prepare(T obj);
        public abstract void Reset(T obj);

        public Pool(int startSize)
        {
            items = new LinkedList<T>();

            this.startSize = startSize;
            screenWidth = (XP)Stage.ScreenWidth;
            screenHeight = (XP)Stage.ScreenHeight;
        }

        protected void Add(T obj)
        {
            items.AddLast(obj);
        }

        /// <summary>
        /// Items are taken from the end, so the most recently returned one is reused first. Prepare
        /// runs on reused and new items alike.
        /// </summary>
        public T Get()
        {
            T obj = null;

            // If we have spare, hand that one out
            if (items.Count > 0)
            {
                obj = items.Last.Value;
                items.RemoveLast();
            }

            // If we have nothing, create a new one
            else
            {
                obj = Create();

                // Counts only items made on demand; items made by Fill are not counted.
                ++created;
            }

            Prepare(obj);

            return obj;
        }

        /// <summary>
        /// Returning the same object twice puts it in the list twice, and it is then handed out
        /// twice.
        /// </summary>
        public void Return(T obj)
        {
            Reset(obj);

            items.AddLast(obj);
        }

        /// <summary>
        /// Creates items ahead of time until the pool holds startSize spare ones.
        /// </summary>
        public void Fill()
        {
            while (items.Count < startSize) {
                Add(Create());
            }
        }

        /// <summary>
        /// Letter names: F = Get, G = Return, ctl = Fill.
        /// </summary>
        public T F()
        {
            return Get();
        }

        public void G(T obj)
        {
            Return(obj);
        }

        public void ctl()
        {
            Fill();
        }
    }

    /// <summary>
    /// A pool for things that are already in code - we just want to reset them
    /// </summary>
    public sealed partial class FastTextPool : Pool<WB>
    {
        private readonly DC world;

        public FastTextPool(
            DC w,
            int wh) : base(wh)
        {

            world = w;
        }

        public override WB Create()
        {
            WB ret = new WB();

            ret.World = world;

            return ret;
        }

        /// <summary>
        /// Every box handed out is initialised for the screen size the pool was made with.
        /// </summary>
        public override void Prepare(WB obj)
        {
            ((K)obj).Initialise(screenWidth, screenHeight);
        }

        /// <summary>
        /// Resets the box through its K base type before it goes back into the pool.
        /// </summary>
        public override void Reset(WB obj)
        {
            ((K)obj).M();
        }
    }
}
