/*
 * Holds one resting visual state of a control (position, scale and alpha), blends two such states,
 * and writes one onto an entity. ControlInfo keeps an array of these and fills them through
 * ControlInfoBuilder presets. In Apply it either pushes one directly or builds a blended one with
 * Lerp, and ApplyTo then copies it to the entity. Several property pairs read and write the same
 * three fields: Position and Pos, Scale and Size, and the letter-named accessors.
 */
using UnityEngine;

namespace A
{
    /// <summary>
    /// 一个平稳态的状态信息：位置、缩放与透明度
    /// </summary>
    public sealed class BasicState
    {
        /// <summary>
        /// A parameterless instance starts from ZP.Zero, K.bi and K.E and keeps those values until
        /// a preset or setter overwrites the matching field.
        /// </summary>
        protected ZP mPosition = ZP.Zero;
        protected XP mScale = K.bi;
        protected XP mAlpha = K.E;

        public BasicState()
        {
        }

        public BasicState(Vector2 position, XP scale, XP alpha)
        {
            mPosition = ZP.D(position);
            mScale = scale;
            mAlpha = alpha;
        }

        public ZP Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        /// <summary>
        /// EndCampaignScreen's name for Position (it calls this class ButtonState).
        /// </summary>
        public ZP Pos
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        public XP X
        {
            // X and Y write single components of mPosition; Lerp relies on them to build the
            // result position one axis at a time.
            get { return mPosition.cmr; }
            set { mPosition.cmr = value; }
        }

        public XP Y
        {
            get { return mPosition.cms; }
            set { mPosition.cms = value; }
        }

        public XP Scale
        {
            get { return mScale; }
            set { mScale = value; }
        }

        public XP Alpha
        {
            get { return mAlpha; }
            set { mAlpha = value; }
        }

        /// <summary>
        /// EndCampaignScreen's name for Scale.
        /// </summary>
        public XP Size
        {
            get { return Scale; }
            set { Scale = value; }
        }

        public static BasicState Lerp(BasicState from, BasicState to, XP t)
        {
            // At either endpoint value of t the input object itself is returned, not a new one, so
            // a caller that edits the result edits that stored state; for any other t a fresh
            // state is built.
            if (XP.IsEqual(t, OM.bwp))
            {
                return from;
            }
            if (XP.IsEqual(t, OM.bwq))
            {
                return to;
            }

            BasicState result = new BasicState();
            // Each of the four components is blended separately by CQ.F with the same t.
            result.Scale = CQ.F(from.Scale, to.Scale, t);
            result.Alpha = CQ.F(from.Alpha, to.Alpha, t);
            result.X = CQ.F(from.X, to.X, t);
            result.Y = CQ.F(from.Y, to.Y, t);
            return result;
        }

        public void ApplyTo(K entity)
        {
            entity.Scale = mScale;
            entity.Alpha = mAlpha;
            entity.Position = mPosition;
        }

        // Letter names: C = Position, E = Scale, F = Alpha.
        [System.Runtime.CompilerServices.SpecialName]
        public ZP get_C() { return Position; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(ZP value) { Position = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public XP get_E() { return Scale; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(XP value) { Scale = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public XP get_F() { return Alpha; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_F(XP value) { Alpha = value; }

        // LJ sets a horizontal appearing offset as C with a number: X.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP value) { X = value; }
    }
}
