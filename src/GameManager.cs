/*
 * Holds static references that scene objects fill in (Fox registers itself in Awake) and runs the
 * level flow: stage-title intro, start, completion and restart. InitializeLevel builds the intro
 * and close tween chains and plays the intro. StartLevel then finishes the intro and plays the
 * close, so it needs InitializeLevel to run first. LevelCompleted records progress in PlayerPrefs,
 * sends an analytics event, stops the fox, hides the bunny and fades to black before loading the
 * world map.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Cloud.Analytics;



	
	public static class GameManager
	{
		//--- Constants
		private const int STAGE_BACKGROUND_HEIGHT = 150;
		private const float ANIMATION_SPEED = 0.60f;

		//--- Public
		public static PlayerController Player;
		public static BunnyController Bunny;
		public static Fox Fox;
		public static Bar Bar;
		public static UIElements UIElements;

		//--- Privates
		private static GoTweenChain _intro;
		private static GoTweenChain _close;


		//-------------------------------------------------------------------------------
		//
		// Game status
		//
		//-------------------------------------------------------------------------------
		public static void InitializeLevel()
		{
			// sync the music button with the music state
			if (!Music.Instance.Playable)
			{
				// Only the off state is pushed to the button; when music is playable the button is
				// left as it is.
				UIElements.MusicButton.GetComponent<MusicButton>().Set(false);
			}

			InitializeIntro();
		}

		public static void StartLevel()
		{
			// Jumps the intro to its end state before destroying it, so a tap mid-animation still
			// hands the close chain a fully shown title to fade out.
			_intro.complete();
			_intro.destroy();

			_close.play();

			Music.Instance.Play("music_jungle");
		}

		public static void LevelCompleted()
		{
			// The level just finished is the one last selected; it is saved as LastCompletedStage
			// and reported as LevelNum.
			int level = PlayerPrefs.GetInt("LastSelectedLevel");

			UnityAnalytics.CustomEvent("LevelCompleted", new Dictionary<string, object>
			{
				{"LevelNum", level}
			});

			PlayerPrefs.SetInt("LastCompletedStage", level);
			PlayerPrefs.Save();

			Fox.Stop();

			Bunny.gameObject.SetActive(false);

			// Fades the black screen alpha to 1 over 1.5 s with cubic easing and loads the world
			// map only when the fade completes.
			Go.to(UIElements.BlackScreen, 1.5f, new GoTweenConfig()
							.floatProp("alpha", 1)						// Alpha
							.setEaseType(GoEaseType.CubicOut)
				).setOnCompleteHandler(
						completed => {
							GoToWorldMap();
						}
					);
		}

		public static void GoToWorldMap()
		{
			Music.Instance.Stop();
			Application.LoadLevel("WorldMap");
			// Time.timeScale is global and survives scene loads, so it is reset to 1 here.
			Time.timeScale = 1;
		}

		public static void RestartLevel()
		{
			// Reloads the current scene by name; static fields such as these references outlive
			// the reload.
			Application.LoadLevel(Application.loadedLevelName);
		}


		//-------------------------------------------------------------------------------
		//
		// Intro Logic
		//
		//-------------------------------------------------------------------------------
		private static void InitializeIntro()
		{
			// On a repeat call the previous chains are destroyed before new ones are built.
			if (_intro != null)
			{
				_intro.destroy();
				_close.destroy();
			}


			_intro = new GoTweenChain();


			// The designed width is read before the background is collapsed because it is the
			// target the widen tween grows back to.
			int width = UIElements.StageTitleBackground.width;

			// Collapse the background before animating it
			UIElements.StageTitleBackground.height = 5;

			UIElements.StageTitleBackground.width = 0;
			UIElements.StageTitle.alpha = 0;


			// Stage 1 adds jump instructions to the title; other stages show only the stage number
			// and a tap prompt.
			if (WorldManager.LastStageClicked == 1)
			{
				UIElements.StageTitle.text = string.Format("Stage - {0} \n Tap to jump / Hold to jump higher", WorldManager.LastStageClicked);
			}
			else
			{
				UIElements.StageTitle.text = string.Format("Stage - {0} \n Tap to start", WorldManager.LastStageClicked);
			}

			GoTween widen = new GoTween(UIElements.StageTitleBackground, 0.15f, new GoTweenConfig()
																// Scale it horizontally
																.intProp("width", width),
																null
				);
			GoTween heighten = new GoTween(UIElements.StageTitleBackground, ANIMATION_SPEED, new GoTweenConfig()
																// Scale it vertically
																.intProp("height", STAGE_BACKGROUND_HEIGHT)
																.setEaseType(GoEaseType.ElasticInOut)
																, null);
			GoTween fadeIn = new GoTween(UIElements.StageTitle, 0.05f, new GoTweenConfig()
																// Fadein
																.floatProp("alpha", 1)						// Alpha
				);

			// The chain plays in order: widen in 0.15 s, grow to height 150 with elastic easing in
			// 0.60 s, then fade the title in over 0.05 s, about 0.8 s in all.
			_intro.append(widen);
			_intro.append(heighten);
			_intro.append(fadeIn);
			_intro.autoRemoveOnComplete = true;


			// Close animation

			_close = new GoTweenChain();

			GoTween titleFadeOut = new GoTween(UIElements.StageTitle, 0.05f, new GoTweenConfig()
																// Fadeout
																.floatProp("alpha", 0)						// Alpha
				);

			GoTween backgroundFadeOut = new GoTween(UIElements.StageTitleBackground, 0.05f, new GoTweenConfig()
																// Fadeout
																.floatProp("alpha", 0)						// Alpha
				);

			// The title fades and then its background, each in 0.05 s; StartLevel plays this
			// chain.
			_close.append(titleFadeOut);
			_close.append(backgroundFadeOut);
			_close.autoRemoveOnComplete = true;


			// Play intro
			_intro.play();
		}

		/// <summary>
		/// Color is a struct, so the alpha is changed on a copy that is then assigned back.
		/// </summary>
		private static void ChangeBlackBackgroundAlpha(float alpha)
		{
			Color color = UIElements.BlackScreen.color;
			color.a = alpha;

			UIElements.BlackScreen.color = color;
		}
	}
