using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public class W : L
    {
        private Material material;
        protected Color tint;
        protected LinkedListNode<UK.TK> listNode;
        protected LinkedListNode<Model> batchNode;
        protected bool inPool;
        protected XP x;
        protected ESide side;
        protected XP offset;
        protected XP scale;
        protected XP y;
        protected XP uv;
        protected FL owner;
        protected LinkedListNode<Model> copy;
        protected int batch;
        protected OK<Model>.MK renderer;
        private int uniqueId;

        /// <summary>
        /// Each Model takes the next number from a static counter shared by all instances; the
        /// counter can be reset through NextId.
        /// </summary>
        public W()
        {
            tint = Color.white;
            inPool = VQ.C(1976) != 0;
            x = (XP)VQ.cte(1980);
            offset = (XP)VQ.cte(1984);
            scale = (XP)VQ.cte(1988);
            y = (XP)VQ.cte(1992);
            uv = (XP)VQ.cte(1996);

            var id = nextId++;

            UniqueID = id;
        }

        private static int nextId = VQ.C(2004);

        public static int NextId
        {
            get { return nextId; }
            set { nextId = value; }
        }

        // Battle.G(string) resets the ids under this name, so both players number alike.
        [System.Runtime.CompilerServices.SpecialName]
        public static void set_L(int value) { NextId = value; }

        public int UniqueID
        {
            get { return uniqueId; }
            private set { uniqueId = value; }
        }

        /// <summary>
        /// Assigning the object looks up its material again, so Tint always acts on the current
        /// model.
        /// </summary>
        public override GameObject K
        {
            get { return base.K; }
            set {
                base.K = value;
                FindMaterial();
            }
        }

        /// <summary>
        /// A MeshRenderer on the root takes priority over a SkinnedMeshRenderer found in the
        /// children.
        /// </summary>
        public void FindMaterial()
        {
            if (K == null) {
                return;
            }

            var smr = K.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                material = smr.material;
            }

            // This reads the renderer's material property, which gives the object its own material
            // instance, so tinting one model does not change the others.
            var mr = K.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                material = mr.material;
            }
        }

        /// <summary>
        /// Same as FindMaterial (BC calls it after swapping the material).
        /// </summary>
        public void L()
        {
            FindMaterial();
        }

        public Color Tint {
            get { return tint; }
            set {
                // Only real changes reach the material; Tint throws if no material was found.
                if (Global.Helper.ColoursAreDifferent(tint, value)) {
                    tint = value;
                    material.color = value;
                    material.SetColor(UQ.C(6712), value);
                }
            }
        }

        public LinkedListNode<UK.TK> ListNode
        {
            get { return listNode; }
            set { listNode = value; }
        }

        #region Node
        public LinkedListNode<Model> Node
        {
            get { return batchNode; }
            set { batchNode = value; }
        }

        /// <summary>
        /// If we're in a batch list
        /// </summary>
        public bool Batched
        {
            get { return batchNode != null; }
        }
        #endregion node

        #region Pool
        public bool InPool
        {
            get { return inPool; }
            set { inPool = value; }
        }
        #endregion pool

        public XP X
        {
            get { return x; }
            set { x = value; }
        }

        public ESide Side
        {
            get { return side; }
            set
            {
                side = value;
            }
        }

        public XP Offset
        {
            get { return offset; }
            set
            {
                offset = value;
            }
        }

        public XP Scale
        {
            get { return scale; }
            set
            {
                scale = value;
            }
        }

        public XP Y
        {
            get { return y; }
            set { y = value; }
        }

        public XP UV
        {
            get { return uv; }
            set { uv = value; }
        }

        #region Copy
        public FL Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public LinkedListNode<Model> Copy
        {
            get { return copy; }
            set { copy = value; }
        }
        #endregion copy

        // Health, maximum health, radius and height.
        protected XP health;
        protected XP maxHealth;
        protected XP radius;
        protected XP height;

        public XP Health
        {
            get { return health; }
            set { health = value; }
        }

        public XP MaxHealth
        {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

        public XP Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public XP Height
        {
            get { return height; }
            set { height = value; }
        }

        // Letter names: M = Health, N = MaxHealth, I = Height; get_L() = Side, set_L with a
        // side, a radius or a colour = Side, Radius, Tint. Callers that read these letters as
        // another type are pointed at the readable member.
        public new XP M
        {
            get { return Health; }
            set { Health = value; }
        }

        public XP N
        {
            get { return MaxHealth; }
            set { MaxHealth = value; }
        }

        public XP I
        {
            get { return Height; }
            set { Height = value; }
        }

        // Letter names: bool M is InPool, int M is Batch, LinkedListNode<Model> M is Node (the
        // world list) and LinkedListNode<Model> L is Copy (the targeting list, UK); those call
        // sites use the readable names, as get_M/get_L differ only by return type.

        // O: the damage multiplier (buildings: per level; warriors: per level and
        // item).
        protected XP damageMult;

        public XP DamageMult
        {
            get { return damageMult; }
            set { damageMult = value; }
        }

        public XP O
        {
            get { return DamageMult; }
            set { DamageMult = value; }
        }

        // The hit area the registries attach (JC, NC): GL (= SphereMapBounds), or EL
        // (= CircleMapBounds) for level objects of kind zero.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(MapBounds value)
        {
            Bounds = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public ESide get_L()
        {
            return Side;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(ESide value)
        {
            Side = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(XP value)
        {
            Radius = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(Color value)
        {
            Tint = value;
        }

        #region Batch
        public int Batch
        {
            get { return batch; }
            set { batch = value; }
        }

        public OK<Model>.MK Renderer
        {
            get { return renderer; }
            set { renderer = value; }
        }
        #endregion batch

        // The tutorial's names. Visible shows or hides the model's object the way
        // the level-object registry (JC) does, with SetActiveRecursively.
        public bool Visible
        {
            get { return K != null && K.active; }
            set { K.SetActiveRecursively(value); }
        }

        // Distance and StartDistance: how far along its way the tutorial places a warrior or a
        // level object, and where its resets put it back. Nothing else in the battle reads a
        // walked distance (warriors steer by LL's waypoints), so they hold what the tutorial sets.
        protected XP distance;
        protected XP startDistance;

        public XP Distance
        {
            get { return distance; }
            set { distance = value; }
        }

        public XP StartDistance
        {
            get { return startDistance; }
            set { startDistance = value; }
        }

        // The warrior logic's bool L, which C# cannot hold beside get_L (side):
        // whether the model is in its side's list of player-chosen targets (UK keeps it in Copy).
        public bool IsTargeted
        {
            get { return copy != null; }
        }

        // The input's get_L() (VH's tap test): the model's hit area, read as Bounds at the call
        // site since get_L is the side.
        protected MapBounds bounds;

        public MapBounds Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }
    }
}
