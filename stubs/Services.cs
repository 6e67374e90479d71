// Stand-ins for the outside services: the ad service (UnityEngine.Advertisements), which is
// supported, ready once initialized, and plays an ad to its end at once; and the sign-in and
// leaderboard service (Social), which refuses sign-in.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId, bool testMode) { initialized = true; }
		public static bool IsReady() { return initialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Say("ad: shown to the end");
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public static class Social
	{
		class RefusedUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		public static ILocalUser localUser = new RefusedUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
	}
}
