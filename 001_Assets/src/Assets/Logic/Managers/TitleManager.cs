/*
 * Runs the title screen: a four-item menu with an animated cursor, a message strip that flashes
 * and then scrolls, eight treasure objects circling two points, and Learn and Credits sub-screens.
 * Init caches singletons and scene objects and must come before Reset. Reset puts the cursor,
 * scroller and treasure motion back to their start values and enters MainScreen. Update then calls
 * the handler for the current state each frame, polling keyboard and gamepad input with timers
 * that hold off repeats. Choosing Start or Quit stops the music and records the choice for
 * GetSelectedOption. Learn and Credits show their screen until a select input returns to the main
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

using Assets.Logic.GameObjects;
using Assets.Logic.Enums;
using Assets.Logic.Utility;
using Assets.Logic.InSceneSingletons;
using SpriteTile;
using System;

/// <summary>
/// Plain data holder for the menu cursor. TitleManager gets a filled one from WorldQueryManager and
/// writes its fields directly.
/// </summary>
public class MenuCursorObject
{
	// copmonents
	public Transform transform;                     // cached transform component
	public SpriteRenderer renderer;                 // chached sprite renderer component

	// variables
	public Vector2 v2Position;                      // position in world (orig pos + movement)
	/// <summary>
	/// Its integer value is used as an index into menuItemPositions.
	/// </summary>
	public MenuItemType eCurItem;                   // current selection
	/// <summary>
	/// Counted down in seconds by HandleCursorMovement; while it is above zero, direction input is
	/// ignored.
	/// </summary>
	public float moveTimer;                         // timer for throttling cursor movement
	/// <summary>
	/// Counted down only when RequestItemSelection is called; while it is above zero, select input
	/// is ignored.
	/// </summary>
	public float selectTimer;                       // timer for throttling item selection
	/// <summary>
	/// Fractional frame; its truncated value picks one of the ExitArrow sprites.
	/// </summary>
	public float animFrame;                         // holds the current animation frame  

	// ctor
	public MenuCursorObject() { }
}

namespace Assets.Logic.Managers
{
	public class TitleManager
	{
		#region Singleton Instance References
		private static TitleManager singleInstance;
		#endregion

		#region Object References
		private WorldQueryManager oWQM;
		private Configuration oConfig;
		private AudioPlayer oAudioPlayer;
		private Sprites oSprites;

		private MenuCursorObject oCursor;

		private GameObject goLearn;
		private GameObject goCredits;

		/// <summary>
		/// Parent of the message segments, which Init lays out side by side.
		/// </summary>
		private GameObject goScroller;
		private Transform scrollerTransform;

		#endregion

		#region Private Variables
		private TitleStateType eTitleState;
		/// <summary>
		/// Stays None until Start or Quit is chosen, and keeps that value until the next Reset.
		/// </summary>
		private MenuItemType optionSelected;
		/// <summary>
		/// Cursor y for each menu item, indexed by the MenuItemType value, 14 units apart going
		/// down from the top item.
		/// </summary>
		private int[] menuItemPositions = new int[] { 14, 0, -14, -28 };

		// message scroller
		private Vector2 v2ScrollTextPos;
		private float scrollTextFlashTimer = 0.0f;
		/// <summary>
		/// Counts visibility toggles; while below 7 the strip flashes instead of scrolling.
		/// </summary>
		private int scrollTextFlashCount = 0;

		// acorns
		private float treasureRadius;
		/// <summary>
		/// Signed change in radius per second; its sign flips at each radius limit.
		/// </summary>
		private float treasureRadiusScaleDir;
		/// <summary>
		/// Degrees per second added to the shared base angle; changes along with the radius.
		/// </summary>
		private float treasureRotationSpeed;

		/// <summary>
		/// Real-time milliseconds of the last scroll step, used to pace scrolling.
		/// </summary>
		private long lastScrollUpdateTime;

		// list of collectibles
		List<CollectibleObject> olTreasures;


		#endregion

		// Public 
		#region Public Member Methods
		public MenuItemType GetSelectedOption()
		{
			// Reads None while the menu is still running.
			return optionSelected;
		}
		#endregion

		// Init
		#region Init
		public TitleManager()
		{
		}

		public void Init()
		{
			oWQM = WorldQueryManager.SingleInstance;
			oConfig = Configuration.SingleInstance;
			oAudioPlayer = AudioPlayer.singleInstance;
			oSprites = Sprites.SingleInstance;

			// Each child of the scroller is placed 254 units right of the one before it, starting
			// at x 0; three children would sit at 0, 254 and 508.
			oCursor = oWQM.GetTitleCursorObject("menucursor");
			goLearn = oWQM.GetGameObject("learn");
			goCredits = oWQM.GetGameObject("credits");

			olTreasures = oWQM.GetCollectibleObjectsList("Treasures");
			DeactivateTreasures();

			goScroller = oWQM.GetGameObject("MessageScroller");
			scrollerTransform = goScroller.GetComponent<Transform>();

			Vector2 pos;
			pos.x = 0.0f;
			pos.y = 0.0f;

			foreach (Transform t in goScroller.transform) {
				t.localPosition = pos;
				pos.x += 254.0f;
			}

			if (oCursor == null) {
				Debug.Log("oCursor is null!!");
			}

		}

		/// <summary>
		/// Needs Init first. Ends by entering MainScreen, which shows the treasures and scroller
		/// again.
		/// </summary>
		public void Reset()
		{
			// reset selection
			optionSelected = MenuItemType.None;

			// reset cursor
			oCursor.eCurItem = MenuItemType.Start;
			oCursor.v2Position.x = -38.0f;
			oCursor.v2Position.y = menuItemPositions[(int)MenuItemType.Start];
			UpdateCursorPositionByPixels();

			oCursor.moveTimer = 0;
			oCursor.selectTimer = 0.4f + 0.6f; // add a second for the screen to appear, then the selection timer
			oCursor.animFrame = 0;


			// reset message scroller - adjust timings based on size of the text
			v2ScrollTextPos.x = 0.0f;
			v2ScrollTextPos.y = -47.0f;
			scrollerTransform.localPosition = v2ScrollTextPos;
			scrollTextFlashTimer = 0.0f;
			scrollTextFlashCount = 0;

			// reset acorns
			treasureRadius = 17.0f;
			treasureRadiusScaleDir = 1.0f;
			// The rotation starts at the negated configured speed, so a positive setting first
			// turns the angles downward.
			treasureRotationSpeed = -oConfig.TreasureRotationSpeed;

			// set state
			SetNewTitleState(TitleStateType.MainScreen);
		}

		#endregion

		// Update
		#region Update
		public int Update()
		{
			// Always returns -1; the menu outcome is read through GetSelectedOption.
			switch (eTitleState) {
				case TitleStateType.MainScreen:
					StateMain();
					break;
				case TitleStateType.LearnScreen:
					StateLearn();
					break;
				case TitleStateType.CreditsScreen:
					StateCredits();
					break;
			}

			return -1;
		}
		#endregion

		// State Handlers
		#region State Handlers
		void StateMain()
		{
			// Each frame on the main menu updates the treasures, the cursor animation, the
			// movement input, the selection input and then the message strip.
			MoveTreasuresInCircle();
			CursorAnimation();
			HandleCursorMovement();
			HandleItemSelection();
			HandleScrollText();
		}

		void CursorAnimation()
		{
			oCursor.animFrame += oConfig.MenuCursorAnimSpeed * Time.deltaTime;

			// Resetting just below 3 keeps the truncated index within 0 to 2 for the ExitArrow
			// frames.
			if (oCursor.animFrame > 2.999f) {
				oCursor.animFrame = 0.0f;
			}

			oCursor.renderer.sprite = oSprites.ExitArrow[(int)oCursor.animFrame];
		}

		void HandleScrollText()
		{

			// A toggle happens every 0.5 s. Odd counts show the strip and even counts hide it, so
			// after the seventh toggle, about 3.5 s in, it stays shown and starts scrolling.
			if (scrollTextFlashCount < 7) {
				HandleScrollTextFlash();
			}
			else {
				HandleScrollTextScrolling();
			}

		}

		void HandleScrollTextFlash()
		{

			scrollTextFlashTimer += 1.0f * Time.deltaTime;

			if (scrollTextFlashTimer < 0.5f) {
				return;
			}

			scrollTextFlashTimer = 0.0f;
			scrollTextFlashCount++;

			if (scrollTextFlashCount % 2 == 0) {
				goScroller.SetActive(false);
			}
			else {
				goScroller.SetActive(true);
			}


		}

		void HandleScrollTextScrolling()
		{

			// make sure it's been at least 15 msec since last lines update
			long currentTime = (long)(Time.realtimeSinceStartup * 1000.0f);
			if ((currentTime - lastScrollUpdateTime) < 15) {
				return;
			}
			lastScrollUpdateTime = (long)(Time.realtimeSinceStartup * 1000.0f);

			// update message line positions
			v2ScrollTextPos.x -= 2.0f;

			// update and quantize
			float fTemp = v2ScrollTextPos.x;
			// The transform gets the truncated x, and the stored float is restored afterwards.
			v2ScrollTextPos.x = (int)v2ScrollTextPos.x;

			scrollerTransform.localPosition = v2ScrollTextPos;

			// restore
			v2ScrollTextPos.x = fTemp;

			// After 14440 units, that is 7220 steps or about 108 s at one step per 15 ms, the
			// strip jumps back to the start and the flashing begins again.
			if (v2ScrollTextPos.x <= -14440.0f) {
				v2ScrollTextPos.x = 0.0f;

				scrollerTransform.localPosition = v2ScrollTextPos;

				scrollTextFlashTimer = 0.0f;
				scrollTextFlashCount = 0;
			}

		}

		void StateLearn()
		{

			// Uses the same select throttle as the main menu, so after each accepted press further
			// input waits another 0.4 s.
			if (!RequestItemSelection()) {
				return;
			}
			oAudioPlayer.PlayHighPrioritySound(SoundType.Title_OptionSelect);
			SetNewTitleState(TitleStateType.MainScreen);
		}

		void StateCredits()
		{
			if (!RequestItemSelection()) {
				return;
			}
			oAudioPlayer.PlayHighPrioritySound(SoundType.Title_OptionSelect);
			SetNewTitleState(TitleStateType.MainScreen);
		}

		#endregion

		// Utilities
		#region Utilities

		void HandleCursorMovement()
		{

			// handle move delay timer for moving cursor up
			if (oCursor.moveTimer > 0.0f) {
				// While the delay runs, the whole call only counts it down. Holding a direction
				// moves again every MenuCursorMoveDelay / 100 seconds; for example, a delay of 20
				// gives 0.2 s.
				oCursor.moveTimer -= 1.0f * Time.deltaTime;
				return;
			}

			// Up is checked first, so holding up and down together moves up.
			if (RequestMoveUp()) {
				// play menu cursor move sound
				oAudioPlayer.PlayHighPrioritySound(SoundType.Title_CursorMove);

				// Moving up lowers the index and wraps from Start to Quit; down wraps back to Start.
				// Assumes Start through Quit are 0 to 3, the indices of menuItemPositions.
				int newIndex = (int)oCursor.eCurItem - 1;
				if (newIndex < (int)MenuItemType.Start) {
					newIndex = (int)MenuItemType.Quit;
				}

				oCursor.v2Position.y = menuItemPositions[newIndex];
				oCursor.eCurItem = (MenuItemType)newIndex;

				UpdateCursorPositionByPixels();
				oCursor.moveTimer = oConfig.MenuCursorMoveDelay / 100.0f;
			}
			else if (RequestMoveDown()) {
				// play menu cursor move sound
				oAudioPlayer.PlayHighPrioritySound(SoundType.Title_CursorMove);

				// Moving down wraps from Quit back to Start.
				int newIndex = (int)oCursor.eCurItem + 1;
				if (newIndex > (int)MenuItemType.Quit) {
					newIndex = (int)MenuItemType.Start;
				}

				oCursor.v2Position.y = menuItemPositions[newIndex];
				oCursor.eCurItem = (MenuItemType)newIndex;

				UpdateCursorPositionByPixels();
				oCursor.moveTimer = oConfig.MenuCursorMoveDelay / 100.0f;
			}
		}

		void HandleItemSelection()
		{

			if (!RequestItemSelection()) {
				return;
			}

			// play menu selection sound
			oAudioPlayer.PlayHighPrioritySound(SoundType.Title_OptionSelect);

			// take action
			switch (oCursor.eCurItem) {
				case MenuItemType.Start:
					// Start and Quit only record the choice and stop the music; the state stays
					// MainScreen, so the menu keeps running.
					optionSelected = MenuItemType.Start;
					oAudioPlayer.StopMusic();
					break;

				case MenuItemType.Learn:
					SetNewTitleState(TitleStateType.LearnScreen);
					break;

				case MenuItemType.Credits:
					SetNewTitleState(TitleStateType.CreditsScreen);
					break;

				case MenuItemType.Quit:
					optionSelected = MenuItemType.Quit;
					oAudioPlayer.StopMusic();
					break;
			}
		}

		bool RequestMoveUp()
		{

			// W key
			if (Input.GetKey(KeyCode.W)) {
				return true;
			}

			// Arrow Up
			if (Input.GetKey(KeyCode.UpArrow)) {
				return true;
			}

			// DPad Up
			if (InputManager.ActiveDevice.DPadUp) {
				return true;
			}

			// DPad Y
			if (InputManager.ActiveDevice.DPadY > 0.0f) {
				return true;
			}

			// Stick Up
			if (InputManager.ActiveDevice.LeftStickUp) {
				return true;
			}

			return false;
		}

		bool RequestMoveDown()
		{

			// S key
			if (Input.GetKey(KeyCode.S)) {
				return true;
			}

			// Arrow Down
			if (Input.GetKey(KeyCode.DownArrow)) {
				return true;
			}

			// DPad Down
			if (InputManager.ActiveDevice.DPadDown) {
				return true;
			}

			// DPad Y
			if (InputManager.ActiveDevice.DPadY < 0.0f) {
				return true;
			}

			// Stick Down
			if (InputManager.ActiveDevice.LeftStickDown) {
				return true;
			}

			return false;
		}

		bool RequestItemSelection()
		{
			bool bRequest = false;

			// The countdown runs only while this method is called, so the delay only passes in
			// states that ask for selection.
			if (oCursor.selectTimer > 0.0f) {
				oCursor.selectTimer -= 1.0f * Time.deltaTime;
				return false;
			}

			// keyboard
			if (Input.GetKeyDown(KeyCode.X)) {
				bRequest = true;
			}

			// keyboard
			if (Input.GetKeyDown(KeyCode.Space)) {
				bRequest = true;
			}

			// keyboard
			if (Input.GetKeyDown(KeyCode.Return)) {
				bRequest = true;
			}

			// gamepad x
			if (InputManager.ActiveDevice.Action1) {
				bRequest = true;
			}

			// gamepad y
			if (InputManager.ActiveDevice.Action3) {
				bRequest = true;
			}

			if (bRequest) {
				// Any accepted request re-arms a 0.4 s delay before the next one can be taken.
				oCursor.selectTimer = 0.4f;
			}

			return bRequest;
		}

		void UpdateCursorPositionByPixels()
		{
			Vector2 v2Position = oCursor.v2Position;

			v2Position.x = (int)v2Position.x;
			v2Position.y = (int)v2Position.y;

			// Uses localPosition, so the cursor position is relative to its parent.
			oCursor.transform.localPosition = v2Position;
		}

		void SetNewTitleState(TitleStateType eNewState)
		{
			// Returning to MainScreen shows the treasures again and restarts the scroll clock, so
			// time spent on a sub-screen does not count as elapsed scrolling. The flash counters
			// are left unchanged.
			switch (eNewState) {
				case TitleStateType.MainScreen:
					goLearn.SetActive(false);
					goCredits.SetActive(false);
					goScroller.SetActive(true);
					InitTreasures();
					lastScrollUpdateTime = (long)(Time.realtimeSinceStartup * 1000.0f);
					break;

				case TitleStateType.LearnScreen:
					goCredits.SetActive(false);
					goLearn.SetActive(true);
					goScroller.SetActive(false);
					DeactivateTreasures();
					break;

				case TitleStateType.CreditsScreen:
					goLearn.SetActive(false);
					goCredits.SetActive(true);
					goScroller.SetActive(false);
					DeactivateTreasures();
					break;
			}

			eTitleState = eNewState;
		}

		void InitTreasures()
		{

			// initial angles
			olTreasures[0].angle = 0.0f;
			// Needs at least eight treasures, because indexes 0 to 7 are set directly.
			olTreasures[2].angle = 50.0f;
			olTreasures[4].angle = 100.0f;
			olTreasures[6].angle = 150.0f;
			olTreasures[1].angle = 150.0f;
			olTreasures[3].angle = 100.0f;
			olTreasures[5].angle = 50.0f;
			olTreasures[7].angle = 0.0f;

			for (int i = 0; i < olTreasures.Count; ++i) {
				olTreasures[i].gameObject.SetActive(true);
			}
		}

		void DeactivateTreasures()
		{
			// Only hides the objects; their positions and angles stay as they are.
			for (int i = 0; i < olTreasures.Count; ++i) {
				olTreasures[i].gameObject.SetActive(false);
			}
		}

		void MoveTreasuresInCircle()
		{

			Vector2 center1, center2, intPos;

			float xradius, yradius;

			int leftIndex;

			// All four pairs are placed from treasure 0's angle, 90 degrees apart. They sit on an
			// ellipse twice as wide as it is tall, around (32, 106) on the left, with the right
			// side mirrored in x around (223, 106). For example, at angle 0 and radius 17 the left
			// object lands at (66, 106) and the right one at (189, 106).
			float angle = olTreasures[0].angle;


			// set centers
			center1.x = 32.0f;
			center1.y = 106.0f;

			center2.x = 223.0f;
			center2.y = 106.0f;


			// update radius
			treasureRadius += treasureRadiusScaleDir * Time.deltaTime;
			// Rotation speed changes by 16 times the radius rate, so the circle turns faster while
			// it grows and slower while it shrinks.
			treasureRotationSpeed += treasureRadiusScaleDir * 16.0f * Time.deltaTime;


			// check for radius change direction
			if (treasureRadius >= 17.0f) {
				treasureRadius = 17.0f;
				treasureRadiusScaleDir = -oConfig.TreasureRadiusScaleSpeed;
			}
			else if (treasureRadius <= 6.0f) {
				treasureRadius = 6.0f;
				treasureRadiusScaleDir = oConfig.TreasureRadiusScaleSpeed;
			}

			// update positions
			for (int i = 0; i < 4; ++i) {

				// Pairs: leftIndex is the left object, leftIndex + 1 its mirror about the
				// screen's middle.
				leftIndex = i * 2;

				// calculate point on circle
				double radians = angle * Math.PI / 180.0;

				xradius = (float)Math.Cos(radians) * treasureRadius;
				yradius = (float)Math.Sin(radians) * treasureRadius;


				// stretch horizontal
				xradius *= 2.0f;


				// set left side position
				olTreasures[leftIndex].v2Position.x = center1.x + xradius;
				olTreasures[leftIndex].v2Position.y = center1.y + yradius;

				// quantize
				intPos.x = (int)olTreasures[leftIndex].v2Position.x;
				intPos.y = (int)olTreasures[leftIndex].v2Position.y;

				// assign
				olTreasures[leftIndex].transform.position = intPos;

				// set right side position - inverse x
				olTreasures[leftIndex + 1].v2Position.x = center2.x - xradius;
				olTreasures[leftIndex + 1].v2Position.y = center2.y + yradius;

				// quantize
				intPos.x = (int)olTreasures[leftIndex + 1].v2Position.x;
				intPos.y = (int)olTreasures[leftIndex + 1].v2Position.y;

				// assign
				olTreasures[leftIndex + 1].transform.position = intPos;


				// The next pair trails 90 degrees behind the one before it.
				angle -= 90.0f;

			}

			olTreasures[0].angle += treasureRotationSpeed * Time.deltaTime;

			// Only the upward wrap is applied; with a negative speed the angle can go below zero,
			// and cos and sin accept that.
			if (olTreasures[0].angle >= 360.0f) {
				olTreasures[0].angle -= 360.0f;
			}

		}
		#endregion

		// Singleton
		#region Singleton Instances
		public static TitleManager SingleInstance
		{
			// Creating the instance does not initialise it; Init and Reset must still be called.
			get
			{
				if (singleInstance == null) {
					singleInstance = new TitleManager();
				}

				return singleInstance;
			}
		}
		#endregion

	}
}
