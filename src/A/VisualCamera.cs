using UnityEngine;
using System;

namespace A
{
	/// <summary>
	/// The visual camera class.
	/// </summary>
	public sealed class VisualCamera : L
	{
		//-------------------------------------------------------------------
		protected static readonly XP _distanceScale;
		protected static readonly XP _horizontalFov;
		protected static readonly XP _horizontalFovScaled;
		protected static readonly XP _verticalFov;

		//-------------------------------------------------------------------
		protected HL _target;

		/// <summary>
		/// True if the graphical interface is dimmed.
		/// </summary>
		protected bool _isGUIDimmed;

		protected XP _scale = (XP)VQ.cte(2624);
		protected XP _zoom = (XP)VQ.cte(2628);

		/// <summary>
		/// The up vector.
		/// </summary>
		private AQ _up = AQ.C(new Vector3(VQ.cte(2632), VQ.cte(2636), VQ.cte(2640)));

		/// <summary>
		/// The look at position.
		/// </summary>
		private AQ _lookAtPos = AQ.C(Vector3.zero);

		/// <summary>
		/// The graphical interface transparency.
		/// </summary>
		protected XP _guiAlpha = (XP)VQ.cte(2644);

		//-------------------------------------------------------------------
		// Methods.

		/// <summary>
		/// Static Ctor.
		/// </summary>
		static VisualCamera()
		{
			_distanceScale = (XP)VQ.cte(2648);
			_horizontalFov = (XP)VQ.cte(2652);
			_horizontalFovScaled = _horizontalFov * CQ.cnd;
			// The vertical field of view is derived from the horizontal one and the screen's
			// aspect ratio, at type load time, so later screen size changes are not picked up.
			_verticalFov = CQ.L(CQ.M(_horizontalFov / (XP)VQ.cte(2656) * (XP)VQ.cte(2660)) / (XP)Stage.ScreenWidth * (XP)Stage.ScreenHeight) * (XP)VQ.cte(2664);
		}

		public XP Scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

		public XP Zoom
		{
			get { return _zoom; }
			set { _zoom = value; }
		}

		/// <summary>
		/// The up vector of the camera.
		/// </summary>
		public AQ UpVector
		{
			get { return _up; }
			set { _up = value; }
		}
		
		/// <summary>
		/// Where the camera looks at.
		/// </summary>
		public AQ LookAtPosition
		{
			get { return _lookAtPos; }

			set
			{
				_lookAtPos = value;
				AQ camVec = AQ.T(_lookAtPos, get_L());
				AQ up = _up;
				// The model keeps height in the third component, Unity in the second, so both
				// vectors are swapped before LookRotation.
				Global.Helper.SwapYZ(ref camVec);
				Global.Helper.SwapYZ(ref up);
				// A zero camera vector has no direction, so the rotation is left unchanged when
				// the camera sits on its look at point.
				if (camVec.cmu != (XP)VQ.C(2496) ||
				    camVec.cmv != (XP)VQ.C(2500) ||
				    camVec.cmw != (XP)VQ.C(2504))
				{
					K.transform.rotation = Quaternion.LookRotation(camVec.C(), up.C());
				}
			}
		}

		public HL Target
		{
			get { return _target; }
			set { _target = value; }
		}

		/// <summary>
		/// The graphical interface transparency.
		/// </summary>
		public XP GUIAlpha => _guiAlpha;

		/// <summary>
		/// True if the graphical interface is dimmed.
		/// </summary>
		public bool IsGUIDimmed
		{
			get { return _isGUIDimmed; }
			set
			{
				// The alpha is recomputed only on a real change of the flag.
				if (_isGUIDimmed != value)
				{
					_isGUIDimmed = value;
					UpdateGUIAlpha();
				}
			}
		}

		/// <summary>
		/// Computes the graphical interface transparency from the distance to the look at position.
		/// </summary>
		protected void UpdateGUIAlpha()
		{
			XP dist = AQ.T(LookAtPosition, get_L()).G();
			_guiAlpha = (XP)VQ.C(2508);
			// The interface fades out beyond GUIFarFadeStart and below GUINearFadeEnd; between
			// them the base alpha applies.
			if (dist > Global.Consts.Battle.Camera.GUIFarFadeStart)
			{
				_guiAlpha = CQ.J(Global.Consts.Battle.Camera.GUIFarFadeEnd,
				                 Global.Consts.Battle.Camera.GUIFarFadeStart, dist);
			}
			else if (dist < Global.Consts.Battle.Camera.GUINearFadeEnd)
			{
				_guiAlpha = CQ.J(Global.Consts.Battle.Camera.GUINearFadeEnd,
				                 Global.Consts.Battle.Camera.GUINearFadeStart, dist);
			}
				
			// Dimming scales the faded value, so both effects combine.
			if (_isGUIDimmed)
			{
				_guiAlpha = _guiAlpha * (XP)VQ.cte(2512);
			}
		}

		/// <summary>
		/// Moves position and look at position.
		/// </summary>
		public void Move(AQ v)
		{
			set_L(AQ.U(get_L(), v));
			LookAtPosition = AQ.U(LookAtPosition, v);
		}

		/// <summary>
		/// Zooms by the factor, keeping the point at its place on the screen.
		/// </summary>
		public void ZoomAt(XP factor, AQ point)
		{
			Vector3 toCam = AQ.T(get_L(), LookAtPosition).C();
			float dist = toCam.magnitude;
			// The new distance is clamped, so zooming can never pass the allowed range even with a
			// large factor.
			float newDist = Mathf.Clamp(dist / factor.dfh(), Global.Consts.Battle.Camera.DistanceToLookAtMin, Global.Consts.Battle.Camera.DistanceToLookAtMax);
			// The point's screen position is taken before the move, so after the move the camera
			// can be shifted back until the point shows at the same pixel.
			AQ? screenPos = WorldToScreen(point);
			if (screenPos.HasValue)
			{
				ZP screenPoint = ZP.D(AQ.D(screenPos.Value));
				set_L(AQ.U(LookAtPosition, AQ.C(toCam * (newDist / dist))));
				Vector3? newPoint = ScreenToPlane(screenPoint, point.cmw.dfh());
				if (newPoint.HasValue)
				{
					AQ delta = AQ.T(point, AQ.C(newPoint.Value));
					set_L(AQ.U(get_L(), delta));
					LookAtPosition = AQ.U(LookAtPosition, delta);
				}
			}
			// The tilt depends on the distance, so it is redone after every zoom, even if the
			// point was off screen.
			AdjustAngle(point);
			UpdateGUIAlpha();
		}

		/// <summary>
		/// Sets the tilt and height of the camera from its distance, keeping the pivot at its place on the screen.
		/// </summary>
		public void AdjustAngle(AQ pivot)
		{
			AQ? screenPos = WorldToScreen(pivot);
			if (!screenPos.HasValue)
			{
				return;
			}
			AQ screenPosVec = AQ.C(AQ.D(screenPos.Value));
			ZP screenPoint = ZP.D(screenPosVec);

			// Only the horizontal direction from the look at point is kept; the height of the
			// camera is rebuilt from the angle.
			Vector3 flatDir = new Vector3((get_L().cmu - LookAtPosition.cmu).dfh(), (get_L().cmv - LookAtPosition.cmv).dfh(), VQ.cte(2520));
			flatDir.Normalize();
			float dist = AQ.T(get_L(), LookAtPosition).C().magnitude;
			float t = Mathf.InverseLerp(Global.Consts.Battle.Camera.DistanceToLookAtMin, Global.Consts.Battle.Camera.DistanceToLookAtMax, dist);
			float angle = Mathf.Lerp(Global.Consts.Battle.Camera.ZoomMinAngleRad, Global.Consts.Battle.Camera.ZoomMaxAngleRad, t);
			float lookAtHeight = Mathf.Lerp(VQ.cte(2524), VQ.cte(2528), t);
			LookAtPosition = new AQ(LookAtPosition.cmu, LookAtPosition.cmv, (XP)lookAtHeight);
			AQ offset = AQ.C(Mathf.Cos(angle) * flatDir * dist + new Vector3(VQ.cte(2532), VQ.cte(2536), Mathf.Sin(angle) * dist));
			set_L(AQ.U(LookAtPosition, offset));
			// Refresh the rotation.
			LookAtPosition = LookAtPosition;

			// The pivot is put back under its earlier screen point on the ground plane, so
			// changing the tilt does not make the view jump.
			Vector3? groundPoint = ScreenToGround(screenPoint);
			if (groundPoint.HasValue)
			{
				AQ delta = AQ.T(pivot, AQ.C(groundPoint.Value));
				set_L(AQ.U(get_L(), delta));
				LookAtPosition = AQ.U(LookAtPosition, delta);
			}
		}
		
		/// <summary>
		/// Rotate the camera around the pivot.
		/// </summary>
		public void Rotate(XP angle, AQ pivot)
		{
			Quaternion q = Quaternion.AngleAxis(angle.dfh(), new Vector3(VQ.cte(2540), VQ.cte(2544), VQ.cte(2548)));
			Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);
			AQ toLookAt = AQ.T(LookAtPosition, pivot);
			AQ toCam = AQ.T(get_L(), pivot);
			// The camera and the look at point turn by the same rotation around the pivot, so the
			// view direction turns with them.
			toLookAt = AQ.C(matrix.MultiplyVector(toLookAt.C()));
			toCam = AQ.C(matrix.MultiplyVector(toCam.C()));
			set_L(AQ.U(pivot, toCam));
			LookAtPosition = AQ.U(pivot, toLookAt);
		}

		/// <summary>
		/// Normalized direction from the camera to the look at position.
		/// </summary>
		public AQ GetForward()
		{
			AQ forward = AQ.T(_lookAtPos, get_L());
			forward.dfo();
			return forward;
		}

		/// <summary>
		/// Normalized right direction of the camera.
		/// </summary>
		public AQ GetRight()
		{
			// The right vector is only defined when forward and up are not parallel.
			AQ right = AQ.L(GetForward(), _up);
			right.dfo();
			return right;
		}

		/// <summary>
		/// Up direction of the camera.
		/// </summary>
		public AQ GetUp()
		{
			return AQ.L(GetRight(), GetForward());
		}

		public XP GetDistanceScale()
		{
			return CQ.C(_distanceScale, G);
		}
		
		/// <summary>
		/// The regular matrix. Multiply by vertex to apply the view of this camera.
		/// </summary>
		public Matrix4x4 GetViewMatrix(XP distPlane)
		{
			AQ forward = AQ.T(_lookAtPos, get_L());
			Quaternion q = Quaternion.LookRotation(forward.C(), _up.C());
			Matrix4x4 view = Matrix4x4.TRS(get_L().C(), q, Vector3.one).inverse;
			Matrix4x4 projection = Camera.main.projectionMatrix;
			Matrix4x4 ret = projection * view;
			return ret;
		}
		
		/// <summary>
		/// Screen position of the world position, null if far out of the screen.
		/// </summary>
		public AQ? WorldToScreen(AQ worldPos)
		{
			Vector3 pos = new Vector3(worldPos.cmu.dfh(), worldPos.cmw.dfh(), worldPos.cmv.dfh());

			Vector3 srnPos = gameObject.GetComponent<Camera>().WorldToScreenPoint(pos); // Zero is in the down, to left.
			// Unity's screen origin is at the bottom left; this flips Y so the origin is at the
			// top left, as Stage uses.
			Vector3 gamePos = new Vector3(srnPos.x, Stage.ScreenHeight - srnPos.y, srnPos.z); // Zero in up, to left.
			// Points up to a screen's size beyond the edges are still returned, so callers can
			// follow objects just off screen.
			if (gamePos.x < -Stage.ScreenWidth || gamePos.x > Stage.ScreenWidth * VQ.C(2552) ||
			    gamePos.y < -Stage.ScreenHeight || gamePos.y > Stage.ScreenHeight * VQ.C(2556) ||
			    gamePos.z < XP.cmn.dfh() || gamePos.y > XP.cmm.dfh())
			{
				return null;
			}
			return AQ.C(gamePos);
		}
		
		/// <summary>
		/// View direction through the screen position, null if out of the screen.
		/// </summary>
		private AQ? ScreenToDirection(ZP pos)
		{
			// Unlike WorldToScreen, any position outside the screen gives null here.
			if (pos.cmr < (XP)VQ.C(2560) || pos.cmr >= (XP)Stage.ScreenWidth ||
			    pos.cms < (XP)VQ.C(2564) || pos.cms >= (XP)Stage.ScreenHeight)
			{
				return null;
			}

			AQ dir = GetForward();
			XP distanceScale = GetDistanceScale();
			XP vertExtent = CQ.M(_verticalFov / (XP)VQ.C(2568)) / distanceScale;
			dir = AQ.T(dir, AQ.J(AQ.J(GetUp(), vertExtent), pos.cms / (XP)(Stage.ScreenHeight - VQ.C(2572)) * (XP)VQ.cte(2576) - (XP)VQ.cte(2580)));
			XP horizExtent = CQ.M(_horizontalFovScaled / (XP)VQ.C(2584)) / distanceScale;
			dir = AQ.U(dir, AQ.J(AQ.J(GetRight(), horizExtent), pos.cmr / (XP)(Stage.ScreenWidth - VQ.C(2588)) * (XP)VQ.cte(2592) - (XP)VQ.cte(2596)));
			dir = AQ.J(dir, _scale);
			return dir;
		}

		/// <summary>
		/// World position on the ground under the screen position.
		/// </summary>
		public Vector3? ScreenToGround(ZP screenPos)
		{
			return ScreenToPlane(screenPos, VQ.cte(2600));
		}

		/// <summary>
		/// World position on the horizontal plane of the given height under the screen position.
		/// </summary>
		public Vector3? ScreenToPlane(ZP screenPos, float planeHeight)
		{
			Camera cam = gameObject.GetComponent<Camera>();
			// Y is flipped back to Unity's bottom-left origin before unprojecting.
			Vector3 worldPoint = cam.ScreenToWorldPoint(new Vector3(screenPos.cmr.dfh(), ((XP)Stage.ScreenHeight - screenPos.cms).dfh(), VQ.cte(2604)));
			Global.Helper.SwapYZ(ref worldPoint);
			Vector3 dir = worldPoint - get_L().C();
			// A ray that does not point downward never reaches the plane below the camera, so
			// there is no result.
			if (dir.z >= VQ.cte(2608))
			{
				return null;
			}
			Vector3 camPos = get_L().C();
			// The ray is scaled by the height over the plane divided by the downward speed, so it
			// ends at planeHeight. For example, at height 10 over a plane at 0 with dir.z of -2,
			// the factor is 5.
			return camPos + dir * (get_L().cmw.dfh() - planeHeight) / -dir.z;
		}

		// Letter names.
		public Vector3? ctn(ZP screenPos) { return ScreenToGround(screenPos); }
		public void N(AQ v) { Move(v); }
		public void M(XP angle, AQ pivot) { Rotate(angle, pivot); }
		public void L(XP factor, AQ point) { ZoomAt(factor, point); }
		public AQ? L(AQ worldPos) { return WorldToScreen(worldPos); }
		[System.Runtime.CompilerServices.SpecialName]
		public AQ get_M() { return LookAtPosition; }
		[System.Runtime.CompilerServices.SpecialName]
		public void set_M(AQ value) { LookAtPosition = value; }

		/// <summary>
		/// Puts the camera back to its default distance and angle.
		/// </summary>
		public void ResetView()
		{
			AQ lookAt = LookAtPosition;
			AQ dir = new AQ((XP)VQ.cte(2612), (XP)VQ.cte(2616), (XP)VQ.cte(2620));
			// The camera is placed at ZoomDistance1 along a fixed direction, then AdjustAngle
			// derives the real tilt from that distance.
			set_L(AQ.U(LookAtPosition, AQ.J(dir.get_G(), (XP)Global.Consts.Battle.Camera.ZoomDistance1)));
			LookAtPosition = lookAt;
			AdjustAngle(LookAtPosition);
			UpdateGUIAlpha();
		}
	}
} // namespace A
