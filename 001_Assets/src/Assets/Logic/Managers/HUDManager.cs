/*
 * Keeps the side-panel HUD: score, time remaining, level number, reserve-life icons and the pause
 * indicator, each drawn as digit sprites on scene objects found by name in Init. Init must run
 * before anything else, because every other method uses the lists and references it fills. Reset
 * shows the panels and sets the time for a new level; it clears the score only on displayed level
 * 1. The score is kept twice. Score is the true total, and DisplayedScore rolls up toward it by a
 * fixed step on each call to Update, so points appear to count up on screen. Time can be reduced
 * by the caller's timer or drained into points at the end of a level.
 */
using System.Collections.Generic;
using UnityEngine;

using Assets.Logic.InSceneSingletons;
using Assets.Logic.Utility;

namespace Assets.Logic.Managers
{
	public class HUDManager
	{
		private static HUDManager singleInstance;
		
		private WorldQueryManager 				oWQM;
		private Sprites							oSprites;
		private AudioPlayer						oAudioPlayer;
		private LevelManager					oLevelManager;
		private Configuration					oConfig;
		
		private List<GameObject> olScoreDigits;
		private List<SpriteRenderer> olScoreDigitRenderers;
		
		private List<GameObject> olTimeRemainingDigits;
		private List<SpriteRenderer> olTimeRemainingDigitRenderers;
		
		private List<GameObject> olLevelDigits;
		private List<SpriteRenderer> olLevelDigitRenderers;

		private List<GameObject> olReserveLifeIndicators;
		
		private GameObject goHintRescueAllDivers;
		private SpriteRenderer oHintRescueAllDiversRenderer;
		
		private GameObject goPausedIndicator;
		private SpriteRenderer oPausedIndicatorRenderer;
		
		/// <summary>
		/// Whole time units left. It is clamped at zero in ReduceTimeRemaining and shown as three
		/// digits capped at 999.
		/// </summary>
		private int				timeRemaining;
		private Vector2 		v2Position;
		private Vector2 		v2Scale;
		private Color 			oColor;
		private float 			blinkTimer;
		private bool			blinkShowingNormalColor;
		
		private int 			DiversRemaining;
		private int 			Score;
		/// <summary>
		/// Lags behind Score while the on-screen count rolls up. Reset sets it to -1 so the next
		/// redraw still runs when Score is 0.
		/// </summary>
		public int				DisplayedScore;
		private int 			ReserveLives;
		private float 			hintTimer;
		private int 			hintFlashCounter;
		private bool 			hintDisplayed;
		
		private Color			HintColorBlack;
		private Color			HintColorWhite;
		
		/// <summary>
		/// Counts ConvertTimeToPoints calls from 0 to 9, so the sound plays on every tenth call.
		/// </summary>
		private int TimeToPointsCounter;
		
		// ==============================================================
		public HUDManager()
		{

		}
		
		// ===============================================================
		public void ShowPauseIndicator()
		{
			goPausedIndicator.SetActive(true);
		}
		
		// ===============================================================
		public void HidePauseIndicator()
		{
			goPausedIndicator.SetActive(false);
		}
		
		// ===============================================================
		public int NumberOfReserveLives
		{
			get
			{
				return ReserveLives;
			}
		}
		
		// ===============================================================
		public void UseReserveLife()
		{
			ReserveLives--;
			UpdateReserveLivesDisplay();
		}
		
		// ===============================================================
		public void SetReserveLives(int amount)
		{
			ReserveLives = amount;
			UpdateReserveLivesDisplay();
		}
		
		// ===============================================================
		public int[] GetScoreDigitIDs()
		{
			// The score is padded to six digits, and each character is turned back into a number,
			// one per score renderer.
			string scorestring = DisplayedScore.ToString("000000");
			int[] ids = new int[6];
			
			for(int i = 0; i < olScoreDigitRenderers.Count; ++i)
			{
				int number = System.Convert.ToInt32(scorestring.Substring(i,1));
				ids[i] = number;
			}
			
			return ids;
		}
		
		// ===============================================================
		public void AddScore(int amount)
		{
			Score += amount;
		}
		
		// ===============================================================
		public int TimeRemaining
		{
			get
			{
				return timeRemaining;
			}
		}
		
		// ===============================================================
		public void ReduceTimeRemaining(int amount)
		{
			// The previous value is kept so the warning sound plays only when the time actually
			// dropped onto a mark.
			int previousTimeRemaining = timeRemaining;
			
			timeRemaining -= amount;
			if(timeRemaining < 1)
			{
				timeRemaining = 0;
			}
			
			// The warning sounds when time lands on 50, 40, 30, 20 or 10; 0 and values below 10
			// stay silent.
			if(timeRemaining < 51)
			{
				if(timeRemaining > 9)
				{
					if(timeRemaining % 10 == 0)
					{
						if(previousTimeRemaining > timeRemaining)
						{
							oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_TimerCountdownToGuardian,0f,1.0f);
						}
					}
				}
			}
			
			UpdateTimeRemainingDisplay();
		}
		
		// ===============================================================
		public void ConvertTimeToPoints(int amount)
		{
			if(timeRemaining < 1)
			{
				return;
			}
			
			// The amount is clamped so the time never goes below zero: with 3 left and amount 5,
			// only 3 are converted.
			if(timeRemaining < amount)
			{
				amount = timeRemaining;
			}
			
			if(TimeToPointsCounter < 1)
			{
				oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerCollectsTreasure,0f,1f);
			}
			
			TimeToPointsCounter++;
			
			// limit the audio to once every 10 iterations
			if(TimeToPointsCounter > 9)
			{
				TimeToPointsCounter = 0;
			}
			
			// Score and display move by the same step, so the converted points show at once unless
			// an earlier backlog is still rolling up.
			AddScore(amount * oConfig.PointsPerUnitTimeRemaining);
			UpdateScoreDisplay(amount * oConfig.PointsPerUnitTimeRemaining);
			
			timeRemaining -= amount;
			
			UpdateTimeRemainingDisplay();
		}
		
		// ===============================================================
		public void Init()
		{
			oWQM = WorldQueryManager.SingleInstance;
			oSprites = Sprites.SingleInstance;
			oAudioPlayer = AudioPlayer.singleInstance;
			oLevelManager = LevelManager.SingleInstance;
			oConfig = Configuration.SingleInstance;
			
			// keep track of the score indicators
			olScoreDigits = oWQM.GetGameObjectsList("ScoreIndicator");
			// Renderers are cached in the same order as their objects, so index i of each list is
			// one digit position.
			olScoreDigitRenderers = new List<SpriteRenderer>();
			for(int i = 0; i < olScoreDigits.Count; ++i)
			{
				olScoreDigitRenderers.Add(olScoreDigits[i].GetComponent<SpriteRenderer>());
				
				// hide at first
				olScoreDigits[i].SetActive(false);
			}
			
			olTimeRemainingDigits = oWQM.GetGameObjectsList("TimeIndicator");
			olTimeRemainingDigitRenderers = new List<SpriteRenderer>();
			for(int i = 0; i < olTimeRemainingDigits.Count; ++i)
			{
				olTimeRemainingDigitRenderers.Add(olTimeRemainingDigits[i].GetComponent<SpriteRenderer>());
				
				// hide at first
				olTimeRemainingDigits[i].SetActive(false);
			}
			
			olLevelDigits = oWQM.GetGameObjectsList("LevelIndicator");
			olLevelDigitRenderers = new List<SpriteRenderer>();
			for(int i = 0; i < olLevelDigits.Count; ++i)
			{
				olLevelDigitRenderers.Add(olLevelDigits[i].GetComponent<SpriteRenderer>());
				
				// hide at first
				olLevelDigits[i].SetActive(false);
			}
			
			olReserveLifeIndicators = oWQM.GetGameObjectsList("ReserveLivesIndicator");
			for(int i = 0; i < olReserveLifeIndicators.Count; ++i)
			{
				olReserveLifeIndicators[i].SetActive(false);
			}
			
			// The pause indicator starts hidden; Show and Hide only switch this object on or off.
			goPausedIndicator = oWQM.GetGameObject("pausedIndicator");
			goPausedIndicator.SetActive(false);
			
			HintColorBlack.r = 0f;
			HintColorBlack.g = 0f;
			HintColorBlack.b = 0f;
			HintColorBlack.a = 1f;
			
			HintColorWhite.r = 1f;
			HintColorWhite.g = 1f;
			HintColorWhite.b = 1f;
			HintColorWhite.a = 1f;
		}
		
		// ==============================================================
		public void Reset(int CurLevel)
		{
			blinkTimer = 0f;
			blinkShowingNormalColor = true;
			
			oColor.r = 1f;
			oColor.g = 1f;
			oColor.b = 1f;
			oColor.a = 1f;
			
			// 2015 update: position the entire side panel
			v2Position.x = -44;
			v2Position.y = -65;
			
			// never changes
			v2Scale = Vector2.zero;
			
			// show everything
			for(int i = 0; i < olScoreDigits.Count; ++i)
			{
				olScoreDigits[i].SetActive(true);
			}
			
			// show everything
			for(int i = 0; i < olTimeRemainingDigits.Count; ++i)
			{
				olTimeRemainingDigits[i].SetActive(true);
			}
			
			for(int i = 0; i < olLevelDigits.Count; ++i)
			{
				olLevelDigits[i].SetActive(true);
			}
			
			hintTimer = 0f;
			hintFlashCounter = 0;
			
			// CurLevel is one-based here, so 1 means the first level and a fresh game.
			if(CurLevel == 1)
			{
				hintDisplayed = false;
			}
			
			// 1015 is above the display cap, so the clock shows 999 until it drops below that.
			timeRemaining = 1015;
			
			if(CurLevel == 1)
			{
				Score = 0;
				
				// With Score 0, the -1 lets UpdateScoreDisplay get past its early return: -1 plus
				// 1000 is capped back to 0, and the digits are redrawn.
				DisplayedScore = -1;
			}
			
			// A large step makes the display catch up almost at once when a level starts.
			UpdateScoreDisplay(1000);
			UpdateReserveLivesDisplay();
			UpdateTimeRemainingDisplay();
			UpdateLevelDisplay(CurLevel);
		}
		
		// ===============================================================
		public void Update()
		{
			// At 50 points per frame, a 2000-point award rolls up on screen over 40 frames.
			UpdateScoreDisplay(50);
			UpdateTimeRemainingDisplay();
		}
		
		// ==============================================================
		private void UpdateHintDisplay()
		{
			if(hintDisplayed)
			{
				return;
			}
			
			if(oLevelManager.CurrentPlayLevel>1)
			{
				return;
			}
			
			hintTimer += 2.5f * Time.deltaTime;
			
			if(hintTimer < 1f)
			{
				return;
			}
			
			hintTimer = 0f;
			hintFlashCounter++;
			
			if((hintFlashCounter % 2) == 0)
			{
				oHintRescueAllDiversRenderer.color = HintColorBlack;
			}
			else
			{
				oHintRescueAllDiversRenderer.color = HintColorWhite;
			}
			
			if(hintFlashCounter<9)
			{
				return;
			}
			
			goHintRescueAllDivers.SetActive(false);
			
			hintDisplayed = true;
		}
		
		// ==============================================================
		private void UpdateTimeRemainingDisplay()
		{
			string timestring;
			
			// Values of 999 and above all show as 999.
			if(TimeRemaining<999)
			{
				timestring = TimeRemaining.ToString("000");
			}
			else
			{
				timestring = 999.ToString("000");
			}
			
			for(int i = 0; i < olTimeRemainingDigitRenderers.Count; ++i)
			{
				int number = System.Convert.ToInt32(timestring.Substring(i,1));
				olTimeRemainingDigitRenderers[i].sprite = oSprites.ScoreDigits[number];
			}
		}
		
		// ==============================================================
		private void UpdateLevelDisplay(int CurLevel)
		{
			// Two digits are used, so levels up to 99 fit.
			string levelstring = CurLevel.ToString("00");
			
			for(int i = 0; i < olLevelDigitRenderers.Count; ++i)
			{
				int number = System.Convert.ToInt32(levelstring.Substring(i,1));
				olLevelDigitRenderers[i].sprite = oSprites.ScoreDigits[number];
			}
		}
		
		// ============================================================
		private void UpdateScoreDisplay(int amount)
		{
			// The sprites are left alone once the display has caught up, so idle frames skip the
			// string work.
			if(DisplayedScore >= Score)
			{
				return;
			}
			
			DisplayedScore += amount;
			if(DisplayedScore >= Score)
			{
				DisplayedScore = Score;
			}
			
			string scorestring = DisplayedScore.ToString("000000");
			
			for(int i = 0; i < olScoreDigitRenderers.Count; ++i)
			{
				int number = System.Convert.ToInt32(scorestring.Substring(i,1));
				olScoreDigitRenderers[i].sprite = oSprites.ScoreDigits[number];
			}
		}
		
		// ==============================================================
		private void UpdateReserveLivesDisplay()
		{
			for(int i = 0; i < olReserveLifeIndicators.Count; ++i)
			{
				int lifeOffset = i + 1;
				
				// Icon i is shown when i+1 is within the reserve count: with 2 lives, the first
				// two icons show and the rest are hidden.
				if(lifeOffset <= ReserveLives)
				{
					olReserveLifeIndicators[i].SetActive(true);
				}
				else
				{
					olReserveLifeIndicators[i].SetActive(false);
				}
			}
		}
		
		// ===========================================================
		public static HUDManager SingleInstance
		{
			get
			{
				if(singleInstance == null)
				{
					singleInstance = new HUDManager();
				}
				
				return singleInstance;
			}
		}
	}
}
