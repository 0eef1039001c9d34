// Stand-in for the achievements service behind the Unity engine's Social API (not rebuilt here):
// ReportProgress prints the achievement id it was given and reports success.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("achievement: " + achievementID + " " + progress);
			callback?.Invoke(true);
		}
	}
}
