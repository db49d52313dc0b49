/*
 * A level object on the battle map: a Model that holds its kind, data, amount, weight and damage
 * and collapse levels, and turns them into a shader and tint. Setting State, Collapse or Damage to
 * a new value calls UpdateLook. A collapse above a threshold overrides the state; otherwise the
 * state picks a fixed colour, or a tint scaled by Damage. SetShaderMode swaps the renderer's
 * shader only when the mode changes, and it remembers the last mode in shaderMode. The set_L
 * overloads choose which field to write from the argument's type.
 */
using System;
using A;
using UnityEngine;

namespace A
{
    public sealed partial class V : Model
    {
        protected ELevelObj levelObj;
        protected JC.GC data;
        protected bool marked;
        protected XP amount;
        protected bool collidable;
        private EState state;
        protected EShaderMode shaderMode;
        protected XP collapse;
        protected XP damage;
        /// <summary>
        /// Exposed as Soul.
        /// </summary>
        private IL dt;

        public V()
        {
            // The starting values come from the VQ table. state and shaderMode keep the enum
            // default, which is Normal.
            levelObj = (ELevelObj)VQ.C(1952);
            data = new JC.GC();
            amount = (XP)VQ.cte(1956);
            collidable = VQ.C(1960) != 0;
            collapse = (XP)VQ.cte(1964);
            damage = (XP)VQ.cte(1968);
        }

        public ELevelObj LevelObj
        {
            get { return levelObj; }
            set { levelObj = value; }
        }

        public IL Soul
        {
            get { return dt; }
            set { dt = value; }
        }

        public JC.GC Data
        {
            get { return data; }
            set { data = value; }
        }

        public bool Marked
        {
            get { return marked; }
            set { marked = value; }
        }

        public XP Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public bool Collidable
        {
            get { return collidable; }
            set { collidable = value; }
        }

        public EState State
        {
            get { return state; }
            set
            {
                // Writing the current state again does no shader or tint work.
                if (state != value)
                {
                    state = value;
                    UpdateLook();
                }
            }
        }

        public XP Collapse
        {
            get { return collapse; }
            set
            {
                if (collapse != value)
                {
                    collapse = value;
                    UpdateLook();
                }
            }
        }

        public XP Damage
        {
            get { return damage; }
            set
            {
                if (damage != value)
                {
                    damage = value;
                    UpdateLook();
                }
            }
        }

        protected void UpdateLook()
        {
            EShaderMode mode;
            Color colour;

            // Collapse takes precedence: above the threshold, the collapsed tint is shown whatever
            // State holds.
            if (Collapse > (XP)VQ.cte(1920))
            {
                mode = (EShaderMode)VQ.C(1924);
                // Unity's Color.Lerp clamps t to the range 0 to 1, so a collapse above 1 gives the
                // full collapsed colour.
                colour = Color.Lerp(Color.white, Global.Consts.Battle.LevelObjs.Colour.Collapsed, Collapse.dfh());
            }
            else
            {
                // The state, less a table constant, selects one of three fixed looks. Every other
                // value, including ones outside the enum, falls to the damage tint.
                switch ((int)state - VQ.C(1928))
                {
                    case 0:
                        mode = (EShaderMode)VQ.C(1932);
                        colour = Global.Consts.Battle.Powerups.Colour.ForceNoEffect;
                        break;

                    case 1:
                        mode = (EShaderMode)VQ.C(1936);
                        colour = QI.PotentialDropTargetColour;
                        break;

                    case 2:
                        mode = (EShaderMode)VQ.C(1940);
                        colour = QI.ActualDropTargetColour;
                        break;

                    default:
                        mode = (EShaderMode)VQ.C(1944);
                        // Same clamped blend as the collapse case: a Damage of 0 stays white, and
                        // 1 or more gives the full damage colour.
                        colour = Color.Lerp(Color.white, Global.Consts.Battle.LevelObjs.Colour.Damage, Damage.dfh());
                        break;
                }
            }

            // The shader is switched first, then the tint is written to the material.
            SetShaderMode(mode);
            Tint = colour;
        }

        protected void SetShaderMode(EShaderMode mode)
        {
            // A new object caches Normal, so its first request for Normal returns here without
            // touching the renderer.
            if (shaderMode == mode)
            {
                return;
            }

            // In Unity, renderer.material gives this renderer its own material instance, so the
            // shader change does not reach other objects that share the asset.
            MeshRenderer meshRenderer = K.GetComponentInChildren<MeshRenderer>();

            switch (mode)
            {
                case EShaderMode.Normal:
                    meshRenderer.material.shader = Shader.Find(UQ.C(6656));
                    break;

                case EShaderMode.Tinted:
                    // On Metro and WP8 the tinted mode uses the normal shader, yet shaderMode
                    // still records Tinted.
                    meshRenderer.material.shader = Shader.Find(!Platform.IsUnityMetro && !Platform.IsUnityWP8 ? UQ.C(6671) : UQ.C(6656));
                    break;
            }

            // Recorded even for a mode that neither case handles.
            shaderMode = mode;
        }

        // XP L: the weight JC.Rank gives the object and JC.D draws by.
        protected XP weight;

        public XP Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        // Copied from LevelObjData.m_destructable when JC creates the object.
        protected bool destructable;

        public bool Destructable
        {
            get { return destructable; }
            set { destructable = value; }
        }

        // set_L by argument type (get_L is read at the call sites through the
        // readable members, as its return types differ): kind, destructable flag, weight.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(ELevelObj value)
        {
            LevelObj = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(bool value)
        {
            Destructable = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public new void set_L(XP value)
        {
            // 'new' hides an inherited set_L(XP). Through a V reference this writes Weight;
            // through a base-typed reference the inherited method runs.
            Weight = value;
        }

        // The tutorial's name: the kind the registries (JC) list it under.
        public ELevelObj Kind
        {
            get { return LevelObj; }
            set { LevelObj = value; }
        }

        // The tutorial's Selectable marks the buildings an item may be dropped
        // on: the level object's Marked flag, which no other code sets.
        public bool Selectable
        {
            get { return Marked; }
            set { Marked = value; }
        }

        public enum EState : int
        {
            Normal = 0,
            ForceNoEffect = 1,
            PowerupA = 2,
            PowerupB = 3,
            // V.T.Replaced (XI.ReplaceLevelObj): the state a building swapped for a
            // new one is left in.
            Replaced = 4,
        }

        protected enum EShaderMode : int
        {
            Normal = 0,
            Tinted = 1,
        }
    }
}
