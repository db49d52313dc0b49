/*
 * Holds the per-control state machine behind a UI element: an array of stable BasicStates, a phase
 * id, a composite value and per-transition curve choices. It also handles activation, click
 * notification and pixel hit testing. Apply reads the current phase, either takes one stable state
 * or blends two of them with a curve applied to the composite value, and writes the result onto
 * Entity. ControlInfoBuilder presets fill the stable states after construction, and callers set
 * CompositeStateId and CompositeState before calling Apply or one of its aliases (Refresh, Init,
 * Size, D). All the click-style events share one delegate, which RaiseNotified fires with the
 * control as sender.
 */
using UnityEngine;
using System;

using Consts = Global.Consts.UI;

namespace A
{
    /// <summary>
    /// 控件信息结构.一份信息被一个控件拥有。
    /// </summary>
    public sealed partial class ControlInfo
    {
        // saved for performance reason.
        Color32[] mColor32s;

        /// <summary>
        /// Indexed by (int)EStableState; the constructor sizes it from VQ and creates BasicStates
        /// only for the range its loop covers.
        /// </summary>
        protected BasicState[] mBasicStableStates;

        /// <summary>
        /// Curve choice per transition; for each blending phase Apply picks an entry by an index
        /// read from VQ.
        /// </summary>
        protected EUsageStatus[] mStateGroup;

        UControlInfoCompositeStateId mCompositeStateId;

        /// <summary>
        /// Being readonly, the same OM instance lasts for the whole ControlInfo, and the
        /// CompositeState setter copies Value into it.
        /// </summary>
        readonly OM mCompositeState;

        public bool CheckAlpha { get; set; }

        public XP FloatValue { get; set; }

        #region enums

        public enum EStableState
        {
            /// <summary>
            /// 初始状态
            /// </summary>
            Initial = 0,
            /// <summary>
            /// 持续状态
            /// </summary>
            Normal = 1,
            /// <summary>
            /// 淡出终了
            /// </summary>
            FadedOut = 2,
            /// <summary>
            /// 消失
            /// </summary>
            Vanished = 3,
            Selected = 4,
            Done = 5,
            MAX = 6,

            // EndCampaignScreen's names.
            eUpFromDisabled = Initial,
            eDownFromEnabled = Normal,
            eOnFromMouse = Selected,
            eFromSelect = Done,
            eToFromSelect = FadedOut,

            // PurchasePanel's name for the state a control appears from.
            Appearing = Initial
        }

        /// <summary>
        /// 组合控件当前所处的组合状态
        /// </summary>
        public enum UControlInfoCompositeStateId
        {
            Phase0 = 0,
            Phase1 = 1,
            Phase2 = 2,
            Phase3 = 3,
            Phase4 = 4,
            Phase5 = 5,
            Phase6 = 6,
            Phase7 = 7,
            Phase8 = 8,
            Phase9 = 9,
            Phase10 = 10,
            Phase11 = 11,

            // Letter names (ZD.XD.C ...) of the phases, in order.
            C = Phase0,
            D = Phase1,
            E = Phase2,
            F = Phase3,
            G = Phase4,
            H = Phase5,
            I = Phase6,
            J = Phase7,
            K = Phase8,
            L = Phase9,
            M = Phase10,
            N = Phase11
        }

        /// <summary>
        /// 状态之间插值时使用的曲线
        /// </summary>
        public enum EUsageStatus
        {
            TS = 0,
            TD = 1,
            AS = 2,
            AD = 3,
            AH = 4
        }
        #endregion

        //! 控件挂载对象
        public K Entity { get; set; }

        /// <summary>
        /// 点击音效
        /// </summary>
        public AudioClip ClickSound { get; set; }

        #region ctors

        public ControlInfo(K entity)
        {
            // Both arrays are sized from VQ values; a cast index outside these lengths throws
            // IndexOutOfRangeException in GetStableState or Apply.
            mBasicStableStates = new BasicState[VQ.C(10012)];
            mStateGroup = new EUsageStatus[VQ.C(10016)];

            mCompositeState = new OM();
            mRatio = XP.D(VQ.cte(10020));
            mIsActivated = VQ.C(10024) != 0;
            mPassAlphaThreshold = Consts.Button.LargerSensitiveAreaScale;

            Entity = entity;
            // Only slots in this loop's range get a BasicState; any slot outside it stays null
            // until something assigns it.
            for (int i = VQ.C(10028); i < VQ.C(10036); i += VQ.C(10032))
            {
                mBasicStableStates[i] = new BasicState();
            }

            // Eleven curve entries are written, with indices and values read from VQ.
            mStateGroup[VQ.C(10040)] = (EUsageStatus)VQ.C(10044);
            mStateGroup[VQ.C(10048)] = (EUsageStatus)VQ.C(10052);
            mStateGroup[VQ.C(10056)] = (EUsageStatus)VQ.C(10060);
            mStateGroup[VQ.C(10064)] = (EUsageStatus)VQ.C(10068);
            mStateGroup[VQ.C(10072)] = (EUsageStatus)VQ.C(10076);
            mStateGroup[VQ.C(10080)] = (EUsageStatus)VQ.C(10084);
            mStateGroup[VQ.C(10088)] = (EUsageStatus)VQ.C(10092);
            mStateGroup[VQ.C(10096)] = (EUsageStatus)VQ.C(10100);
            mStateGroup[VQ.C(10104)] = (EUsageStatus)VQ.C(10108);
            mStateGroup[VQ.C(10112)] = (EUsageStatus)VQ.C(10116);
            mStateGroup[VQ.C(10120)] = (EUsageStatus)VQ.C(10124);
        }
        #endregion

        #region Events

        EventHandler _mEventInternal;

        public event EventHandler Notified
        {
            add
            {
                _mEventInternal += value;
            }

            remove
            {
                _mEventInternal -= value;
            }
        }

        /// <summary>
        /// 通知外部
        /// </summary>
        public void RaiseNotified()
        {
            // The delegate and a ButtonEventArgs wrapping this control are passed to CM.C;
            // Notified, Click, clicked, OnSelect and add_C all feed that one delegate.
            CM.C(_mEventInternal, this, new UG.ButtonEventArgs(this));
        }

        #endregion

        /**
         * 取得某个平稳态的状态信息。
         */
        public BasicState GetStableState(EStableState stableState)
        {
            // Returns the stored object itself, so edits to the result change what Apply writes
            // later.
            return mBasicStableStates[(int)stableState];
        }

        #region properties. StateGroup

        public EUsageStatus[] StateGroup
        {
            get
            {
                return mStateGroup;
            }

            set
            {
                mStateGroup = value;
            }
        }
        #endregion

        #region properties. CompositeStateId

        public UControlInfoCompositeStateId CompositeStateId
        {
            get
            {
                return mCompositeStateId;
            }

            set
            {
                mCompositeStateId = value;
            }
        }
        #endregion

        #region properties. CompositeState

        public OM CompositeState
        {
            get
            {
                return mCompositeState;
            }

            set
            {
                // Copies value.Value into the existing instance instead of replacing it, so
                // references handed out earlier by the getter or get_C see the change; a null
                // value throws.
                mCompositeState.Value = value.Value;
            }
        }
        #endregion

        #region properties. Ratio

        protected XP mRatio;

        public XP Ratio
        {
            get
            {
                return mRatio;
            }

            set
            {
                mRatio = value;
            }
        }
        #endregion

        #region properties. IsActivated

        protected bool mIsActivated;
        public bool IsActivated
        {
            get
            {
                return mIsActivated;
            }

            set
            {
                mIsActivated = value;
            }
        }
        #endregion

        #region properties. PassAlphaThreshold

        protected XP mPassAlphaThreshold;

        public XP PassAlphaThreshold
        {
            get
            {
                return mPassAlphaThreshold;
            }

            set
            {
                mPassAlphaThreshold = value;
            }
        }

        #endregion

        public bool HitTest(Vector2 position)
        {
            // Mathf.RoundToInt rounds each coordinate to the nearest integer (halves go to the
            // even one) before the pixel lookup through D.
            return D(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y));
        }

        public void SetAllPositions(ZP position)
        {
            // The loop's start, end and step come from VQ; each visited index is cast to
            // EStableState, so every such slot must hold a BasicState.
            for (int i = VQ.C(9840); i < VQ.C(9848); i += VQ.C(9844))
            {
                EStableState stableState = (EStableState)i;
                GetStableState(stableState).Position = position;
            }
        }

        public void SetAllAlphas(XP alpha)
        {
            for (int i = VQ.C(9852); i < VQ.C(9860); i += VQ.C(9856))
            {
                EStableState stableState = (EStableState)i;
                GetStableState(stableState).Alpha = alpha;
            }
        }

        public void SetAllScales(XP scale)
        {
            for (int i = VQ.C(9864); i < VQ.C(9872); i += VQ.C(9868))
            {
                EStableState stableState = (EStableState)i;
                GetStableState(stableState).Scale = scale;
            }
        }

        public void CombineScales(XP scale)
        {
            for (int i = VQ.C(9876); i < VQ.C(9884); i += VQ.C(9880))
            {
                EStableState stableState = (EStableState)i;
                BasicState state = GetStableState(stableState);
                // Each state's current scale is combined with the argument through XP.C, whereas
                // SetAllScales overwrites it.
                state.Scale = XP.C(state.Scale, scale);
            }
        }

        public bool IsOpaqueAt(int x, int y)
        {
            // Entity must be a TB, or the cast throws InvalidCastException.
            TB image = (TB)Entity;
            if (mColor32s == null)
            {
                // The argument is the mip level; the pixels are read once and cached, so a texture
                // later set on the entity is not read again.
                mColor32s = image.Texture.Texture.GetPixels32(VQ.C(9888));
            }

            // Unity's pixel array starts at the bottom row, so y is flipped: for a 4x3 texture, x
            // 1 and y 0 give (3 - 1 - 0) * 4 + 1 = 9, the second pixel of the top row.
            int index = (image.Texture.Height - 1 - y) * image.Texture.Width + x;
            // An index past either end of the cached array returns a result read from VQ instead
            // of throwing.
            if (index >= mColor32s.Length || index < VQ.C(9892))
            {
                return VQ.C(9896) != 0;
            }

            Color32 color = mColor32s[index];
            // Alpha below a threshold read from VQ gives one result, and any other alpha gives the
            // other.
            if (color.a < VQ.cte(9900))
            {
                return VQ.C(9904) != 0;
            }
            return VQ.C(9908) != 0;
        }

        protected XP EvaluateCurve(OM compositeState, EUsageStatus usage)
        {
            // The enum value is shifted by a VQ offset before matching, so which EUsageStatus
            // reaches which case depends on that offset. Cases 0 to 2 return the composite value
            // itself, that value combined with itself through XP.C, and a mix of the value with
            // three VQ values.
            switch ((int)usage - VQ.C(9912))
            {
                case 0:
                    return compositeState.Value;
                case 1:
                    return XP.C(compositeState.Value, compositeState.Value);
                case 2:
                    return XP.F(XP.D(VQ.cte(9916)), XP.C(XP.F(XP.D(VQ.cte(9920)), compositeState.Value), XP.F(XP.D(VQ.cte(9924)), compositeState.Value)));
                default:
                    // Any other shifted value falls through to OM.bwq, which BasicState.Lerp
                    // matches as its second endpoint and answers with the target state unchanged.
                    return OM.bwq;
            }
        }

        protected BasicState Interpolate(EStableState from, EStableState to, OM compositeState, EUsageStatus usage)
        {
            XP t = EvaluateCurve(compositeState, usage);
            // The stored states are passed directly, and Lerp may hand one of them back as the
            // result.
            return BasicState.Lerp(mBasicStableStates[(int)from], mBasicStableStates[(int)to], t);
        }

        /// <summary>
        /// 按当前组合状态求出状态信息并写入挂载对象
        /// </summary>
        public void Apply()
        {
            BasicState state;
            // Phases 0, 2, 4, 6, 8 and 10 apply one stable state as it is; phases 1, 3, 5, 7 and 9
            // blend two of them with the curve chosen from mStateGroup; Phase11 and any unlisted
            // value fall to the default case.
            switch (mCompositeStateId)
            {
                case UControlInfoCompositeStateId.Phase0:
                    state = GetStableState((EStableState)VQ.C(9928));
                    break;
                case UControlInfoCompositeStateId.Phase1:
                    state = Interpolate((EStableState)VQ.C(9932), (EStableState)VQ.C(9936), mCompositeState, mStateGroup[VQ.C(9940)]);
                    break;
                case UControlInfoCompositeStateId.Phase2:
                    state = GetStableState((EStableState)VQ.C(9944));
                    break;
                case UControlInfoCompositeStateId.Phase3:
                    state = Interpolate((EStableState)VQ.C(9948), (EStableState)VQ.C(9952), mCompositeState, mStateGroup[VQ.C(9956)]);
                    break;
                case UControlInfoCompositeStateId.Phase4:
                    state = GetStableState((EStableState)VQ.C(9960));
                    break;
                case UControlInfoCompositeStateId.Phase5:
                    // Phases 5 and 9 pass mCompositeState.C() to the blend rather than the
                    // composite state itself.
                    state = Interpolate((EStableState)VQ.C(9964), (EStableState)VQ.C(9968), mCompositeState.C(), mStateGroup[VQ.C(9972)]);
                    break;
                case UControlInfoCompositeStateId.Phase6:
                    state = GetStableState((EStableState)VQ.C(9976));
                    break;
                case UControlInfoCompositeStateId.Phase7:
                    state = Interpolate((EStableState)VQ.C(9980), (EStableState)VQ.C(9984), mCompositeState, mStateGroup[VQ.C(9988)]);
                    break;
                case UControlInfoCompositeStateId.Phase8:
                    state = GetStableState((EStableState)VQ.C(9992));
                    break;
                case UControlInfoCompositeStateId.Phase9:
                    state = Interpolate((EStableState)VQ.C(9996), (EStableState)VQ.C(10000), mCompositeState.C(), mStateGroup[VQ.C(10004)]);
                    break;
                case UControlInfoCompositeStateId.Phase10:
                    state = GetStableState((EStableState)VQ.C(10008));
                    break;
                default:
                    // A fresh BasicState carries the class defaults ZP.Zero, K.bi and K.E.
                    state = new BasicState();
                    break;
            }
            // The chosen state is written to Entity in every branch, including the default.
            state.ApplyTo(Entity);
        }

        #region Letter names

        // ZD.XD is UControlInfoCompositeStateId (the Gameplay call sites name it so). get_C()
        // returns the composite state timer; call sites that read get_C() as the phase, the delay
        // or the activation flag use CompositeStateId, Ratio and IsActivated.

        [System.Runtime.CompilerServices.SpecialName]
        public OM get_C()
        {
            return CompositeState;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(UControlInfoCompositeStateId value)
        {
            CompositeStateId = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            IsActivated = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP value)
        {
            Ratio = value;
        }

        /// <summary>
        /// Same as PassAlphaThreshold.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public XP get_D()
        {
            return PassAlphaThreshold;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_D(XP value)
        {
            PassAlphaThreshold = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void add_C(EventHandler value)
        {
            Notified += value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void remove_C(EventHandler value)
        {
            Notified -= value;
        }

        public BasicState C(EStableState stableState)
        {
            return GetStableState(stableState);
        }

        public void C(ZP position)
        {
            SetAllPositions(position);
        }

        public void C()
        {
            RaiseNotified();
        }

        public bool C(Vector2 position)
        {
            return HitTest(position);
        }

        public void D()
        {
            Apply();
        }

        public bool D(int x, int y)
        {
            return IsOpaqueAt(x, y);
        }

        public void E(XP alpha)
        {
            SetAllAlphas(alpha);
        }

        public void F(XP scale)
        {
            SetAllScales(scale);
        }

        // Readable callers: Click / clicked / OnSelect = Notified, PerformClick = RaiseNotified,
        // Enable / clickEnabled = IsActivated, SetPosition = SetAllPositions, Refresh = Apply.

        public event EventHandler Click
        {
            add { Notified += value; }
            remove { Notified -= value; }
        }

        public event EventHandler clicked
        {
            add { Notified += value; }
            remove { Notified -= value; }
        }

        public event EventHandler OnSelect
        {
            add { Notified += value; }
            remove { Notified -= value; }
        }

        public void PerformClick()
        {
            RaiseNotified();
        }

        public bool Enable
        {
            get { return IsActivated; }
            set { IsActivated = value; }
        }

        public bool clickEnabled
        {
            get { return IsActivated; }
            set { IsActivated = value; }
        }

        public void SetPosition(ZP position)
        {
            SetAllPositions(position);
        }

        public void Refresh()
        {
            Apply();
        }

        /// <summary>
        /// BattlegroundsPanel's name for Apply after SetPosition.
        /// </summary>
        public void Size()
        {
            Apply();
        }

        #endregion

        #region EndCampaignScreen's names

        // GetStable = GetStableState. Appear, Delay and Anim.Curve have no counterpart in this
        // class: they are kept as set, and nothing here reads them back (the button shows at
        // once). Init = Apply.

        public BasicState GetStable(EStableState stableState)
        {
            return GetStableState(stableState);
        }

        public enum EAppear
        {
            Delayed
        }

        public sealed class AnimSettings
        {
            public Curves Curve { get; set; }
        }

        public EAppear Appear { get; set; }

        public XP Delay { get; set; }

        /// <summary>
        /// Anim is created with the object and has no setter; only its Curve can be changed.
        /// </summary>
        public AnimSettings Anim { get; } = new AnimSettings();

        public void Init()
        {
            Apply();
        }

        #endregion
    }

    /// <summary>
    /// Interpolation curve named by EndCampaignScreen's done button.
    /// </summary>
    public enum Curves
    {
        Linear
    }
}
