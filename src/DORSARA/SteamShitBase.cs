/*
 * Connects the game to Steam through Facepunch.Steamworks using one MonoBehaviour that persists
 * across scene loads. Awake claims the static Instance and may quit so that Steam can relaunch the
 * game. Start then creates the Client. Update, UnlockAch and the cleanup methods all check the
 * shared client field, which stays null whenever Steam failed to start. Other code reaches the
 * component through Instance and calls UnlockByNumbers to trigger achievements numbered 1 to 20.
 */
using System;
using System.IO;
using Facepunch.Steamworks;
using UnityEngine;

namespace DORSARA
{
	public class SteamShitBase : MonoBehaviour
	{
		/// <summary>
		/// The first instance becomes Instance, and a later one is disabled so its Start and Update
		/// never run, though it still performs the restart check below.
		/// </summary>
		private void Awake()
		{
			if (SteamShitBase.Instance == null)
			{
				SteamShitBase.Instance = this;
			}
			else
			{
				base.enabled = false;
			}
			try
			{
				// A true result means Steam will relaunch the game, so this copy quits; a missing
				// native Steam library lands in the catch and also quits.
				if (Client.RestartIfNecessary(this.AppId))
				{
					Application.Quit();
					return;
				}
			}
			catch (DllNotFoundException innerException)
			{
				Debug.LogError("Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + innerException, this);
				Application.Quit();
				return;
			}
		}

		/// <summary>
		/// Quietly ignores the request while Steam is unavailable, so callers such as
		/// UnlockByNumbers need not check the client themselves.
		/// </summary>
		private void UnlockAch(string achievementName)
		{
			if (this.client == null)
			{
				return;
			}
			if (!this.client.IsValid)
			{
				return;
			}
			this.client.Achievements.Trigger(achievementName, true);
		}

		public void UnlockByNumbers(int number)
		{
			// Zero and any value outside 1 to 20 unlock nothing; for example, 7 triggers
			// "DORSARA_ACHIEVEMENT_007".
			if (number == 0)
			{
				return;
			}
			if (number == 1)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_001");
				return;
			}
			if (number == 2)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_002");
				return;
			}
			if (number == 3)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_003");
				return;
			}
			if (number == 4)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_004");
				return;
			}
			if (number == 5)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_005");
				return;
			}
			if (number == 6)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_006");
				return;
			}
			if (number == 7)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_007");
				return;
			}
			if (number == 8)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_008");
				return;
			}
			if (number == 9)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_009");
				return;
			}
			if (number == 10)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_010");
				return;
			}
			if (number == 11)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_011");
				return;
			}
			if (number == 12)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_012");
				return;
			}
			if (number == 13)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_013");
				return;
			}
			if (number == 14)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_014");
				return;
			}
			if (number == 15)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_015");
				return;
			}
			if (number == 16)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_016");
				return;
			}
			if (number == 17)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_017");
				return;
			}
			if (number == 18)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_018");
				return;
			}
			if (number == 19)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_019");
				return;
			}
			if (number == 20)
			{
				this.UnlockAch("DORSARA_ACHIEVEMENT_020");
				return;
			}
		}

		/// <summary>
		/// Runs only in a built player, where it removes steam_appid.txt from the working directory
		/// before the client is created; if the file still exists after the delete attempt, the
		/// error is logged and the application quits.
		/// </summary>
		private void DeleteSteamAppID()
		{
			if (Application.isEditor)
			{
				return;
			}
			if (File.Exists("steam_appid.txt"))
			{
				try
				{
					File.Delete("steam_appid.txt");
				}
				catch (Exception ex)
				{
					Debug.Log(ex.Message);
				}
				if (File.Exists("steam_appid.txt"))
				{
					Debug.LogError("Cannot delete steam_appid.txt. Quitting...");
					Application.Quit();
				}
			}
		}

		private void Start()
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			// Checked before any Steam call, so the exception ends Start with no client created.
			if (this.AppId == 0u)
			{
				throw new Exception("You need to set the AppId to your game");
			}
			Config.ForUnity(Application.platform.ToString());
			this.DeleteSteamAppID();
			this.client = new Client(this.AppId);
			// Nulling an invalid client turns UnlockAch and Update into no-ops, and the menu
			// layout below is set only after a successful start.
			if (!this.client.IsValid)
			{
				this.client = null;
				Debug.LogWarning("Couldn't initialize Steam");
				return;
			}
			Debug.Log(string.Concat(new object[]
			{
				"Steam Initialized: ",
				this.client.Username,
				" / ",
				this.client.SteamId
			}));
			GlobalGameStatistics.Instance.SetMenuLayout();
		}

		private void Update()
		{
			// Pumps the Steam client once per frame while it exists.
			if (this.client == null)
			{
				return;
			}
			try
			{
				this.client.Update();
			}
			finally
			{
			}
		}

		private void OnDestroy()
		{
			// OnDestroy and OnApplicationQuit share this release, and nulling the field keeps
			// whichever runs second from disposing the client again.
			if (this.client != null)
			{
				this.client.Dispose();
				this.client = null;
			}
		}

		private void OnApplicationQuit()
		{
			if (this.client != null)
			{
				this.client.Dispose();
				this.client = null;
			}
		}

		/// <summary>
		/// Must be non-zero, because zero makes Start throw.
		/// </summary>
		public uint AppId;

		public static SteamShitBase Instance;

		public Client client;

		private Leaderboard leaderBoard;
	}
}
