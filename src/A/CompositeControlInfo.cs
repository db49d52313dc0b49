/*
 * Builds and drives a three-part control: a main image and a badge image taken from
 * builder.LabelPool, and a numeric text label from builder.Hud. The main image's ControlInfo does
 * the state handling, and badge and label are attached to the layout object OJ with the main image
 * as the second argument. Changing Count rewrites the label text and recomputes the badge and
 * label offsets. Changing IsActivated swaps between the active and inactive appearance sets, and
 * setting Position pushes a position into every stable state and reapplies it. The inactive set
 * starts equal to the active one until SetInactiveAppearance replaces it.
 */
using UnityEngine;

namespace A
{
    /// <summary>
    /// 组合控件：主图、附图与数字标签
    /// </summary>
    public sealed class CompositeControlInfo
    {
        protected TB mMain;
        protected TB mBadge;
        protected WB mLabel;
        protected OJ mLayout;
        protected UG mOwner;

        // 激活时使用
        protected FastTexture mActiveTexture;
        protected FastTexture mActiveBadgeTexture;
        protected Color mActiveLabelColor;

        // 未激活时使用
        protected FastTexture mInactiveTexture;
        protected FastTexture mInactiveBadgeTexture;
        protected Color mInactiveLabelColor;

        /// <summary>
        /// When false, the Position setter ignores the stored position and uses sDefaultPosition;
        /// mPosition is still kept, so switching back restores it.
        /// </summary>
        bool mUseCustomPosition;
        protected bool mIsActivated;
        protected ZP mPosition;
        protected int mCount;
        ControlInfo mControlInfo;

        protected static Vector2 sDefaultPosition = new Vector2(VQ.cte(11044), VQ.cte(11048));

        public CompositeControlInfo(DC builder, UG owner, FastTexture texture, FastTexture badgeTexture, TO label, Color labelColor, XP width, int order)
        {
            mUseCustomPosition = VQ.C(11004) != 0;
            mIsActivated = VQ.C(11008) != 0;
            mCount = VQ.C(11012);

            mOwner = owner;
            mActiveTexture = texture;
            mActiveBadgeTexture = badgeTexture;
            mActiveLabelColor = labelColor;
            mInactiveTexture = texture;
            mInactiveBadgeTexture = badgeTexture;
            mInactiveLabelColor = labelColor;

            // ControlInfoBuilder.Create copies mMain's current position into its stable states, so
            // the ControlInfo is built only after mMain has been taken from the pool and set up.
            mMain = builder.LabelPool.C();
            mMain.set_L(texture);
            mMain.N();
            mMain.Order = order;
            mControlInfo = ControlInfoBuilder.Create(mMain);

            mBadge = builder.LabelPool.C();
            mBadge.set_L(badgeTexture);
            mBadge.N();
            // The badge and label draw orders are offsets from the main order, and their scales
            // are derived from width through XP.C.
            mBadge.Order = order + VQ.C(11016);
            mBadge.Scale = XP.C(XP.D(VQ.cte(11020)), width);

            mLabel = builder.Hud.C();
            mLabel.set_L(label);
            mLabel.Order = order + VQ.C(11024);
            mLabel.Scale = XP.C(XP.D(VQ.cte(11028)), width);
            mLabel.Colour = labelColor;

            mLayout = new OJ();
            // mPosition is assigned to the field directly rather than through Position, so no
            // stable state is moved here.
            mPosition = ZP.D(new Vector2(Stage.ScreenWidth / VQ.C(11032), Stage.ScreenHeight / VQ.C(11036)));
            Attach();
            // Count's setter does its layout work only if this value differs from the initial
            // mCount read above; otherwise the label keeps the text passed in.
            Count = VQ.C(11040);
            owner.C(mControlInfo);
        }

        public bool UseCustomPosition
        {
            get
            {
                return mUseCustomPosition;
            }

            set
            {
                // Does nothing when the value is unchanged; on a change the stored mPosition is
                // reapplied, so the control switches between the custom and the default position.
                if (mUseCustomPosition != value)
                {
                    mUseCustomPosition = value;
                    Position = mPosition;
                }
            }
        }

        public bool IsActivated
        {
            get
            {
                return mIsActivated;
            }

            set
            {
                if (mIsActivated != value)
                {
                    mIsActivated = value;
                    if (mIsActivated)
                    {
                        // Both branches set the ControlInfo's activation flag from VQ values and
                        // call N() again after swapping the main texture.
                        mControlInfo.IsActivated = VQ.C(10960) != 0;
                        mMain.set_L(mActiveTexture);
                        mMain.N();
                        mBadge.set_L(mActiveBadgeTexture);
                        mBadge.Alpha = XP.D(VQ.C(10964));
                        mLabel.Colour = mActiveLabelColor;
                        mLabel.Alpha = XP.D(VQ.C(10968));
                    }
                    else
                    {
                        mControlInfo.IsActivated = VQ.C(10972) != 0;
                        mMain.set_L(mInactiveTexture);
                        mMain.N();
                        mBadge.set_L(mInactiveBadgeTexture);
                        mBadge.Alpha = XP.D(VQ.C(10976));
                        mLabel.Colour = mInactiveLabelColor;
                        mLabel.Alpha = XP.D(VQ.C(10980));
                    }
                }
            }
        }

        public ZP Position
        {
            get
            {
                return mPosition;
            }

            set
            {
                mPosition = value;
                // mPosition always stores the value, but the stable states receive
                // sDefaultPosition unless custom positioning is on. Apply then writes the current
                // phase's state to mMain, and mLayout.D() runs the layout for the badge and label.
                ZP position = !mUseCustomPosition ? ZP.D(sDefaultPosition) : mPosition;
                mControlInfo.SetAllPositions(position);
                mControlInfo.Apply();
                mLayout.D();
            }
        }

        public int Count
        {
            get
            {
                return mCount;
            }

            set
            {
                if (mCount != value)
                {
                    mCount = value;
                    // Badge and label are detached while the text changes and their positions are
                    // rewritten, then attached again to mMain.
                    Detach();
                    mLabel.set_L(mCount.ToString());
                    // The text is set and Q() called before mLabel.Width is read below.
                    mLabel.Q();

                    // Badge and label widths are combined with their scales through XP.C, the
                    // spacing is scaled by Stage.FixNoStretch, and totalWidth joins badge, spacing
                    // and label.
                    XP badgeWidth = XP.C(mBadge.Width, mBadge.Scale);
                    XP spacing = XP.C(XP.D(VQ.C(10984)), Stage.FixNoStretch);
                    XP labelWidth = XP.C(mLabel.Width, mLabel.Scale);
                    XP totalWidth = XP.E(XP.E(badgeWidth, spacing), labelWidth);

                    // Both offsets are taken from mMain.Position through ZP.L, with horizontal
                    // parts built from badgeWidth, labelWidth and totalWidth, so a count with more
                    // digits shifts both pieces.
                    mBadge.Position = ZP.L(mMain.Position, new ZP(XP.D(XP.F(badgeWidth, totalWidth), XP.D(VQ.C(10988))), XP.C(XP.D(VQ.C(10992)), Stage.FixNoStretch)));
                    mLabel.Position = ZP.L(mMain.Position, new ZP(XP.D(XP.F(totalWidth, labelWidth), XP.D(VQ.C(10996))), XP.C(XP.D(VQ.C(11000)), Stage.FixNoStretch)));
                    Attach();
                }
            }
        }

        public ControlInfo ControlInfo
        {
            get
            {
                return mControlInfo;
            }

            // The setter only assigns the field and does not hand the new object to the owner;
            // later Position and IsActivated changes act on the new object.
            set
            {
                mControlInfo = value;
            }
        }

        public void SetInactiveAppearance(FastTexture texture, FastTexture badgeTexture, Color labelColor)
        {
            // Only stores the inactive set; it shows at the next change of IsActivated to false.
            mInactiveTexture = texture;
            mInactiveBadgeTexture = badgeTexture;
            mInactiveLabelColor = labelColor;
        }

        protected void Attach()
        {
            mLayout.C(mBadge, mMain);
            mLayout.C(mLabel, mMain);
        }

        protected void Detach()
        {
            mLayout.C(mBadge);
            mLayout.C(mLabel);
        }

        public void Refresh()
        {
            mLayout.D();
        }

        // Letter names: get_C/set_C(ZP) = Position, set_C(int) = Count, set_C(bool) =
        // UseCustomPosition, get_D/set_D = IsActivated (only Shop's gold button gets an inactive
        // look, and only it is switched by set_D, the star gate). Call sites that take get_C() as
        // the ControlInfo use ControlInfo.
        [System.Runtime.CompilerServices.SpecialName]
        public ZP get_C()
        {
            return Position;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(ZP value)
        {
            Position = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(int value)
        {
            Count = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            UseCustomPosition = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_D()
        {
            return IsActivated;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_D(bool value)
        {
            IsActivated = value;
        }

        /// <summary>GameplayGUI's name for the main image's ControlInfo.</summary>
        public ControlInfo Button
        {
            get
            {
                return ControlInfo;
            }
        }

        /// <summary>Shop's name for SetInactiveAppearance.</summary>
        public void C(FastTexture texture, FastTexture badgeTexture, Color labelColor)
        {
            SetInactiveAppearance(texture, badgeTexture, labelColor);
        }
    }
}
