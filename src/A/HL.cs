namespace A
{
    public sealed class HL: KL
    {
        //Control options
        protected bool lookMode; //Look mode

        //Input
        protected bool isDragging;
        protected bool keyLeft;
        protected bool keyRight;
        protected bool keyUp;
        protected bool keyDown;

        /// <summary>
        /// The rotation block in C runs when exactly one of these two is set, and each adds
        /// rotationSpeed times deltaTime of turn in its own direction.
        /// </summary>
        protected bool rotateLeft;
        protected bool rotateRight;
        /// <summary>
        /// Selects J instead of E(deltaTime) in C; the fly starters set it, and J clears it once
        /// moveTimer.D() is true.
        /// </summary>
        protected bool isFlying;

        //Camera rotation
        protected XP rotationDelta;
        /// <summary>
        /// Duration handed with rotationTimer to its E call; F(center, angle, time) replaces the
        /// default of 2.
        /// </summary>
        protected XP rotationTime;
        /// <summary>
        /// Total turn of a timed rotation, handed out to rotationDelta in per-frame shares by
        /// H(deltaTime) and I(deltaTime).
        /// </summary>
        protected float rotationAngle;

        //Camera shaking
        protected bool isShaking;
        /// <summary>
        /// Passed with the rotation timer's value to CQ.E, which reshapes the progress while
        /// isShaking is set.
        /// </summary>
        protected float shakeLoad;
        /// <summary>
        /// Shared by plain and shaking turns: both go through F(center, angle, time), so starting
        /// one restarts the other's timer.
        /// </summary>
        protected OM rotationTimer;

        //Camera movement
        protected AQ pivot;
        /// <summary>
        /// Selects G over F(deltaTime) in C; each zoom starter in this class sets it to true.
        /// </summary>
        protected bool isSplineZoom;

        protected float mouseOffsetX; //Mouse offset from the screen center
        protected float mouseOffsetY;

        /// <summary>
        /// Whole offset of a timed move, computed once by E(position) when the move starts; E(OM)
        /// scales it by the eased progress, so the move is not re-aimed if the camera shifts
        /// meanwhile.
        /// </summary>
        protected AQ moveTarget;

        //Camera movement
        protected AQ flyStart;
        /// <summary>
        /// Keeps its previous value when no ground point is found under the reference spot at fly
        /// start.
        /// </summary>
        protected AQ flyEnd;
        /// <summary>
        /// Added to the inner control values of the cmu and cmv splines in J to bend the flight
        /// path.
        /// </summary>
        protected UnityEngine.Vector2 flyStartTangent;
        protected UnityEngine.Vector2 flyEndTangent;

        //Camera zooming
        protected float zoomStart;
        protected float zoomEnd;

        protected bool hasZoomRange;
        protected UnityEngine.Vector2 zoomTangent;

        /// <summary>
        /// Shared by timed moves and flights, so starting either restarts the other; get_MoveTimer
        /// exposes it.
        /// </summary>
        protected OM moveTimer;
        protected XP moveTime;
        protected OM zoomTimer;
        protected XP zoomTime;
        /// <summary>
        /// Curve value applied on the previous zoom frame; each frame passes zoom divided by it, so
        /// the product of the steps follows the curve. Every zoom starter resets it to 0.
        /// </summary>
        protected float lastZoom;
        protected float targetZoom;

        /// <summary>
        /// Exponent for F(deltaTime); E(float, ZP) sets 1, E(ZP) passes ZoomAcceleration, and the
        /// tangent starter leaves it unchanged.
        /// </summary>
        protected float zoomPower;
        /// <summary>
        /// Screen spot whose ground point is the centre of the zoom steps.
        /// </summary>
        protected ZP zoomScreenPoint;
        /// <summary>
        /// When false, C skips all timed animation steps; keyboard, mouse, rotation and the border
        /// clamp still run.
        /// </summary>
        public bool O;

        /// <summary>
        /// Assigned only through set_E(PB); the constructor does not set it.
        /// </summary>
        protected PB camera;

        //==========================================================
        public void E(L target, XP time, UnityEngine.Vector2 startTangent,
            UnityEngine.Vector2 endTangent)
        {
            // A zero time skips the flight and jumps at once through E(target).
            if (time == 0)
            {
                E(target);
                return;
            }
            // Reference spot at half the width and two thirds of the height; a 1920 by 1080 stage
            // gives (960, 720).
            var center = new ZP(Stage.ScreenWidth / 2,
                Stage.ScreenHeight * 2f / 3f);
            var hit = camera.ctn(center);
            if (hit.HasValue)
                flyStart = AQ.C(hit.Value);
            // flyEnd is the raw target position; J later turns each spline point into a camera
            // offset through czc.
            flyEnd = target.Position;
            moveTime = time;
            // Restarting moveTimer and setting isFlying makes the next C call J; a timed move in
            // progress is dropped because both share moveTimer.
            moveTimer.set_C(OM.bwp);
            isFlying = true;
            flyStartTangent = startTangent;
            flyEndTangent = endTangent;
        }

        public void F(L target, XP time)
        {
            // Zero time jumps at once; otherwise the offset is fixed now and E(deltaTime) spends
            // it over moveTime.
            if (time == 0)
            {
                E(target);
            }
            else
            {
                moveTime = time;
                moveTarget = E(target.Position);
                moveTimer.set_C(OM.bwp);
            }
        }

        public void E(L target)
        {
            // Jump: the offset goes to camera.N and through AQ.U into pivot, so later turns orbit
            // the new spot.
            var pos = E(target.Position);
            camera.N(pos);
            pivot = AQ.U(pivot, pos);
        }

        public HL()
        {
            // Starts at 90, which C's rotation block applies once as a single turn unless a
            // rotation step overwrites it first.
            rotationDelta = 90;
            rotationTime = 2;
            rotationTimer = new OM(OM.bwq);

            //Camera movement
            pivot = AQ.C(UnityEngine.Vector3.zero);
            moveTarget = AQ.get_K();
            flyStart = AQ.C(UnityEngine.Vector3.zero);
            flyEnd = AQ.C(UnityEngine.Vector3.zero);
            flyStartTangent = UnityEngine.Vector2.zero;
            flyEndTangent = UnityEngine.Vector2.zero;

            zoomTangent = UnityEngine.Vector2.zero;
            moveTimer = new OM(OM.bwq);
            moveTime = 0;

            zoomTimer = new OM(OM.bwq);
            // Default only; each zoom starter overwrites zoomTime.
            zoomTime = 0.5f;

            O = true;
        }

        public bool get_E()
        {
            return lookMode;
        }

        public void set_E(bool value)
        {
            lookMode = value;
        }

        //==========================================================
        public bool get_F()
        {
            return isDragging;
        }

        //==========================================================
        public void set_F(bool value)
        {
            // While set, C skips the border clamp.
            isDragging = value;
        }

        //==========================================================
        public OM get_MoveTimer()
        {
            return moveTimer;
        }

        //==========================================================
        //Camera
        public PB get_Camera()
        {
            return camera;
        }

        //==========================================================
        public void set_E(PB value)
        {
            camera = value;
        }

        //Calculates camera offset from the point under the screen
        //Returns zero when that point is not found
        public AQ E(AQ position)
        {
            var offset = AQ.get_K();
            var center =
                new ZP(Stage.ScreenWidth / 2, Stage.ScreenHeight * 2f / 3f);
            var hit = camera.ctn(center);
            if (hit != null)
            {
                var groundPoint = AQ.C(hit.Value);
                // This AQ.T of position and the ground point is the value that czc, E(target) and
                // timed moves hand to camera.N.
                offset = AQ.T(position, groundPoint);
            }
            return offset;
        }

        public void E(AQ position, XP time, UnityEngine.Vector2 startTangent,
            UnityEngine.Vector2 endTangent)
        {
            // Same as the target overload, but a zero time jumps through czc with the raw
            // position.
            if (time == 0)
            {
                czc(position);
                return;
            }
            var center = new ZP(Stage.ScreenWidth / 2,
                Stage.ScreenHeight * 2f / 3f);
            var hit = camera.ctn(center);
            if (hit.HasValue)
                flyStart = AQ.C(hit.Value);
            flyEnd = position;
            moveTime = time;
            moveTimer.set_C(OM.bwp);
            isFlying = true;
            flyStartTangent = startTangent;
            flyEndTangent = endTangent;
        }

        public void F(AQ position, XP time)
        {
            if (time == 0)
            {
                czc(position);
            }
            else
            {
                moveTime = time;
                moveTarget = E(position);
                moveTimer.set_C(OM.bwp);
            }
        }

        public void G(AQ position, XP time, float start, float end)
        {
            // F runs first, so with a zero time the jump has already happened while hasZoomRange
            // and the range are still recorded.
            this.F(position, time);
            this.hasZoomRange = true;
            zoomStart = start;
            zoomEnd = end;
        }

        public void czc(AQ position)
        {
            var pos = E(position);
            camera.N(pos);
            // pivot follows the same offset so rotations keep orbiting the spot the camera moved
            // to.
            pivot = AQ.U(pivot, pos);
        }

        public void H(AQ center, XP angle)
        //Locks camera at a certain direction with a certain vertical angle
        {
            // The angle is spent as a single step on the next pass through C's rotation block,
            // which then clears rotationDelta.
            rotationDelta = angle;
            pivot = center;
        }

        public void F(AQ center, XP angle, XP time)
        {
            // Zero time gives a one-shot turn through H; otherwise pivot changes now and the angle
            // is spread over rotationTime.
            if (time == 0)
            {
                this.H(AQ.C(center.C()), angle.dfh());
            }
            else
            {
                rotationTime = time;
                pivot = center;
                rotationAngle = angle.dfh();
                rotationTimer.set_C(OM.bwp);
            }
        }

        public void I(AQ center, XP angle, XP time, XP load)
        {
            // F restarts rotationTimer first; setting isShaking afterwards makes C use
            // I(deltaTime) instead of H(deltaTime) until the timer is done.
            this.F(center, angle, time);
            shakeLoad = load.dfh();
            this.isShaking = true;
        }

        //Eases the move progress
        protected AQ E(OM timer)
        {
            // With c = timer.get_C(), eased is 1 - (1 - c) squared and progress is the even mix of
            // c and eased, so c = 0.5 gives 0.75 and 0.625, while c = 0 and c = 1 give 0 and 1.
            XP eased = 1f - (1f - timer.get_C()) * (1f - timer.get_C());
            XP blend = 0.5f;
            XP progress = timer.get_C() * (1f - blend) + eased * blend;
            return AQ.J(moveTarget, progress);
        }

        protected void E(XP deltaTime)
        {
            // before is taken before the timer advances and after once it has. The camera therefore moves
            // only by this frame's share of moveTarget, and the shares add up along the eased
            // path.
            if (!moveTimer.D())
            {
                var before = E(moveTimer);

                moveTimer.E(deltaTime, moveTime);

                var after = E(moveTimer);
                var step = AQ.T(after, before);
                camera.N(step);
                pivot = AQ.U(pivot, step);
            }
        }

        protected void F(XP deltaTime)
        {
            if (zoomTimer.D())
                return;
            // The timer advances before the hit test, so a frame without a ground point still uses
            // up zoom time.
            zoomTimer.E(deltaTime, zoomTime);

            var hit = camera.ctn(zoomScreenPoint);
            if (hit == null)
                return;
            var mousePos = AQ.C(hit.Value);

            // With d = zoomTimer.get_D().dfh(), Mathf.Lerp clamps its t to 0..1, so d = 0 gives
            // the whole targetZoom and d = 1 gives 0.01 of it; for power 2 and d = 0.5,
            // pyramidPower is 0.76.
            var pyramidPower = 1.01f - UnityEngine.Mathf.Pow(zoomTimer.get_D().dfh(), zoomPower);
            var zoom = UnityEngine.Mathf.Lerp(0, targetZoom, pyramidPower);
            var zoomStep = zoom / lastZoom;

            camera.L(zoomStep, AQ.C(AQ.D(mousePos)));
            lastZoom = zoom;
        }

        protected void G(XP deltaTime)
        {
            if (zoomTimer.D())
                return;
            zoomTimer.E(deltaTime, zoomTime);

            var hit = camera.ctn(zoomScreenPoint);
            if (hit == null)
                return;
            var mousePos = AQ.C(hit.Value);

            // The curve runs from 1 to targetZoom, and zoomTangent shifts the two inner control
            // values.
            var zoom = Global.Math.GetSpline(1f, 1f + zoomTangent.x,
                targetZoom + zoomTangent.y, targetZoom, zoomTimer.get_C().dfh());
            // Right after a start lastZoom is 0, so the first step is the curve value itself; with
            // curve values 1.2 then 1.5, the steps are 1.2 then 1.25, whose product is 1.5.
            var zoomStep = zoom / (lastZoom == 0 ? 1f : lastZoom);

            camera.L(zoomStep, AQ.C(AQ.D(mousePos)));
            lastZoom = zoom;
        }

        protected void H(XP deltaTime)
        {
            if (rotationTimer.D())
                return;
            // The share is the CQ.F value after advancing minus the value before, so consecutive
            // shares sum to the change of CQ.F over the whole run.
            var previous = CQ.F(0, rotationAngle, rotationTimer.get_C());
            rotationTimer.E(deltaTime, rotationTime);
            rotationDelta = CQ.F(0, rotationAngle,
                       rotationTimer.get_C()) - previous; //Rotation step of this frame
        }

        protected void I(XP deltaTime)
        {
            if (rotationTimer.D())
            {
                // Once the timer is done, clearing isShaking hands later updates back to
                // H(deltaTime).
                this.isShaking = false;
                return;
            }
            // Same per-frame share as H(deltaTime), but the timer value first goes through CQ.E
            // with shakeLoad before CQ.F.
            var progress = CQ.E(rotationTimer.get_C(), shakeLoad);
            var previous = CQ.F(0, rotationAngle, progress);
            rotationTimer.E(deltaTime, rotationTime);
            progress = CQ.E(rotationTimer.get_C(), shakeLoad);
            rotationDelta = CQ.F(0, rotationAngle, progress) - previous;
        }

        public void E(float zoom, ZP screenPoint)
        {
            // Fixed zoomTime of 1 and power 1; zoomTangent keeps whatever the last tangent starter
            // set, and G reads it.
            zoomTimer.set_C(OM.bwp);
            lastZoom = 0;
            targetZoom = zoom;
            zoomTime = 1;
            zoomScreenPoint = screenPoint;
            zoomPower = 1f;
            this.isSplineZoom = true;
        }

        public void E(float zoom, XP time, float power, ZP screenPoint)
        {
            zoomTimer.set_C(OM.bwp);
            lastZoom = 0;
            targetZoom = zoom;
            zoomTime = time;
            zoomScreenPoint = screenPoint;
            zoomPower = power;
            this.isSplineZoom = true;
        }

        public void E(float zoom, XP time, ZP screenPoint, UnityEngine.Vector2 tangent)
        {
            zoomTimer.set_C(OM.bwp);
            lastZoom = 0;
            targetZoom = zoom;
            zoomTime = time;
            zoomScreenPoint = screenPoint;
            this.isSplineZoom = true;
            zoomTangent = tangent;
        }

        public void E(ZP screenPoint)
        {
            var dist = AQ.T(((L)camera).Position, camera.get_M()).C().magnitude;
            XP gap1 = CQ.I(dist - Global.Consts.Battle.Camera.ZoomDistance1);
            XP gap2 = CQ.I(dist - Global.Consts.Battle.Camera.ZoomDistance2);
            // Picks whichever of ZoomDistance1 and ZoomDistance2 has the gap that CQ.I makes no
            // larger, a tie going to ZoomDistance1 with the slow zoom-in time; with dist 30 and a
            // chosen distance of 20, ratio 1.5 becomes the zoom target.
            var targetDistance = gap1 <= gap2
                        ? Global.Consts.Battle.Camera.ZoomDistance1
                        : Global.Consts.Battle.Camera.ZoomDistance2;
            XP time = gap1 <= gap2
                ? Global.Consts.Battle.Camera.SlowZoomInTime
                : Global.Consts.Battle.Camera.SlowZoomOutTime;
            var ratio = dist / targetDistance;
            var acceleration = Global.Consts.Battle.Camera.ZoomAcceleration;
            E(ratio, time, acceleration, screenPoint);
        }

        protected void J(XP deltaTime)
        {
            // isFlying is cleared when moveTimer.D() is already true, and that same call still
            // advances the timer and positions the camera.
            if (moveTimer.D()) //Load camera rotation is over
                isFlying = false;
            moveTimer.E(deltaTime, moveTime);
            // Only cmu and cmv come from the splines; the other component stays as AQ.get_K()
            // gives it, and czc turns the point into a jump each frame.
            var position = AQ.get_K();
            var x = Global.Math.GetSpline(flyStart.cmu,
                flyStart.cmu + flyStartTangent.x, flyEnd.cmu + flyEndTangent.x, flyEnd.cmu,
                moveTimer.get_C());
            var y = Global.Math.GetSpline(flyStart.cmv, flyStart.cmv + flyStartTangent.y,
                flyEnd.cmv + flyEndTangent.y, flyEnd.cmv, moveTimer.get_C());
            position.cmu = x;
            position.cmv = y;
            czc(position);
        }

        //Inputs to the controller
        protected void K(XP deltaTime)
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space))
                lookMode = lookMode == true ? false : true;
            keyLeft = UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow);
            keyRight = UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow);
            keyUp = UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow);
            keyDown = UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow);

            // Offsets from the screen middle: on a 1920 by 1080 stage, a mouse at (1000, 500)
            // gives 40 and 40, the y sign flipped because Input.mousePosition grows upward.
            mouseOffsetX = -(Stage.ScreenWidth / 2 - UnityEngine.Input.mousePosition.x);
            mouseOffsetY = Stage.ScreenHeight / 2 - UnityEngine.Input.mousePosition.y;
        }

        public override void C(XP deltaTime)
        {
            // The animation steps run before the rotation block because they leave this frame's
            // rotationDelta for it to apply.
            if (O)
            {
                //Look mode variables control
                if (isFlying)
                    this.J(deltaTime);
                else
                    E(deltaTime);

                if (this.isSplineZoom) G(deltaTime);
                else this.F(deltaTime);

                if (this.isShaking) this.I(deltaTime);
                else this.H(deltaTime);
            }

            this.K(deltaTime); //Input

            //Global speed factor
            XP controllerParam = 10f;

            var move = AQ.get_K();

            var basis =
                AQ.T(camera.get_M(),
                        ((L)camera).Position); //Ground plane surface controllers

            // Outside look mode the cmw part is cleared before dfo, and side comes from AQ.L of
            // this basis and camera.get_L().
            if (!lookMode)
            {
                basis.cmw = 0f;
            }

            basis.dfo();

            var side = AQ.L(basis, camera.get_L());

            // Opposite keys cancel: left and right apply AQ.T and AQ.U of the same side value, and
            // up and down do the same with basis.
            if (keyLeft)
            {
                move = AQ.T(move, side);
            }
            if (keyRight)
            {
                move = AQ.U(move, side);
            }
            if (keyUp)
            {
                move = AQ.U(move, basis);
            }
            if (keyDown)
            {
                move = AQ.T(move, basis);
            }

            // Only a non-zero move goes through dfo and AQ.J with controllerParam times deltaTime;
            // Position and get_M get the same move, while pivot is left where it was.
            if (move.H() != 0)
            {
                move.dfo();
                move = AQ.J(move, controllerParam * deltaTime);
                ((L)camera).Position = AQ.U(((L)camera).Position, move); //Move camera
                camera.set_M(AQ.U(camera.get_M(), move));
            }
            //Reaction to mouse movements
            if (rotationDelta != 0 || rotateLeft ^ rotateRight ||
                lookMode && (mouseOffsetX != 0 || mouseOffsetY != 0))
            {
                XP rotationSpeed = 0.1f;
                var lookDir = AQ.T(camera.get_M(), ((L)camera).Position);
                var targetArm = AQ.T(camera.get_M(), pivot);
                var eyeArm = AQ.T(((L)camera).Position, pivot);
                XP horizontal = 0f;
                XP vertical = 0f;
                if (rotateLeft)
                    horizontal = horizontal - rotationSpeed * deltaTime;
                if (rotateRight)
                    horizontal = horizontal + rotationSpeed * deltaTime;

                if (this.lookMode)
                {
                    horizontal = horizontal * 1f;
                    XP mouseFactor = 0.01f;
                    horizontal = horizontal -
                        mouseOffsetX * mouseFactor * rotationSpeed * deltaTime;
                    vertical = vertical -
                        mouseOffsetY * mouseFactor * rotationSpeed * deltaTime;
                    // The offsets are cleared once used, so only K's next reading turns the view
                    // again.
                    mouseOffsetX = 0;
                    mouseOffsetY = 0;
                }

                // The horizontal angle, including rotationDelta, turns about (0, 0, 1) and the
                // vertical angle about side; at a deltaTime of 0.016, a mouse offset of 40 gives
                // 40 × 0.01 × 0.1 × 0.016 = 0.00064.
                var rotation =
                    UnityEngine.Quaternion
                               .AngleAxis( //Horizontal rotation
                                    (horizontal + this.rotationDelta)
                                    .dfh(),
                                    new AQ(0f, 0f, 1f).C())
                    * UnityEngine.Quaternion.AngleAxis(
                        vertical.dfh(), side.C());

                var rotMatrix =
                    UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero,
                                              rotation, UnityEngine.Vector3.one);

                lookDir = AQ.C(rotMatrix.MultiplyVector(lookDir.C()));

                // Three cases: a pending rotationDelta swings both the eye and target arms around
                // pivot; otherwise look mode moves the target and keeps the eye; otherwise the eye
                // moves and the target stays.
                if (this.rotationDelta != 0)
                //Rotate around the pivot
                {
                    targetArm =
                        AQ.C(rotMatrix.MultiplyVector(targetArm.C()));
                    eyeArm =
                        AQ.C(rotMatrix.MultiplyVector(eyeArm.C()));
                    ((L)camera).Position = AQ.U(pivot, eyeArm);
                    camera.set_M(AQ.U(pivot, targetArm));
                }
                else if (this.lookMode)
                {
                    camera.set_M(AQ.U(((L)camera).Position, lookDir));
                }
                else
                {
                    ((L)camera).Position = AQ.T(camera.get_M(), lookDir);
                }

                // Clearing it makes a one-shot turn or a frame's share apply exactly once.
                this.rotationDelta = 0;
            }

            // The clamp uses the ground point under the exact screen middle, not the two-thirds
            // reference spot; the correction given to camera.N and pivot is AQ.T of the clamped
            // and original points, with cmw kept.
            if (!lookMode && !this.isDragging)
            {
                var hit = camera.ctn(
                    new ZP(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2));
                if (hit != null)
                {
                    var centerPoint = AQ.C(hit.Value);
                    var distance = AQ.T(((L)camera).Position, camera.get_M()).G();
                    // zoomBlend places the eye-to-target distance between DistanceToLookAtMin and
                    // DistanceToLookAtMax. Each border is then blended between the low-zoom and
                    // high-zoom rectangles by that value.
                    var zoomBlend = CQ.J(Global.Consts.Battle.Camera.DistanceToLookAtMin,
                                  Global.Consts.Battle.Camera.DistanceToLookAtMax, distance);
                    var minX = CQ.F(
                        Global.Consts.Battle.Camera.CameraBordersLowZoom.xMin,
                        Global.Consts.Battle.Camera.CameraBordersHighZoom.xMin, zoomBlend);
                    var maxX = CQ.F(
                        Global.Consts.Battle.Camera.CameraBordersLowZoom.xMax,
                        Global.Consts.Battle.Camera.CameraBordersHighZoom.xMax, zoomBlend);
                    var minY = CQ.F(
                        Global.Consts.Battle.Camera.CameraBordersLowZoom.yMin,
                        Global.Consts.Battle.Camera.CameraBordersHighZoom.yMin, zoomBlend);
                    var maxY = CQ.F(
                        Global.Consts.Battle.Camera.CameraBordersLowZoom.yMax,
                        Global.Consts.Battle.Camera.CameraBordersHighZoom.yMax, zoomBlend);

                    var clampedX = CQ.E(centerPoint.cmu, minX, maxX);
                    var clampedY = CQ.E(centerPoint.cmv, minY, maxY);
                    var clamped = new AQ(clampedX, clampedY, centerPoint.cmw);
                    camera.N(AQ.T(clamped, centerPoint));
                    pivot = AQ.U(pivot, AQ.T(clamped, centerPoint));
                }
            }
        }

        // The tutorial's names for the moves above.
        /// <summary>Jumps to position at once (czc).</summary>
        public void SetPosition(AQ position)
        {
            czc(position);
        }

        /// <summary>Eases to position over time (F).</summary>
        public void MoveTo(AQ position, XP time)
        {
            F(position, time);
        }

        /// <summary>The offset from the ground point under the reference screen spot (E).</summary>
        public AQ OffsetTo(AQ position)
        {
            return E(position);
        }

        /// <summary>Turns around center to angle over time (F).</summary>
        public void MoveTo(AQ center, XP angle, XP time)
        {
            F(center, angle, time);
        }

        /// <summary>Sets the one-shot turn around center to angle (H).</summary>
        public void Focus(AQ center, XP angle)
        {
            H(center, angle);
        }

        /// <summary>Turns around center with a shake of the given load (I).</summary>
        public void MoveArc(AQ center, XP angle, XP time, XP load)
        {
            I(center, angle, time, load);
        }

        /// <summary>Zooms at the screen point (E).</summary>
        public void Zoom(float zoom, ZP screenPoint)
        {
            E(zoom, screenPoint);
        }

        /// <summary>Zooms at the screen point over time (E).</summary>
        public void Zoom(float zoom, XP time, float power, ZP screenPoint)
        {
            E(zoom, time, power, screenPoint);
        }

        /// <summary>
        /// The battle intro's switch for the scripted camera animations (O); it turns them off
        /// while its state is saved.
        /// </summary>
        public bool Enabled
        {
            get { return O; }
            set { O = value; }
        }

        /// <summary>Flies to position along the spline given by the two tangents (E).</summary>
        public void Zoom(AQ position, XP time, UnityEngine.Vector2 startTangent, UnityEngine.Vector2 endTangent)
        {
            // A zero time skips the flight and jumps through czc.
            E(position, time, startTangent, endTangent);
        }

        // The battle intro's names for a ground point: the same offset and eased
        // move as OffsetTo and MoveTo, which the tutorial uses for the same framing.
        /// <summary>The offset from the ground point under the reference screen spot (E).</summary>
        public AQ DirectionTo(ZP target)
        {
            // (AQ)target needs a conversion from ZP to AQ; the result then goes through the same
            // E(AQ) offset as OffsetTo.
            return E((AQ)target);
        }

        /// <summary>Eases to the ground point over time (F).</summary>
        public void FocusOn(ZP target, XP time)
        {
            F((AQ)target, time);
        }

        // The tutorial's UserControl is Enabled: it clears and sets it around its
        // skip dialog where the battle intro, around its own saved state, sets Enabled. The
        // intro's Locked is the other way round: a locked camera runs no animation (its
        // narration steps lock it, the step that flies it to the markers unlocks it).
        public bool UserControl
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public bool Locked
        {
            // Locked and UserControl both read and write O through Enabled, so setting one changes
            // the others.
            get { return !Enabled; }
            set { Enabled = !value; }
        }
    }
}
