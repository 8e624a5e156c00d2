// Stand-in for the Steam client as Steamworks.NET reaches it. There is no Steam client here, so
// the licence check always refuses; the language comes from the environment variable
// STEAM_LANGUAGE, and achievements are only recorded, for the host to print.
using System;
using System.Collections.Generic;

namespace Steamworks {
	public struct AppId_t {
		public uint m_AppId;

		public static explicit operator AppId_t(uint value) => new AppId_t { m_AppId = value };
	}

	public static class SteamAPI {
		// No Steam client to relaunch the game through.
		public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => false;

		// The licence check stays in force: it always refuses.
		public static bool Init() => false;
	}

	public static class SteamApps {
		public static string GetCurrentGameLanguage() => Environment.GetEnvironmentVariable("STEAM_LANGUAGE") ?? "english";
	}

	public static class SteamUserStats {
		public static readonly HashSet<string> achieved = new HashSet<string>(), stored = new HashSet<string>();

		public static bool SetAchievement(string pchName) {
			achieved.Add(pchName);
			return true;
		}

		public static bool StoreStats() {
			stored.UnionWith(achieved);
			return true;
		}
	}
}
