/*
 * Moves a projectile along an arc from a start point toward a target over time. SetTarget derives
 * the horizontal direction and the flight duration from that distance and the speed. It then
 * derives the vertical speed from gravity, the duration and the two heights, and a longer total
 * duration that also covers the ProjectilesTail settings. Each Update folds deltaTime into the
 * elapsed time, turns it into a progress value, samples GetPosition there and may re-aim Rotation.
 * IsFinished compares the elapsed time with the total duration.
 */
namespace A
{
    public sealed class ProjectileFlight
    {
        protected AQ direction;
        protected AQ startPosition;
        protected AQ targetPosition;

        protected OM progress = new OM();

        protected XP elapsedTime = XP.D(VQ.cte(49624));

        protected XP duration = XP.D(VQ.cte(49628));

        protected XP totalDuration = XP.D(VQ.cte(49632));

        protected XP speed = XP.D(VQ.cte(49636));

        protected XP verticalSpeed = XP.D(VQ.cte(49640));

        protected AQ position = AQ.get_K();

        protected AQ rotation = default(AQ);

        /// <summary>
        /// startPosition and speed must be set before SetTarget, because SetTarget reads both to
        /// derive direction, duration and the vertical speed.
        /// </summary>
        public ProjectileFlight(AQ start, AQ target, XP speed)
        {
            this.startPosition = start;
            this.speed = speed;
            this.SetTarget(target);
        }

        public OM Progress
        {
            get
            {
                return this.progress;
            }
        }

        public XP ElapsedTime
        {
            get
            {
                return this.elapsedTime;
            }
        }

        public XP Duration
        {
            get
            {
                return this.duration;
            }
        }

        public XP TotalDuration
        {
            get
            {
                return this.totalDuration;
            }
        }

        public XP Speed
        {
            get
            {
                return this.speed;
            }
        }

        public XP VerticalSpeed
        {
            get
            {
                return this.verticalSpeed;
            }

            // A value set here is replaced the next time SetTarget runs, since SetTarget
            // recomputes verticalSpeed.
            set
            {
                this.verticalSpeed = value;
            }
        }

        public AQ Direction
        {
            get
            {
                return this.direction;
            }
        }

        public AQ StartPosition
        {
            get
            {
                return this.startPosition;
            }
        }

        public AQ TargetPosition
        {
            get
            {
                return this.targetPosition;
            }
        }

        public AQ Position
        {
            get
            {
                return this.position;
            }

            set
            {
                this.position = value;
            }
        }

        public AQ Rotation
        {
            get
            {
                return this.rotation;
            }

            set
            {
                this.rotation = value;
            }
        }

        // Letter names: D = StartPosition, E = TargetPosition, F = Position, G = Rotation;
        // C() = IsFinished, C(fraction) = GetPosition, C(target) = SetTarget, czb = Update. The
        // XP readings of the same letters (get_C/D/E/F = ElapsedTime, Duration,
        // TotalDuration, Speed) are pointed at the readable members.
        public AQ D
        {
            get { return StartPosition; }
        }

        public AQ E
        {
            get { return TargetPosition; }
        }

        public AQ F
        {
            get { return Position; }
        }

        public AQ G
        {
            get { return Rotation; }
        }

        public bool C()
        {
            return IsFinished();
        }

        public AQ C(XP fraction)
        {
            return GetPosition(fraction);
        }

        public void C(AQ target)
        {
            SetTarget(target);
        }

        public void czb(XP deltaTime)
        {
            Update(deltaTime);
        }

        public AQ GetPosition(XP fraction)
        {
            // The horizontal part moves along direction by fraction. The vertical part comes from
            // verticalSpeed, gravity and a time built from fraction and duration.
            XP time = XP.C(fraction, this.duration);
            return AQ.U(AQ.U(this.startPosition, AQ.J(this.direction, fraction)), new AQ(XP.D(VQ.C(49588)), XP.D(VQ.C(49592)), XP.F(XP.C(this.verticalSpeed, time), XP.C(XP.C(XP.C(Global.Consts.Battle.Physics.GravityForProjectiles, time), time), XP.D(VQ.cte(49596))))));
        }

        public bool IsFinished()
        {
            // Uses totalDuration, not duration, so the flight counts as finished only after the
            // extra ProjectilesTail time has also passed.
            return XP.IsGreaterOrEqual(this.elapsedTime, this.totalDuration);
        }

        public void SetTarget(AQ target)
        {
            this.targetPosition = target;
            // direction uses only the first two components of target and start, each paired with a
            // VQ third component, so the heights of the two points do not enter the distance used
            // for duration.
            this.direction = AQ.T(new AQ(target.cmu, target.cmv, XP.D(VQ.C(49600))), new AQ(this.startPosition.cmu, this.startPosition.cmv, XP.D(VQ.C(49604))));
            XP distance = this.direction.G();
            this.duration = XP.D(distance, this.speed);
            // Depends on duration and on the start and target heights (cmw), so it is rebuilt on
            // every SetTarget.
            this.verticalSpeed = XP.F(XP.C(XP.C(Global.Consts.Battle.Physics.GravityForProjectiles, this.duration), XP.D(VQ.cte(49608))), XP.D(XP.F(this.startPosition.cmw, target.cmw), this.duration));
            this.totalDuration = XP.E(this.duration, XP.D(XP.E(Global.Consts.Battle.Particles.ProjectilesTail.TailSecondDist, XP.C(Global.Consts.Battle.Particles.ProjectilesTail.TailNextQuadsLen, XP.D(Global.Consts.Battle.Particles.ProjectilesTail.Quads))), this.speed));
        }

        public void Update(XP deltaTime)
        {
            this.elapsedTime = XP.E(this.elapsedTime, deltaTime);
            // Progress is elapsedTime measured against duration, passed through CQ.dft before it
            // is stored.
            this.progress.Value = CQ.dft(XP.D(this.elapsedTime, this.duration));
            this.position = this.GetPosition(this.progress.Value);
            // Rotation is recomputed only while progress.D() is false; otherwise the last rotation
            // is kept, which is default(AQ) at first. The look-ahead point comes from a separate
            // OM moved by next.E with a VQ value and duration. That point feeds
            // FindRotationAroundZ (offset by a VQ value) and FindRotationVertical.
            if (!this.progress.D())
            {
                OM next = new OM(this.progress.Value);
                next.E(XP.D(VQ.cte(49612)), this.duration);
                AQ nextPosition = this.GetPosition(next.Value);
                this.rotation = new AQ(XP.D(VQ.C(49616)), XP.E(Global.Math.FindRotationAroundZ(this.position, nextPosition), XP.D(VQ.C(49620))), Global.Math.FindRotationVertical(this.position, nextPosition));
            }
        }
    }
}
