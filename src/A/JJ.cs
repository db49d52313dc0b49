/*
 * Drives the scene's directional and player lights and the ambient colour from a clock. Setup
 * C(JI, ESide) must run before the per-frame C(): it stores the clock, finds both lights and picks
 * one of two colour palettes by side. C() picks a colour phase from the clock time, applies the
 * optional brightness boost and the three fade factors, then sets the directional light's rotation
 * and shadow strength. It also records a brightness value that get_C() exposes.
 */
namespace A
{
	public	sealed class	JJ
	{
		protected	JI				clock;
		
		protected	XP				brightness;
		/// <summary>
		/// These fades start from constants and are read through get_D, get_E and get_F in C();
		/// each one darkens its light towards black only when it differs from its own constant.
		/// </summary>
		protected	XP				ambientFade				= XP.D(VQ.cte(39716));
		protected	XP				dirLightFade				= XP.D(VQ.cte(39720));
		protected	XP				playerLightFade				= XP.D(VQ.cte(39724));

		protected	UnityEngine.Light	dirLight;
		protected	UnityEngine.Light	playerLight;
		/// <summary>
		/// Each light has a Start colour and three stage colours; C() moves through them in order
		/// and blends the last stage back to Start.
		/// </summary>
		protected	UnityEngine.Color	dirLightStart;
		protected	UnityEngine.Color	playerLightStart;
		protected	UnityEngine.Color	ambientLightStart;
		protected	UnityEngine.Color	dirLight1;
		protected	UnityEngine.Color	playerLight1;
		protected	UnityEngine.Color	ambientLight1;
		protected	UnityEngine.Color	dirLight2;
		protected	UnityEngine.Color	playerLight2;
		protected	UnityEngine.Color	ambientLight2;
		protected	UnityEngine.Color	dirLight3;
		protected	UnityEngine.Color	playerLight3;
		protected	UnityEngine.Color	ambientLight3;

		public		XP				get_C			()			{ return brightness; }

		public		XP				get_D			()			{ return ambientFade; }
		public		void			set_D			(XP a)		{ ambientFade = a; }
		public		XP				get_E			()			{ return dirLightFade; }
		public		void			set_E			(XP a)		{ dirLightFade = a; }
		public		XP				get_F			()			{ return playerLightFade; }
		public		void			set_F			(XP a)		{ playerLightFade = a; }

		public					JJ() {}
		
		public	void				C				(JI a, ESide b)
		{
			clock				= a;
			// Both named objects must exist in the loaded scene, because GameObject.Find returns
			// null otherwise and the GetComponent call on that null then fails.
			UnityEngine.GameObject	dirLightObject		= UnityEngine.GameObject.Find(UQ.C(32995));
			dirLight					= dirLightObject.GetComponent<UnityEngine.Light>();
			UnityEngine.GameObject	playerLightObject		= UnityEngine.GameObject.Find(UQ.C(33030));
			playerLight						= playerLightObject.GetComponent<UnityEngine.Light>();
			// Every colour below takes its second branch when the side's integer value equals this
			// constant, and its first branch otherwise.
			bool	isFirstSide						= (int) b == VQ.C(39252);
			dirLightStart						= !isFirstSide ? new UnityEngine.Color(VQ.cte(39268), VQ.cte(39272), VQ.cte(39276))	: new UnityEngine.Color(VQ.cte(39256), VQ.cte(39260), VQ.cte(39264));
			playerLightStart						= !isFirstSide ? new UnityEngine.Color(VQ.cte(39292), VQ.cte(39296), VQ.cte(39300))	: new UnityEngine.Color(VQ.cte(39280), VQ.cte(39284), VQ.cte(39288));
			ambientLightStart						= !isFirstSide ? new UnityEngine.Color(VQ.cte(39316), VQ.cte(39320), VQ.cte(39324))	: new UnityEngine.Color(VQ.cte(39304), VQ.cte(39308), VQ.cte(39312));
			dirLight1			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39340), VQ.cte(39344), VQ.cte(39348))			: new UnityEngine.Color(VQ.cte(39328), VQ.cte(39332), VQ.cte(39336));
			playerLight1			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39364), VQ.cte(39368), VQ.cte(39372))		: new UnityEngine.Color(VQ.cte(39352), VQ.cte(39356), VQ.cte(39360));
			ambientLight1			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39388), VQ.cte(39392), VQ.cte(39396))		: new UnityEngine.Color(VQ.cte(39376), VQ.cte(39380), VQ.cte(39384));

			dirLight2		= !isFirstSide ? new UnityEngine.Color(VQ.cte(39412), VQ.cte(39416), VQ.cte(39420))			: new UnityEngine.Color(VQ.cte(39400), VQ.cte(39404), VQ.cte(39408));
			playerLight2		= !isFirstSide ? new UnityEngine.Color(VQ.cte(39436), VQ.cte(39440), VQ.cte(39444))		: new UnityEngine.Color(VQ.cte(39424), VQ.cte(39428), VQ.cte(39432));
			ambientLight2		= !isFirstSide ? new UnityEngine.Color(VQ.cte(39460), VQ.cte(39464), VQ.cte(39468))		: new UnityEngine.Color(VQ.cte(39448), VQ.cte(39452), VQ.cte(39456));

			dirLight3			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39484), VQ.cte(39488), VQ.cte(39492))			: new UnityEngine.Color(VQ.cte(39472), VQ.cte(39476), VQ.cte(39480));
			playerLight3			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39508), VQ.cte(39512), VQ.cte(39516))		: new UnityEngine.Color(VQ.cte(39496), VQ.cte(39500), VQ.cte(39504));
			ambientLight3			= !isFirstSide ? new UnityEngine.Color(VQ.cte(39532), VQ.cte(39536), VQ.cte(39540))		: new UnityEngine.Color(VQ.cte(39520), VQ.cte(39524), VQ.cte(39528));
		}
		public	void				C				()
		{
			XP	time		= clock.cwl().get_C();
			// The thresholds are tested in rising order and only the first that holds applies, so
			// blend segments alternate with hold segments, and any time past the last threshold
			// falls to the final else.
			if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39544))))
			{
				// This first segment divides the raw time with no start offset; Color.Lerp clamps
				// t to 0..1, so progress past the segment's end just holds the target colour.
				XP	progress	= XP.D(time, XP.D(VQ.cte(39548)));
				dirLight.color			= UnityEngine.Color.Lerp(dirLightStart, dirLight1, progress.dfh());
				playerLight.color				= UnityEngine.Color.Lerp(playerLightStart, playerLight1, progress.dfh());
				UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.Lerp(ambientLightStart, ambientLight1, progress.dfh());
			}
			else if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39552))))
			{
				dirLight.color			= dirLight1;
				playerLight.color				= playerLight1;
				UnityEngine.RenderSettings.ambientLight = ambientLight1;
			}
			else if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39556))))
			{
				// Later blend segments take the segment's start threshold off time before
				// dividing, so progress is measured from that threshold.
				XP	progress	= XP.D(XP.F(time, XP.D(VQ.cte(39560))), XP.D(VQ.cte(39564)));
				dirLight.color			= UnityEngine.Color.Lerp(dirLight1, dirLight2, progress.dfh());
				playerLight.color				= UnityEngine.Color.Lerp(playerLight1, playerLight2, progress.dfh());
				UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.Lerp(ambientLight1, ambientLight2, progress.dfh());
			}
			else if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39568))))
			{
				dirLight.color			= dirLight2;
				playerLight.color				= playerLight2;
				UnityEngine.RenderSettings.ambientLight = ambientLight2;
			}
			else if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39572))))
			{
				XP	progress	= XP.D(XP.F(time, XP.D(VQ.cte(39576))), XP.D(VQ.cte(39580)));
				dirLight.color			= UnityEngine.Color.Lerp(dirLight2, dirLight3, progress.dfh());
				playerLight.color				= UnityEngine.Color.Lerp(playerLight2, playerLight3, progress.dfh());
				UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.Lerp(ambientLight2, ambientLight3, progress.dfh());
			}
			else if (XP.IsLessOrEqual(time, XP.D(VQ.cte(39584))))
			{
				dirLight.color			= dirLight3;
				playerLight.color				= playerLight3;
				UnityEngine.RenderSettings.ambientLight = ambientLight3;
			}
			else
			{
				// Past the last threshold the colours blend from stage 3 back to the Start
				// colours, which closes the cycle.
				XP	progress	= XP.D(XP.F(time, XP.D(VQ.cte(39588))), XP.D(VQ.cte(39592)));
				dirLight.color			= UnityEngine.Color.Lerp(dirLight3, dirLightStart, progress.dfh());
				playerLight.color				= UnityEngine.Color.Lerp(playerLight3, playerLightStart, progress.dfh());
				UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.Lerp(ambientLight3, ambientLightStart, progress.dfh());
			}
			// The boost runs after the phase colour is set and pulls the lights and the ambient
			// colour towards fixed maximum colours by the boost amount; it is skipped when the
			// boost equals this constant.
			if (XP.IsNotEqual(Global.Consts.DefaultBrightnessBoost, XP.D(VQ.cte(39596))))
			{
				UnityEngine.Color	maxLightColour				= new UnityEngine.Color(VQ.cte(39600), VQ.cte(39604), VQ.cte(39608));
				UnityEngine.Color	maxAmbientColour				= new UnityEngine.Color(VQ.cte(39612), VQ.cte(39616), VQ.cte(39620));
				dirLight					.color			= UnityEngine.Color.Lerp(dirLight					.color, maxLightColour, Global.Consts.DefaultBrightnessBoost.dfh());	
				playerLight					.color			= UnityEngine.Color.Lerp(playerLight						.color, maxLightColour, Global.Consts.DefaultBrightnessBoost.dfh());	
				UnityEngine.RenderSettings.ambientLight	= UnityEngine.Color.Lerp(UnityEngine.RenderSettings.ambientLight, maxAmbientColour, Global.Consts.DefaultBrightnessBoost.dfh());
			}
			// Lerp from black scales the current RGB by the fade factor; because these steps come
			// after the boost, they darken the boosted colour rather than being lifted again by
			// it.
			if (XP.IsNotEqual(get_D(), XP.D(VQ.cte(39624))))
				UnityEngine.RenderSettings.ambientLight	= UnityEngine.Color.Lerp(UnityEngine.Color.black, UnityEngine.RenderSettings.ambientLight, get_D().dfh());
			if (XP.IsNotEqual(get_E(), XP.D(VQ.cte(39628))))
				dirLight.color			= UnityEngine.Color.Lerp(UnityEngine.Color.black, dirLight.color, get_E().dfh());
			if (XP.IsNotEqual(get_F(), XP.D(VQ.cte(39632))))
				playerLight.color				= UnityEngine.Color.Lerp(UnityEngine.Color.black, playerLight.color, get_F().dfh());

			XP	angleX;
			XP	angleY;
			// The angle bounds, the shadow bounds and the turn window are constants rebuilt on
			// every call.
			XP	angleXTo		= XP.D(VQ.C(39644));
			XP	angleXFrom		= XP.D(VQ.C(39648));
			XP	angleYFrom		= XP.D(VQ.C(39652));
			XP	angleYTo		= XP.D(VQ.C(39656));
			XP	shadowFrom		= XP.D(VQ.cte(39660));
			XP	shadowTo			= XP.D(VQ.cte(39664));
			XP	turnStart				= XP.D(VQ.cte(39668));
			XP	turnEnd				= XP.D(VQ.cte(39672));
			// When this test against turnStart and turnEnd holds, both angles and the shadow
			// strength follow the computed progress; otherwise only the y angle moves, and the x
			// angle and shadow stay at their From values.
			if (XP.G(time, turnStart) || XP.H(time, turnEnd))
			{
				// The same turnEnd test picks which offset comes off time before it is divided by
				// a span built from turnStart and turnEnd.
				XP	progress				= XP.D(!XP.H(time, turnEnd) ? XP.E(time, XP.F(XP.D(VQ.cte(39676)), turnEnd)) : XP.F(time, turnEnd), XP.F(XP.E(XP.D(VQ.cte(39680)), turnStart), turnEnd));
				XP	fade				= CQ.G(XP.C(progress, CQ.cnb));
				XP	angleProgress				= XP.C(XP.E(CQ.H(XP.C(progress, CQ.cnb)), XP.D(VQ.C(39684))), XP.D(VQ.cte(39688)));

				angleX					= CQ.F(angleXFrom, angleXTo, fade);
				angleY				= CQ.F(angleYFrom, angleYTo, angleProgress);
				dirLight.shadowStrength	= CQ.F(shadowFrom, shadowTo, fade).dfh();
			}
			else
			{
				XP	progress				= XP.D(XP.F(time, turnStart), XP.F(turnEnd, turnStart));
				XP	angleProgress				= XP.C(XP.F(XP.D(VQ.C(39692)), CQ.H(XP.C(progress, XP.D(VQ.cte(39696))))), XP.D(VQ.cte(39700)));
				angleX					= angleXFrom;
				angleY					= CQ.F(angleYFrom, angleYTo, angleProgress);

				dirLight.shadowStrength	= shadowFrom.dfh();
			}
			((UnityEngine.Component) dirLight).transform.rotation	= UnityEngine.Quaternion.Euler(angleX.dfh(), angleY.dfh(), VQ.cte(39704));
			// brightness mixes only the red channels of the ambient and directional colours, with
			// the ambient one weighted. It is read after the boost and all fades, so get_C()
			// reflects the final colours.
			brightness					= XP.D((UnityEngine.RenderSettings.ambientLight.r * VQ.cte(39708) + dirLight.color.r) / VQ.cte(39712));
		}
	}
}
