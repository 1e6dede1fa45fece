// Stand-in for Unity's ad service (UnityEngine.Advertisements). No ad is ever ready unless a test, or the
// example's `ads` command, makes one ready with MakeReady (the stand-in's own call); Show then hands the
// callback the result set there.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The placement that IsReady() and Show() without one use.</summary>
		public const string defaultPlacement = "video";
		static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

		/// <summary>The stand-in's own: how many ads were shown, by placement.</summary>
		public static readonly Dictionary<string, int> shown = new Dictionary<string, int>();

		public static bool isShowing { get { return false; } }
		public static bool IsReady() { return IsReady(defaultPlacement); }
		public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }
		public static void Show() { Show(defaultPlacement, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			if (!ready.TryGetValue(placementId, out ShowResult result)) result = ShowResult.Failed;
			else shown[placementId] = shown.TryGetValue(placementId, out int n) ? n + 1 : 1;
			options?.resultCallback?.Invoke(result);
		}

		/// <summary>The stand-in's own, for tests: makes an ad of this placement ready, ending with this result.</summary>
		public static void MakeReady(string placementId, ShowResult result) { ready[placementId] = result; }

		public static void Reset() { ready.Clear(); shown.Clear(); }
	}
}
