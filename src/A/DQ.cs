/*
 * Builds one native helper around the activity in the constructor and records the constructing
 * thread as the main thread. Every later native call relies on that stored thread id to decide
 * whether attachToJava must attach. Each method passes its arguments, in order, to one named Java
 * method and returns any int or string it gets back. TB, UB and VB remember the last value they
 * sent and reach the activity only when that value changes. The thread id and the attach flag are
 * static, so all instances share them.
 */
using System;
using UnityEngine;


namespace A
{
	/// <summary>
	/// Android bridge that forwards each call to a native helper object built around the current
	/// Unity activity. Every method wraps its native call in attachToJava/detachFromJava so a
	/// calling thread other than the engine main thread is attached to the JVM only for that call.
	/// </summary>
	public sealed class DQ:FQ
	{
		/// <summary>
		/// Native helper created once in the constructor; every method that calls native code uses
		/// it, except SB, TB, UB and VB, which call the activity.
		/// </summary>
		private readonly AndroidJavaObject _unityPlayerClass;
		/// <summary>
		/// Current Unity activity, read once in the constructor and also passed to the helper when
		/// it is built.
		/// </summary>
		private readonly AndroidJavaObject _activity;
		/// <summary>
		/// Last value sent by VB; it starts false, so VB(false) before any VB(true) sends nothing.
		/// </summary>
		private bool _logEnabled;
		/// <summary>
		/// Static flag telling detachFromJava whether the preceding attachToJava really attached;
		/// when attachToJava skips, it stays false and detaching does nothing.
		/// </summary>
		private static bool jvmAttached;
		/// <summary>
		/// Static, so the most recently constructed DQ decides which thread counts as the main
		/// thread for every instance.
		/// </summary>
		private static int _mainThreadId = -1;
		/// <summary>
		/// Last dispatch time sent by TB, starting at a VQ.C value; calling TB with that start
		/// value sends nothing.
		/// </summary>
		private int _dispatchTime = VQ.C(71886);
		/// <summary>
		/// Last tracker id sent by UB, compared against each new id so that repeats are skipped.
		/// </summary>
		private string _defaultTrackerId = string.Empty;

		public DQ()
		{
			// The platform factory builds the bridge on the engine main thread, at the game's start.
			_mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			// The attach is skipped here, because the current thread id was just stored as the
			// main one.
			attachToJava();
			
			var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			// All forwarded calls later go to this one helper instance, which receives the
			// activity as its only constructor argument.
			_unityPlayerClass = new AndroidJavaObject("com.prime31.TwitterUnityPlayerNativeActivity", new object[]{_activity});
			
			detachFromJava();
		}
		
		public static readonly int cnj = VQ.C(71898);
		
		/// <summary>
		/// This is a helpful utility method to help detect OS Versions
		/// </summary>
		bool isAndroidOSAbove()
		{
			// Compares the JNI version the runtime reports with a VQ.C threshold; attachToJava
			// attaches only when the version is strictly greater.
			return AndroidJNI.GetVersion () > VQ.C(71570);
		}
		
		/// <summary>
		/// This is called to prime the threads 
		/// </summary>
		void attachToJava()
		{
			// Both tests must pass. A worker-thread call on a high enough JNI version attaches and
			// sets the flag; the same call made on the main thread attaches nothing.
			if(isAndroidOSAbove() && System.Threading.Thread.CurrentThread.ManagedThreadId != _mainThreadId)
			{
				AndroidJNI.AttachCurrentThread();
				// Recorded so that the matching detachFromJava detaches only a thread this method
				// attached.
				jvmAttached = true;
			}
		}
		
		/// <summary>
		/// This ends the thread
		/// </summary>
		void detachFromJava()
		{
			//Closes the thrad to the OS (for safety)
			if(jvmAttached)
			{
				// Clearing the flag afterwards makes a second detach in a row do nothing.
				AndroidJNI.DetachCurrentThread();
				jvmAttached = false;
			}
		}
		
		/// <summary>
		/// Logs the user in 
		/// </summary>
		public void C ()
		{
			attachToJava();
			_unityPlayerClass.Call ("logIn");
			detachFromJava ();
		}

		/// <summary>
		/// Logs the user out 
		/// </summary>
		public void D ()
		{
			attachToJava();
			_unityPlayerClass.Call ("logOut");
			detachFromJava ();
		}
		
		public void E()
		{
			attachToJava();
			_unityPlayerClass.Call ("getFriends");
			detachFromJava ();
		}

		public void F()
		{
			attachToJava();
			_unityPlayerClass.Call ("getUsersInApp");
			detachFromJava ();
		}

		public void G (int requestType, string message)
		{
			attachToJava();
			// The arguments are matched positionally to the Java method's parameters, so their
			// order and types must match it.
			_unityPlayerClass.Call ("requestAppRequest", requestType, message);
			detachFromJava ();
		}

		public void H (int requestType, string message)
		{
		}
		
		public void I ()
		{
		}

		public void J ()
		{
		}

		public void K ()
		{
		}

		public void L ()
		{
			attachToJava();
			_unityPlayerClass.Call ("getInvitableUsers");
			detachFromJava ();
		}

		public void M ()
		{
			attachToJava ();
			_unityPlayerClass.Call ("requestAppSendDialog");
			detachFromJava ();
		}

		public void N ()
		{
			attachToJava();
			_unityPlayerClass.Call ("urlInvokerConfig");
			detachFromJava ();
		}

		public void O ()
		{
			attachToJava();
			_unityPlayerClass.Call ("urlInvokerResetZone");
			detachFromJava ();
		}

		public void P (int status)
		{
			attachToJava();
			_unityPlayerClass.Call ("sendRequest", status);
			detachFromJava ();
		}

		public void Q (int achType)
		{
			attachToJava();
			_unityPlayerClass.Call ("trackAchievment", achType);
			detachFromJava ();
		}
		
		public int R ()
		{
			attachToJava();
			// Call<int> requires the Java method to return an int; the value is read into a local
			// before detaching, so the call finishes while the thread is still attached.
			var code = _unityPlayerClass.Call<int>("getGameRequestsRequestCode");
			detachFromJava ();
			return code;
		}

		public void S (string message)
		{
			attachToJava();
			_unityPlayerClass.Call ("postFacebookStatus", message);
			detachFromJava ();
		}

		public void T (string gameStoreId)
		{
			attachToJava();
			_unityPlayerClass.Call("showAppStoreWith", gameStoreId);
			detachFromJava();
		}
		
		public string U ()
		{
			attachToJava();
			var data = _unityPlayerClass.Call<string>("parsedDataFromRequest");
			detachFromJava ();
			return data;
		}
		
		public string V ()
		{
			attachToJava();
			var result = _unityPlayerClass.Call<string>("pendingResultFromRequest");
			detachFromJava ();
			return result;
		}
		
		public string W (string extraKey)
		{
			attachToJava();
			// This overload and W(int) differ only by argument type, and each calls a different
			// Java method.
			var xtraKey = _unityPlayerClass.Call<string>("checkIntentForGameRequest", extraKey);
			detachFromJava ();
			return xtraKey;
		}
		
		public string W (int requestId)
		{
			attachToJava();
			var id = _unityPlayerClass.Call<string>("pendingRequestWithID", requestId);
			detachFromJava ();
			return id;
		}

		public string Z (int code)
		{
			attachToJava();
			var country = _unityPlayerClass.Call<string>("gpsCountry", code);
			detachFromJava ();
			return country;
		}

		public string AB ()
		{
			attachToJava();
			var result = _unityPlayerClass.Call<string>("getWhatNetworkAdPrompted");
			detachFromJava ();
			return result;
		}

		public void BB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("initializeAdIncentivized");
			detachFromJava ();
		}

		public void CB (string requestId)
		{
			attachToJava();
			_unityPlayerClass.Call ("removeFacebookAppRequest", requestId);
			detachFromJava ();
		}
		
		public void DB()
		{
			attachToJava();
			_unityPlayerClass.Call ("checkNetworkConnectivity");
			detachFromJava ();
		}

		public string EB ()
		{
			attachToJava();
			var network = _unityPlayerClass.Call<string>("getNetworkStatus");
			detachFromJava ();
			return network;
		}

		public string FB (string requestId, string targetId)
		{
			attachToJava();
			// Passes the two ids in order and hands the Java string result straight back to the
			// caller.
			var result = _unityPlayerClass.Call<string>("completeFacebookAppRequestToTarget", requestId, targetId);
			detachFromJava ();
			return result;
		}

		public void GB (string requestId)
		{
			attachToJava();
			_unityPlayerClass.Call ("completeFacebookAppRequest", requestId);
			detachFromJava ();
		}

		public void HB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("loadAdIncentivized");
			detachFromJava ();
		}
		
		public void IB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("showAdIncentivized");
			detachFromJava ();
		}

		public void JB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("startSession");
			detachFromJava ();
		}

		public void KB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("stopSession");
			detachFromJava ();
		}

		public void LB ()
		{
			attachToJava();
			_unityPlayerClass.Call ("trackSessionEnd");
			detachFromJava ();
		}

		public void MB (int alignment, int position, bool adSizeBannerFlag, bool isTesting)
		{
			attachToJava();
			// Forwards two ints and then two bools, in the same order as this method's parameters.
			_unityPlayerClass.Call ("createBanner", alignment, position, adSizeBannerFlag, isTesting);
			detachFromJava ();
		}

		public void NB (string category, string action, XP value, int quantity, bool isFlagged)
		{
			attachToJava();
			// value is combined by XP.C with an XP built from a VQ.C constant, and CQ.E turns the
			// result into the value sent.
			var _value = CQ.E(XP.C (value, XP.D(VQ.C(71782))));
			// category and action travel as one string with UQ.C(6653) placed between them;
			// quantity and the flag follow as separate arguments.
			_unityPlayerClass.Call ("trackEvent", category + UQ.C(6653) + action, _value, quantity, isFlagged);
			detachFromJava ();
		}

		public void OB (int position, bool hasTestModeEnabled)
		{
			attachToJava();
			_unityPlayerClass.Call ("asmobAdBuildBanner", position, hasTestModeEnabled);
			detachFromJava ();
		}

		public void PB (int position, bool automatedPlacement)
		{
			attachToJava();
			_unityPlayerClass.Call ("asmobAdBuildInterstrial", position, automatedPlacement);
			detachFromJava ();
		}

		public void QB (string trackPageScreenName)
		{
			attachToJava();
			_unityPlayerClass.Call("trackPage", trackPageScreenName);
			detachFromJava ();
		}

		public void RB (string url, string referralCode, string customEventString, string itemName)
		{
			attachToJava();
			_unityPlayerClass.Call ("trackSessionEvent", url, referralCode, customEventString, itemName);
			detachFromJava ();
		}

		public void SB ()
		{
			attachToJava();
			// Unlike the methods above, this call goes to the activity itself, not to the helper.
			_activity.Call ("trackCreatedSession");
			detachFromJava ();
		}

		/// <summary>
		/// Sets the amount of time that activities are dispatched in seconds.
		/// </summary>
		public void TB (int dispatchTime)
		{
			// The new value is cached before the native call, so only a change from the last value
			// reaches the activity.
			if (_dispatchTime == dispatchTime)
				return;	
			_dispatchTime = dispatchTime;

			attachToJava ();
			_activity.Call ("setDispatchTime", dispatchTime);
			detachFromJava ();
		}

		/// <summary>
		/// Defaults the tracker.
		/// </summary>
		public void UB (string trackingId)
		{
			// trackingId must not be null, because Equals is called on it.
			if (trackingId.Equals (_defaultTrackerId))
				return;
			_defaultTrackerId = trackingId;

			attachToJava();
			_activity.Call ("defaultTracker", trackingId);
			detachFromJava ();
		}

		/// <summary>
		/// Sets the log enabled.
		/// </summary>
		public void VB (bool enabled)
		{
			if (_logEnabled == enabled)
				return;
			_logEnabled = enabled;

			attachToJava();
			_activity.Call ("setLogEnabled", enabled);
			detachFromJava ();
		}
	}
}
