/*
 * Moves a soul from its start point toward its owner warrior and then lets it drift away.
 * Initialize must run first, because it sets the curve, speeds, sizes and shake effects. Update
 * advances the float, flight, wave and shake timers each frame and then calls UpdatePosition and
 * UpdateSize. Those two methods recompute a target only at fixed delays, and Position and Size
 * blend between the previous and current targets by the step timers. The letter-named methods only
 * forward to the readable ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace A {
    public sealed partial class Soul {
        protected AL _owner;
        protected XP _leftRightSign;
        protected XP _averageSpeed;
        protected AQ _curveStart = AQ.get_K();
        protected AQ _curveEnd = AQ.get_K();
        protected AQ _direction = AQ.get_K();
        protected XP _floatingHeight = XP.D(ConstantTable.ReadSingle(356));
        protected AQ _startPos = AQ.get_K();
        protected AQ _targetPos = AQ.get_K();
        /// <summary>
        /// _positionTimer and _sizeTimer step at fixed delays. Position and Size read their
        /// fraction to blend from the previous step's value to the current one.
        /// </summary>
        protected OM _positionTimer = new OM();
        protected OM _scalePhase1Timer = new OM();
        protected OM _scalePhase2Timer = new OM();
        protected XP _minSize = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMin;
        protected XP _maxSize = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMax;
        protected XP _prevSize = XP.D(ConstantTable.ReadInt32(360));
        protected XP _size = XP.D(ConstantTable.ReadInt32(364));
        protected OM _sizeTimer = new OM();
        protected OM _floatTimer = new OM();
        protected OM _flightTimer = new OM();
        protected XP _waveTimer = XP.D(ConstantTable.ReadSingle(368));
        protected AQ _waveStart = AQ.get_K();
        protected AQ _waveEnd = AQ.get_K();
        protected XP _disappearSpeed = XP.D(ConstantTable.ReadSingle(372));
        protected XP _speed = Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed;
        protected XP _travelSpeed = XP.D(ConstantTable.ReadSingle(376));
        protected XP _floatingUpDuration = Global.Consts.Battle.Warriors.Souls.FlyingUpDuration;
        /// <summary>
        /// The array length comes from the constant table. Initialize fills every slot, and Update
        /// and UpdatePosition assume that it has.
        /// </summary>
        protected ShakeEffect[] _shakeEffects = new ShakeEffect[ConstantTable.ReadInt32(380)];
        // The warrior logic whose body the soul left.
        private LL ap;
        public AL Owner {
            get { return _owner; }
        }
        public AQ Position {
            get { return AQ.C(_startPos, _targetPos, _positionTimer.get_C()); }
        }
        protected void UpdatePosition(XP deltaTime) {
            if (_positionTimer.dal(deltaTime, Global.Consts.Battle.Warriors.Souls.PosUpdateDelay)) {
                // When dal reports that a new step is due, the last target becomes the start and a
                // fresh target is built.
                _startPos = _targetPos;
                // The target is the point on the line from _curveStart to _curveEnd at the eased
                // flight progress. A height driven by the float timer is added to it. Each shake
                // offset, scaled by the float timer, is added, and so is a wave offset blended
                // between _waveStart and _waveEnd by _waveTimer.
                XP height = CQ.F(CQ.H(XP.F(XP.C(_floatTimer.get_C(), XP.D(ConstantTable.ReadInt32(248))), XP.C(CQ.cnb, XP.D(ConstantTable.ReadSingle(252))))), _floatingHeight, _floatTimer.get_C());
                XP progress = CQ.F(_flightTimer.get_C(), XP.C(_flightTimer.get_C(), _flightTimer.get_C()), Global.Consts.Battle.Warriors.Souls.FlyingAccelerationEffect);
                _targetPos = AQ.U(AQ.C(_curveStart, _curveEnd, progress), new AQ(XP.D(ConstantTable.ReadSingle(256)), XP.D(ConstantTable.ReadSingle(260)), height));
                XP shakeFactor = _floatTimer.get_C();
                for (int i = ConstantTable.ReadInt32(264); i < _shakeEffects.Length; i += ConstantTable.ReadInt32(268)) {
                    _targetPos = AQ.U(_targetPos, AQ.J(_shakeEffects[i].Execute(), shakeFactor));
                }
                _targetPos = AQ.U(_targetPos, AQ.U(AQ.I(XP.F(XP.D(ConstantTable.ReadSingle(272)), CQ.H(_waveTimer)), _waveStart), AQ.I(CQ.G(_waveTimer), _waveEnd)));
            }
        }
        protected void UpdateSize(XP deltaTime) {
            if (_sizeTimer.dal(deltaTime, Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay)) {
                // Both phase timers advance by the fixed delay each step, not by deltaTime, so the
                // pulse does not depend on frame rate. Their combined value picks the size between
                // _minSize and _maxSize.
                _prevSize = _size;
                _scalePhase1Timer.dal(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase1Duration);
                _scalePhase2Timer.dal(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase2Duration);
                XP scale = CQ.dft(XP.E(XP.E(XP.D(ConstantTable.ReadSingle(276)), XP.C(XP.D(ConstantTable.ReadSingle(280)), CQ.G(XP.C(_scalePhase1Timer.get_C(), CQ.cnb)))), XP.C(XP.D(ConstantTable.ReadSingle(284)), CQ.G(XP.C(_scalePhase2Timer.get_C(), CQ.cnb)))));
                _size = CQ.F(_minSize, _maxSize, scale);
            }
        }
        public XP Size {
            get { return CQ.F(_prevSize, _size, _sizeTimer.get_C()); }
        }
        public XP Speed {
            get { return _travelSpeed; }
        }
        public LL Particles {
            get { return ap; }
        }
        public void SetSpeed(XP speedFactor) {
            _speed = XP.C(_averageSpeed, speedFactor);
            // In Update, _travelSpeed goes to _flightTimer in the same place _floatingUpDuration
            // goes to _floatTimer. It therefore sets how the flight timer runs, and it depends on
            // the curve length.
            _travelSpeed = XP.D(AQ.T(_curveEnd, _curveStart).G(), _speed);
            _disappearSpeed = XP.C(XP.C(XP.D(_speed, XP.C(XP.D(ConstantTable.ReadSingle(288)), ((W) Owner.Data).Radius)), XP.D(ConstantTable.ReadInt32(292))), XP.D(ConstantTable.ReadSingle(296)));
            // Applying the random side sign makes souls drift away to either side.
            _disappearSpeed = XP.C(_disappearSpeed, _leftRightSign);
        }
        /// <summary>
        /// The curve ends short of the owner's position by the owner's radius, measured along the
        /// direction from the start.
        /// </summary>
        public void Initialize(AQ startPos, AL owner, LL particles, FJ flyMaster, XP speedFactor) {
            _curveStart = startPos;
            _startPos = startPos;
            _targetPos = startPos;
            _owner = owner;
            _curveEnd = ((L) owner.Data).Position;
            _direction = AQ.T(_curveEnd, _curveStart).get_G();
            _curveEnd = AQ.T(_curveEnd, AQ.J(_direction, ((W) owner.Data).Radius));
            XP levelRatio = XP.D((owner.CountA - ConstantTable.ReadInt32(300) + owner.CountB / owner.CountC) / Global.Consts.Battle.Warriors.LevelCap);
            _floatingHeight = CQ.F(Global.Consts.Battle.Warriors.Souls.FlyingHeightMin, Global.Consts.Battle.Warriors.Souls.FlyingHeightMax, XP.C(levelRatio, levelRatio));
            _waveTimer = XP.D(ConstantTable.ReadSingle(304));
            // One random draw against a table threshold picks one of two table values as the side
            // sign.
            _leftRightSign = XP.D(!XP.G(Global.NetRandom.GetValue(UQ.C(3201)), XP.D(ConstantTable.ReadSingle(308))) ? ConstantTable.ReadInt32(316) : ConstantTable.ReadInt32(312));
            _averageSpeed = XP.D(XP.C(Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed, flyMaster.F(owner.WarriorType)), Global.Consts.Battle.Warriors.Speed.MAX);
            // SetSpeed needs _averageSpeed, _curveStart and _curveEnd, so it has to be called
            // after they are set.
            SetSpeed(speedFactor);
            _waveStart = AQ.T(((L) owner.Data).Position, _curveEnd);
            _waveEnd = AQ.L(_waveStart, AQ.C(new Vector3(ConstantTable.ReadSingle(320), ConstantTable.ReadSingle(324), ConstantTable.ReadSingle(328))));
            for (int i = ConstantTable.ReadInt32(332); i < _shakeEffects.Length; i += ConstantTable.ReadInt32(336)) {
                _shakeEffects[i] = new ShakeEffect();
            }
            // The size scale grows with level through LevelUp.ScaleMult and multiplies both size
            // bounds.
            XP scale = XP.D(XP.C(flyMaster.G(owner.WarriorType), CQ.E(Global.Consts.Battle.Warriors.LevelUp.ScaleMult, XP.D(owner.CountA - ConstantTable.ReadInt32(340)))), Global.Consts.Battle.Warriors.Height.Max);
            _minSize = XP.C(_minSize, scale);
            _maxSize = XP.C(_maxSize, scale);
            // Size starts at the minimum, so the first Size reading is not mid-blend.
            _prevSize = _minSize;
            _size = _minSize;
            ap = particles;
        }
        public void FireDisappear() {
            // The particle system's G is called once and the reference is then dropped, so later
            // calls do nothing.
            if (ap != null) {
                ap.G();
                ap = null;
            }
        }
        public void OnParticleDisappear(LL system) {
            // The reference is cleared only when the reporting system is this soul's own.
            if (ap == system) {
                ap = null;
            }
        }
        public bool IsDestroyed() {
            return _flightTimer.D();
        }
        public void Update(XP deltaTime, List<IL> destroyedSouls) {
            _floatTimer.E(deltaTime, _floatingUpDuration);
            // The soul is added to destroyedSouls once, on the frame its flight timer first
            // finishes.
            if (!_flightTimer.D()) {
                _flightTimer.E(deltaTime, _travelSpeed);
                if (_flightTimer.D()) {
                    destroyedSouls.Add(_owner.Data.Soul);
                }
            }
            // Once the flight ends, _waveTimer changes each frame by _disappearSpeed times
            // deltaTime, which moves the wave offset.
            if (_flightTimer.D()) {
                _waveTimer = CQ.F(XP.E(_waveTimer, XP.C(_disappearSpeed, deltaTime)), XP.C(CQ.cnb, XP.D(ConstantTable.ReadInt32(344))));
            }
            for (int i = ConstantTable.ReadInt32(348); i < _shakeEffects.Length; i += ConstantTable.ReadInt32(352)) {
                _shakeEffects[i].Update(deltaTime);
            }
            // Position and size are updated last so that they use this frame's timers.
            UpdatePosition(deltaTime);
            UpdateSize(deltaTime);
        }
        // Letter names: C(...) = Initialize, E(XP) = SetSpeed.
        public void C(AQ startPos, AL owner, LL particles, FJ flyMaster, XP speedFactor) { Initialize(startPos, owner, particles, flyMaster, speedFactor); }
        public void E(XP speedFactor) { SetSpeed(speedFactor); }
        public void C() { FireDisappear(); }
        public void C(LL system) { OnParticleDisappear(system); }
        public bool ctc() { return IsDestroyed(); }
        public void C(XP deltaTime, List<IL> destroyedSouls) { Update(deltaTime, destroyedSouls); }
        /// <summary>
        /// Each shake draws a direction, a start phase, a duration and an amplitude from
        /// Global.NetRandom, and each draw is tagged with its own key string.
        /// </summary>
        protected sealed class ShakeEffect {
            private AQ _direction = AQ.get_K();
            public OM Timer = new OM();
            public XP Duration = XP.D(ConstantTable.ReadSingle(388));
            public XP Amplitude = XP.D(ConstantTable.ReadSingle(392));
            public ShakeEffect() {
                _direction = AQ.C(Global.NetRandom.GetVector3OnUnitSphere(UQ.C(3256)));
                Timer.set_C(Global.NetRandom.GetValue(UQ.C(3321)));
                Duration = Global.NetRandom.Range(Global.Consts.Battle.Warriors.Souls.ShakeDurationMin,
                    Global.Consts.Battle.Warriors.Souls.ShakeDurationMax, UQ.C(3386));
                Amplitude = Global.NetRandom.Range(Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMin,
                    Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMax, UQ.C(3451));
            }
            public AQ Execute() {
                // The offset is _direction scaled by CQ.G of the timer value and by Amplitude.
                return AQ.J(AQ.J(_direction, CQ.G(XP.C(XP.C(Timer.get_C(), CQ.cnb), XP.D(ConstantTable.ReadInt32(384))))), Amplitude);
            }
            public void Update(XP deltaTime) {
                // The timer advances against this shake's own random Duration.
                Timer.dal(deltaTime, Duration);
            }
        }
    }
}
