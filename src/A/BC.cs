/*
 * Drives a battle warrior's look on its SkinnedMeshRenderer from a set of state flags and amounts.
 * Each appearance setter stores its value and calls UpdateAppearance only when the value differs.
 * UpdateAppearance picks one shader mode, tint colour and texture in a fixed priority
 * (transparent, then blacked out, then inactive, then active) and applies them through
 * SetShaderMode, the base class's set_L and the material's mainTexture. currentTexture and
 * shaderMode remember what was last written, so an unchanged texture or shader is not reassigned.
 * The SpecialName letter methods forward to the readable properties.
 */
using UnityEngine;

namespace A {
    public sealed class BC : W {
        /// <summary>
        /// Highlight kinds. NoEffect changes the look only in the active branch of
        /// UpdateAppearance, while Ability and Ultimate also count when the warrior is blacked out
        /// or inactive.
        /// </summary>
        public enum ZB {
            None,
            NoEffect,
            Ability,
            Ultimate
        }

        /// <summary>
        /// Each mode names the shader SetShaderMode loads. ColourBlend is value 0, so shaderMode
        /// starts as ColourBlend before this class has set any shader.
        /// </summary>
        protected enum ShaderMode {
            ColourBlend,
            Diffuse,
            Greyscale,
            Outlined
        }

        protected EWarrior warriorType = EWarrior.Warrior;
        protected NC.MC settings = new NC.MC();

        /// <summary>
        /// The texture UpdateAppearance last wrote to the material. It starts null, and the
        /// blackout branch reuses it so the shown texture stays as it was.
        /// </summary>
        protected Texture2D currentTexture;
        protected Texture2D baseTexture;
        protected Texture2D secondaryTexture;
        protected Texture2D tertiaryTexture;

        protected XP level = XP.D(0.0f);
        protected bool isMarked;
        protected bool isActive = true;
        private BC.ZB highlight;
        protected BC.ShaderMode shaderMode;
        /// <summary>
        /// When both flags are true, the secondary texture wins over the tertiary one.
        /// </summary>
        protected bool showSecondaryTexture;
        protected bool showTertiaryTexture;
        /// <summary>
        /// A non-zero amount selects the blackout branch and sets how far the tint moves toward
        /// BlackOutBodyColour; while transparent, it feeds the alpha instead.
        /// </summary>
        protected XP blackOutAmount = XP.D(0.0f);
        /// <summary>
        /// Chooses between the light and dark poison colours, but only counts while PoisonAmount
        /// passes the XP.H check in UpdateAppearance.
        /// </summary>
        protected XP poisonBlend = XP.D(0.0f);
        protected XP poisonAmount = XP.D(0.0f);
        protected bool isTransparent;
        protected bool isBerserk;
        protected bool isFlagged;
        private LL ih;

        public EWarrior WarriorType {
            get { return this.warriorType; }
            set { this.warriorType = value; }
        }

        // The warrior's mass (FJ.GetMass scaled by size and spells); it weighs pushes between
        // warriors. Its letter name is L, like Radius, Side and Info.
        protected XP mass;

        public XP Mass {
            get { return this.mass; }
            set { this.mass = value; }
        }

        public LL Info {
            get { return this.ih; }
            set { this.ih = value; }
        }

        // set_L by argument type (get_L is read at the call sites through the
        // readable members, as its return types differ).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(EWarrior value) {
            this.WarriorType = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(LL value) {
            this.Info = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(Texture2D value) {
            this.SecondaryTexture = value;
        }

        // Spell flags as SpellInfo sets them: N = the stone skin texture shown (StoneSkin),
        // Q = berserk (Berserker).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_N(bool value) {
            this.ShowSecondaryTexture = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Q(bool value) {
            this.IsBerserk = value;
        }

        public NC.MC Settings {
            get { return this.settings; }
            set { this.settings = value; }
        }

        public void SetMaterial(Material material) {
            // This method does not reset shaderMode or currentTexture. A later UpdateAppearance
            // that chooses the same mode or texture as before therefore leaves the new material's
            // own shader or texture in place.
            SkinnedMeshRenderer skinnedMeshRenderer = this.K.GetComponentInChildren<SkinnedMeshRenderer>();
            skinnedMeshRenderer.material = material;
            base.L();
        }

        public void SetTexture(Texture2D texture) {
            // The new texture shows at once only when UpdateAppearance picks baseTexture: when
            // transparent, when inactive, or when active with neither the secondary nor the
            // tertiary texture shown. While blacked out, the current texture stays.
            this.baseTexture = texture;
            this.UpdateAppearance();
        }

        public Texture2D SecondaryTexture {
            get { return this.secondaryTexture; }
            // Assigning does not refresh the look; the texture appears on the next
            // UpdateAppearance that shows it.
            set { this.secondaryTexture = value; }
        }

        public Texture2D TertiaryTexture {
            get { return this.tertiaryTexture; }
            set { this.tertiaryTexture = value; }
        }

        public Texture GetTexture() {
            SkinnedMeshRenderer skinnedMeshRenderer = this.K.GetComponentInChildren<SkinnedMeshRenderer>();
            // Reads what the renderer actually shows, which can differ from baseTexture, for
            // example the secondary texture while ShowSecondaryTexture is on.
            return skinnedMeshRenderer.material.mainTexture;
        }

        /// <summary>
        /// Level and IsMarked, unlike the flags below, do not trigger UpdateAppearance.
        /// </summary>
        public XP Level {
            get { return this.level; }
            set { this.level = value; }
        }

        public bool IsMarked {
            get { return this.isMarked; }
            set { this.isMarked = value; }
        }

        public bool IsActive {
            get { return this.isActive; }
            set {
                // This setter and the ones below refresh only on a real change, so setting the
                // same value again does not reapply a texture that was swapped in the meantime.
                if (this.isActive != value) {
                    this.isActive = value;
                    this.UpdateAppearance();
                }
            }
        }

        public BC.ZB Highlight {
            get { return this.highlight; }
            set {
                if (this.highlight != value) {
                    this.highlight = value;
                    this.UpdateAppearance();
                }
            }
        }

        public bool ShowSecondaryTexture {
            get { return this.showSecondaryTexture; }
            set {
                if (this.showSecondaryTexture != value) {
                    this.showSecondaryTexture = value;
                    this.UpdateAppearance();
                }
            }
        }

        public bool ShowTertiaryTexture {
            get { return this.showTertiaryTexture; }
            set {
                if (this.showTertiaryTexture != value) {
                    this.showTertiaryTexture = value;
                    this.UpdateAppearance();
                }
            }
        }

        public XP BlackOutAmount {
            get { return this.blackOutAmount; }
            set {
                if (XP.IsNotEqual(this.blackOutAmount, value)) {
                    this.blackOutAmount = value;
                    this.UpdateAppearance();
                }
            }
        }

        public XP PoisonBlend {
            get { return this.poisonBlend; }
            set {
                if (XP.IsNotEqual(this.poisonBlend, value)) {
                    this.poisonBlend = value;
                    this.UpdateAppearance();
                }
            }
        }

        public XP PoisonAmount {
            get { return this.poisonAmount; }
            set {
                if (XP.IsNotEqual(this.poisonAmount, value)) {
                    this.poisonAmount = value;
                    this.UpdateAppearance();
                }
            }
        }

        public bool IsTransparent {
            get { return this.isTransparent; }
            set {
                if (this.isTransparent != value) {
                    this.isTransparent = value;
                    this.UpdateAppearance();
                }
            }
        }

        public bool IsBerserk {
            get { return this.isBerserk; }
            set {
                if (this.isBerserk != value) {
                    this.isBerserk = value;
                    this.UpdateAppearance();
                }
            }
        }

        public bool IsFlagged {
            get { return this.isFlagged; }
            set {
                if (this.isFlagged != value) {
                    this.isFlagged = value;
                    this.UpdateAppearance();
                }
            }
        }

        protected void UpdateAppearance() {
            // The mode starts as the current one so the blackout branch can keep it. White is the
            // tint when no state changes it.
            BC.ShaderMode mode = this.shaderMode;
            Texture2D texture2D = this.baseTexture;
            Color color = Color.white;
            // The poison tint mixes the two poison colours by PoisonBlend; a berserk state,
            // checked next, replaces it.
            if (XP.H(this.PoisonAmount, XP.D(0.0f))) {
                color = Color.Lerp(Global.Consts.Battle.Warriors.PoisonedColourLight, Global.Consts.Battle.Warriors.PoisonedColourDark, this.PoisonBlend.dfh());
            }
            if (this.IsBerserk)
                color = Global.Consts.Battle.Warriors.BerserkerColour;
            // Transparency wins over every other state. The shader becomes Diffuse, the texture
            // stays baseTexture, and any poison or berserk tint is replaced by white, with only
            // the alpha derived from BlackOutAmount and 0.25.
            if (this.IsTransparent) {
                mode = BC.ShaderMode.Diffuse;
                color = new Color(1f, 1f, 1f, XP.C(XP.F(XP.D(1f), this.BlackOutAmount), XP.D(0.25f)).dfh());
            } else if (XP.H(this.BlackOutAmount, XP.D(0.0f))) {
                // The current mode is kept unless it is Outlined. For example, a warrior that was
                // inactive (Outlined) switches to Diffuse, while one in ColourBlend stays in
                // ColourBlend.
                mode = this.shaderMode != BC.ShaderMode.Outlined ? this.shaderMode : BC.ShaderMode.Diffuse;
                if (!this.IsTransparent) {
                    color = Color.Lerp(color, Global.Consts.Battle.Warriors.BlackOutBodyColour, this.BlackOutAmount.dfh());
                    // Reusing currentTexture makes the check at the end find no change, so
                    // whichever of the base, secondary or tertiary texture was showing stays.
                    texture2D = this.currentTexture;
                    // While blacked out, None and NoEffect keep the blended blackout colour;
                    // Ability and Ultimate switch to ColourBlend with the colours from QI.get_C
                    // and QI.get_D.
                    switch (this.highlight) {
                        case BC.ZB.Ability:
                            mode = BC.ShaderMode.ColourBlend;
                            color = QI.get_C();
                            break;
                        case BC.ZB.Ultimate:
                            mode = BC.ShaderMode.ColourBlend;
                            color = QI.get_D();
                            break;
                    }
                }
            } else if (!this.IsActive) {
                // An inactive warrior drops any poison or berserk tint. Its colour comes only from
                // the highlight, with black when there is none or for NoEffect.
                mode = BC.ShaderMode.Outlined;
                texture2D = this.baseTexture;
                switch (this.highlight) {
                    case BC.ZB.Ability:
                        color = new Color(0f, 0.6f, 1f, 1f);
                        break;
                    case BC.ZB.Ultimate:
                        color = new Color(1f, 0.8f, 0f, 1f);
                        break;
                    default:
                        color = new Color(0f, 0f, 0f, 1f);
                        break;
                }
            } else {
                if (this.ShowSecondaryTexture)
                    texture2D = this.SecondaryTexture;
                else if (this.ShowTertiaryTexture)
                    texture2D = this.TertiaryTexture;
                else
                    texture2D = this.baseTexture;
                switch (this.highlight) {
                    case BC.ZB.NoEffect:
                        mode = BC.ShaderMode.ColourBlend;
                        color = Global.Consts.Battle.Powerups.Colour.ForceNoEffect;
                        break;
                    case BC.ZB.Ability:
                        mode = BC.ShaderMode.ColourBlend;
                        color = QI.get_C();
                        break;
                    case BC.ZB.Ultimate:
                        mode = BC.ShaderMode.ColourBlend;
                        color = QI.get_D();
                        break;
                    // With no highlight, the mode is still ColourBlend, and the colour keeps the
                    // poison or berserk tint, or white.
                    default:
                        mode = BC.ShaderMode.ColourBlend;
                        break;
                }
            }
            this.SetShaderMode(mode);
            base.set_L(color);
            // Comparing with currentTexture avoids rewriting the material's texture when the pick
            // has not changed.
            if (texture2D != this.currentTexture) {
                SkinnedMeshRenderer skinnedMeshRenderer = this.K.GetComponentInChildren<SkinnedMeshRenderer>();
                skinnedMeshRenderer.material.mainTexture = texture2D;
                this.currentTexture = texture2D;
            }
        }

        protected void SetShaderMode(BC.ShaderMode mode) {
            // The check is against the remembered mode, not the material's real shader. Since the
            // field starts as ColourBlend, a first request for ColourBlend loads no shader.
            if (this.shaderMode == mode)
                return;
            SkinnedMeshRenderer skinnedMeshRenderer = this.K.GetComponentInChildren<SkinnedMeshRenderer>();
            switch (mode) {
                case BC.ShaderMode.Outlined:
                    // Shader.Find looks each shader up by name on every mode change, so these
                    // names must match shaders included in the build.
                    skinnedMeshRenderer.material.shader = Shader.Find("Custom/Warrior/Outlined Diffuse");
                    break;
                case BC.ShaderMode.ColourBlend:
                    skinnedMeshRenderer.material.shader = Shader.Find("Custom/Warrior/Colour Blend Diffuse");
                    break;
                case BC.ShaderMode.Greyscale:
                    skinnedMeshRenderer.material.shader = Shader.Find("Custom/Warrior/Greyscale Diffuse");
                    break;
                case BC.ShaderMode.Diffuse:
                    skinnedMeshRenderer.material.shader = Shader.Find("Custom/Warrior/Diffuse");
                    break;
            }
            // Stored after the assignment so the next call with the same mode returns early.
            this.shaderMode = mode;
        }

        // The tutorial's name: Light = Info, the warrior's logic (LL).
        public LL Light {
            // Returns the same reference as Info; there is no setter under this name.
            get { return this.Info; }
        }

        // Battle's names, by the order of the flags above (N = ShowSecondaryTexture,
        // Q = IsBerserk): L = IsMarked, O = ShowTertiaryTexture, P = IsTransparent; set_M with a
        // texture = TertiaryTexture (the zombie look, shown by O).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_L(bool value) {
            // IsMarked does not refresh the look.
            this.IsMarked = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_M(Texture2D value) {
            // The setter does not refresh the look; the new texture shows on the next
            // UpdateAppearance, for example when set_O turns ShowTertiaryTexture on.
            this.TertiaryTexture = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_O(bool value) {
            // Setting true while it is already true does nothing, so this will not bring in a
            // texture that was just changed through set_M.
            this.ShowTertiaryTexture = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_P() {
            return this.IsTransparent;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_P(bool value) {
            this.IsTransparent = value;
        }

        // SpellInfo's set_R: by the same order, R is the last flag, IsFlagged.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_R(bool value) {
            // Refreshes the look only when the value changes.
            this.IsFlagged = value;
        }

        // The warrior logic's L(texture): the per-level skin = SetTexture.
        public void L(Texture2D texture) {
            // Stores the base texture and refreshes the look at once.
            this.SetTexture(texture);
        }

        // AutoSpawn's L(material): a spawner's custom material = SetMaterial.
        public void L(Material material) {
            // Forwards to SetMaterial, which does not refresh the look.
            this.SetMaterial(material);
        }
    }
}
