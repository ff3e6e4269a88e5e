/*
 * Runs the level-end screen. Start plays the banner animation, switches statistics to the menu
 * layout, freezes the first registered player, records the level as cleared, works out the
 * leaderboard index and then posts the best time and runs the trophy and achievement checks. The
 * banner sequence ends in ShowEndDataScreen. When the first background group finishes fading,
 * BackgroundUiFadeComplete counts up the stat sliders and, except on boss levels, reveals the
 * challenges one by one. The buttons call LevelContinuePressed, which picks the next scene from
 * the level index, or LevelRestartPressed, which reloads the current scene.
 */
using System.Collections;
using BitStrap;
using DG.Tweening;
using _DORSARA.LevelEndScreen.Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DORSARA
{
	public class LevelDataBaseUI : MonoBehaviour
	{
		[SerializeField] private LevelDataObjectiveUi[] _levelDataObjectiveUi;
		[SerializeField] private CanvasGroup[] _canvasGroupsChallanges;
		[SerializeField] private CanvasGroup[] _canvasGroupsStats;
		[SerializeField] private SliderLevelStats[] _sliderGroupsStats;

		[SerializeField] private CanvasGroup[] _canvasGroupsBackground;
		[SerializeField] private CanvasGroup _canvasGroupsLevelCompleteTextBackground;
		[SerializeField] private CanvasGroup _canvasGroupsLevelCompleteText;
		[SerializeField] private GameObject _selectedButton;
		[SerializeField] private ChallengeSystemDisplayBase[] _challengeSystemDisplay;

		/// <summary>
		/// Leaderboard index set by SetHighScoreLeaderBoard. It keeps its previous value, 0 by
		/// default, for a difficulty other than 1, 2 or 3.
		/// </summary>
		private int _levelToLoadHighScore;

		/// <summary>
		/// Maps level and difficulty to one leaderboard index in blocks of 38: difficulty 2 uses
		/// the level itself, 1 adds 38 and 3 adds 76. For example, level 5 on difficulty 3 gives
		/// 81.
		/// </summary>
		public void SetHighScoreLeaderBoard(int level, int difficulty)
		{
			if (difficulty == 2) _levelToLoadHighScore = level;
			else if (difficulty == 1) _levelToLoadHighScore = level + 38;
			else if (difficulty == 3) _levelToLoadHighScore = level + 76;
		}

		private void Start()
		{
			ShowLevelEndScreen();
			GlobalGameStatistics.Instance.SetMenuLayout();
			// Reaching PlayerBase throws if no player registered with the enemy manager.
			GlobalEnemyManager.Instance.PlayerBase.PlayerState = PlayerBase.State.Freeze;

			GlobalGameStatistics.Instance.AddLevelCleared(GlobalGameStatistics.Instance.CurrentLevel);
			// Has to run before the high-score post below, which reads _levelToLoadHighScore.
			SetHighScoreLeaderBoard(GlobalGameStatistics.Instance.CurrentLevel, GlobalGameStatistics.Instance.GetDiffuculty());

			// Posts the level's best time under the computed index, cast to uint as the trophy
			// call expects.
			GlobalGameStatistics.Instance._TrophyPs4Base.SetHighScorePoint(GlobalGameStatistics.Instance.Stats.BestTime, (uint)_levelToLoadHighScore);

			GlobalGameStatistics.Instance.TrophyCheckFirstTryLevel();

			//achievment first
			GlobalGameStatistics.Instance.CheckForAchievmentFirst();

			//achievment second
			GlobalGameStatistics.Instance.CheckForAchievmentSecond();

			//achievment alltimes
			GlobalGameStatistics.Instance.TrophyCheckAllStars();
		}

		private void OnEnable() { }

		private void OnDisable() { }

		private void OnLevelExitPressed()
		{
			ShowLevelEndScreen();
		}

		public void LevelContinuePressed()
		{
			// Set on every path, including the main-menu fallback.
			GlobalGameStatistics.Instance.ReturnToLevelMenu = true;

			//level 01
			if (GlobalGameStatistics.Instance.CurrentLevel == 0 &&
			    GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene02");
			}
			//level 02
			else if (GlobalGameStatistics.Instance.CurrentLevel == 1 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("InterRoomScene01");
			}
			//pass level 05
			else if (GlobalGameStatistics.Instance.CurrentLevel == 4 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				
				LoadingScreenProBase.LoadScene("BarConversations");
			}
			//pass level 07
			else if (GlobalGameStatistics.Instance.CurrentLevel == 6 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene03");
			}
			//pass level 12
			else if (GlobalGameStatistics.Instance.CurrentLevel == 11 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				
				LoadingScreenProBase.LoadScene("BarConversations");
			}
			//pass level 14
			else if (GlobalGameStatistics.Instance.CurrentLevel == 13 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene04");
			}
			//pass level 17
			else if (GlobalGameStatistics.Instance.CurrentLevel == 16 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("BarConversations");
			}
			//pass level 21
			else if (GlobalGameStatistics.Instance.CurrentLevel == 20 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene05");
			}
			//pass level 25
			else if (GlobalGameStatistics.Instance.CurrentLevel == 24 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("BarConversations");
			}
			//pass level 28
			else if (GlobalGameStatistics.Instance.CurrentLevel == 27 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene06");
			}
			//pass level 29
			else if (GlobalGameStatistics.Instance.CurrentLevel == 28 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("BarConversations");
			}
			//pass level 34
			else if (GlobalGameStatistics.Instance.CurrentLevel == 33 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("BarConversationsDead");
			}
			//pass level 35
			else if (GlobalGameStatistics.Instance.CurrentLevel == 34 &&
			         GlobalGameStatistics.Instance.Stats.LevelCompleted == false)
			{
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("Cutscene07");
			}
			else
			{
				// Covers both unlisted levels and listed levels already completed, and still marks
				// the level completed.
				GlobalGameStatistics.Instance.Stats.LevelCompleted = true;
				LoadingScreenProBase.LoadScene("MainMenuFinal");
			}
		}

		public void LevelRestartPressed()
		{
			// Raised before the reload so subscribers react while the current scene's objects
			// still exist.
			GlobalEventsBase.Instance.EventOnLevelRestartPressed();
			GlobalGameStatistics.Instance.SetGameLayout();
			// Reloads the active scene by name, which resets everything in that scene.
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		[Button]
		public void ShowLevelEndScreen()
		{
			// Each SetUpdate(true) applies to the whole sequence, so it plays even while the time
			// scale is zero. Timeline: fade the banner in (0.2 s), widen it to 1059x111 (0.3 s),
			// fade the text in (0.1 s), hold 0.5 s, then slide up to y 300 (0.5 s).
			// ShowEndDataScreen is called after about 1.6 s.
			var sequence = DOTween.Sequence();
			sequence
				.Append(_canvasGroupsLevelCompleteTextBackground.DOFade(1, 0.2f)).SetUpdate(true)
				.Append(
					((RectTransform)_canvasGroupsLevelCompleteTextBackground.transform).
					DOSizeDelta(new Vector2(1059, 111), 0.3f)).SetUpdate(true)
				.Append(_canvasGroupsLevelCompleteText.DOFade(1, 0.1f)).SetUpdate(true)
				.AppendInterval(0.5f).SetUpdate(true)
				.Append(((RectTransform)_canvasGroupsLevelCompleteTextBackground.transform).
					DOAnchorPos(new Vector2(0, 300), 0.5f)).SetUpdate(true)
				.AppendCallback(ShowEndDataScreen);
		}

		[Button]
		public void ShowEndDataScreen()
		{
			// Only the first background group calls BackgroundUiFadeComplete when its fade ends, so
			// stats and challenges are shown once however many groups there are.
			for (var i = 0; i < _canvasGroupsBackground.Length; i++)
			{
				var cg = _canvasGroupsBackground[i];
				// Tweens run on unscaled time, and each group becomes interactable as soon as its
				// fade starts, not when it ends.
				var fade = cg.DOFade(1, 0.2f).SetUpdate(true);
				if (i == 0) fade.OnComplete(BackgroundUiFadeComplete);
				_canvasGroupsBackground[i].interactable = true;
				// Clearing the selection first makes the next call a real change, so the button
				// gets its select events even if it was already selected.
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(_selectedButton);
			}
		}
		
		/// <summary>
		/// Writes raw stat counts straight into the Slider on each stat group. It needs at least
		/// six groups, each with a Slider, in the fixed order used here.
		/// </summary>
		private void UpdateLevelStats()
		{
			_canvasGroupsStats[0].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.BulletsFired;
			_canvasGroupsStats[1].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.EnemiesKilled;
			_canvasGroupsStats[2].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.TimesDied;
			_canvasGroupsStats[3].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.DoorsShoot;
			_canvasGroupsStats[4].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.WindowsShoot;
			_canvasGroupsStats[5].GetComponent<Slider>().value = GlobalGameStatistics.Instance.Stats.TimesDived;
		}

		/// <summary>
		/// Slider indices do not follow the call order. The mapping is 0 time, 1 best time, 2 slow
		/// motion, 3 total time, 4 kills, 5 shots, 6 deaths, 7 misses, 8 weapons, 9 all-time kills,
		/// 10 doors and 11 dives, so the array needs at least twelve entries. Times go through the
		/// float variant and counts through the integer one.
		/// </summary>
		private void ShowLevelStats()
		{
			//TIME
			_sliderGroupsStats[0].UpdateValueSlowFloat(GlobalGameStatistics.Instance.Stats.TimeComplete, "TIME: ");

			//BEST TIME
			_sliderGroupsStats[1].UpdateValueSlowFloat(GlobalGameStatistics.Instance.Stats.BestTime, "BEST TIME: ");

			//TIME IN SLOWMOTION
			_sliderGroupsStats[2].UpdateValueSlowFloat(GlobalGameStatistics.Instance.Stats.TimeSlowmotion, "SLOWMOTION: ");

			//TIMES DIED
			_sliderGroupsStats[6].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.TimesDied, "DEATHS: ");

			//ENEMIES  KILLED
			_sliderGroupsStats[4].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.EnemiesKilled, "ENEMIES KILLED: ");

			//BULLETS FIRED
			_sliderGroupsStats[5].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.BulletsFired, "SHOTS FIRED: ");

			//WEAPONS GRABBED
			_sliderGroupsStats[8].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.WeaponUsed, "WEAPONS PICKED UP: ");

			//BULLETS MISSED
			_sliderGroupsStats[7].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.BulletsMissed, "SHOTS MISSED: ");

			//TOTAL TIME
			_sliderGroupsStats[3].UpdateValueSlowFloat(GlobalGameStatistics.Instance.Stats.TotalTime, "TOTAL TIME: ");

			//DIVES
			_sliderGroupsStats[11].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.TimesDived, "DIVES: ");

			//DOORS DESTROYED
			_sliderGroupsStats[10].UpdateValueSlow(GlobalGameStatistics.Instance.Stats.DoorsShoot, "DOORS DESTROYED: ");

			//TOTAL ENEMIES KILLED
			_sliderGroupsStats[9].UpdateValueSlow(GlobalGameStatistics.Instance._playerData.GlobalEnemiesKilled, "TOTAL ENEMIES KILLED: ");
		}

		/// <summary>
		/// Boss levels show the stat counters but return before any challenge display is revealed.
		/// </summary>
		private void BackgroundUiFadeComplete()
		{
			ShowLevelStats();
			if (GlobalEnemyManager.Instance.IsBossLevel) return;
			StartCoroutine(ShowChallenges());
		}

		/// <summary>
		/// Each display gets the current level time as its goal reference, checks whether it was
		/// beaten before, fades in and, if completed, plays its completion effect. Displays appear
		/// 0.1 s apart.
		/// </summary>
		private IEnumerator ShowChallenges()
		{
			for (var i = 0; i < _challengeSystemDisplay.Length; i++)
			{
				var challenge = _challengeSystemDisplay[i];
				challenge.SetChallengeGoals(GlobalGameStatistics.Instance.GetCurrentLevelTime());
				challenge.CheckIfChallengeAlreadyBeaten();
				challenge.FadeIn(0.2f);
				if (challenge.IsChallengeCompleted()) challenge.ChallengeCompleted();
				yield return new WaitForRealSeconds(0.1f);
			}
		}

		/// <summary>
		/// Fades and waits here follow Time.timeScale, unlike the SetUpdate(true) tweens. The
		/// slider values are written only after every group has started fading.
		/// </summary>
		private IEnumerator ShowStatsUi()
		{
			for (var i = 0; i < _canvasGroupsStats.Length; i++)
			{
				var cg = _canvasGroupsStats[i];
				cg.DOFade(1, 0.2f);
				yield return new WaitForSeconds(0.05f);
			}

			UpdateLevelStats();
		}

		/// <summary>
		/// Index i pairs challenge group i, objective UI i and LevelDataBase objective i, so
		/// _levelDataObjectiveUi and LevelObjectiveBases must have at least as many entries as
		/// _canvasGroupsChallanges.
		/// </summary>
		private IEnumerator ShowChallengesUi()
		{
			for (var i = 0; i < _canvasGroupsChallanges.Length; i++)
			{
				var cg = _canvasGroupsChallanges[i];
				cg.DOFade(1, 0.2f);;
				var challengeUi = _levelDataObjectiveUi[i];
				challengeUi.ValueType = LevelDataBase.Instance.LevelObjectiveBases[i].ObjectiveType;
				challengeUi.CountSliderUp(0, LevelDataBase.Instance.LevelObjectiveBases[i].CurrentValue, 3f,
										  LevelDataBase.Instance.LevelObjectiveBases[i].ValueLimit);
				challengeUi.SetObjectiveDespcription(LevelDataBase.Instance.LevelObjectiveBases[i].ObjectiveDescription);
				challengeUi.SetObjectiveValueDescription(LevelDataBase.Instance.LevelObjectiveBases[i].ObjectictiveValueDescription);
				// Set after the count starts; LevelDataObjectiveUi reads it in SliderEnded when
				// the count finishes.
				challengeUi.IsObjectiveCompleted = LevelDataBase.Instance.LevelObjectiveBases[i].IsObjectiveCompleted();
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
