/*
 * Runs the game as a per-frame state machine with four states: Title, GamePlay, WonGame and
 * LostGame. On the first Update it takes the title manager, gameplay manager and audio player
 * singletons, loads the "Levels" text asset into Tile, initialises both managers and enters Title.
 * Each frame it updates only the manager for the current state, and changes state when the title
 * reports Start or Quit or gameplay reports a won or lost game. SetNewState starts the new state's
 * music or sound before it stores the state.
 */
using UnityEngine;

using Assets.Logic.Enums;
using Assets.Logic.Managers;
using SpriteTile;

namespace Assets.Logic.InSceneSingletons
{
    /// <summary>
    /// Starts the game and runs it: the title menu, then play until the game is won or lost, then
    /// the title again.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private TitleManager oTitleManager;
        private GameplayManager oGameplayManager;
        private AudioPlayer oAudioPlayer;

        private GameStateType eGameState;
        private bool initialised = false;

        void Update()
        {
            // Set up on the first Update, after every Awake and Start, because AudioPlayer sets
            // its instance in Start.
            if (!initialised)
            {
                Init();
            }

            switch (eGameState)
            {
                case GameStateType.Title:
                    oTitleManager.Update();
                    // Any option other than Start or Quit leaves the title running, and its
                    // manager is updated again the next frame.
                    if (oTitleManager.GetSelectedOption() == MenuItemType.Start)
                    {
                        // The gameplay manager is reset before the state changes, so the first
                        // GamePlay frame's Update call runs after Reset.
                        oGameplayManager.Reset();
                        SetNewState(GameStateType.GamePlay);
                    }
                    else if (oTitleManager.GetSelectedOption() == MenuItemType.Quit)
                    {
                        Application.Quit();
                    }
                    break;

                case GameStateType.GamePlay:
                    oGameplayManager.Update();
                    if (oGameplayManager.CurrentState == GameplayStateType.WonGame)
                    {
                        SetNewState(GameStateType.WonGame);
                    }
                    else if (oGameplayManager.CurrentState == GameplayStateType.LostGame)
                    {
                        SetNewState(GameStateType.LostGame);
                    }
                    break;

                // A won or lost state lasts a single Update. The next frame goes back to Title,
                // which resets the title manager and starts the title tune.
                case GameStateType.WonGame:
                case GameStateType.LostGame:
                    SetNewState(GameStateType.Title);
                    break;
            }
        }

        private void Init()
        {
            oTitleManager = TitleManager.SingleInstance;
            oGameplayManager = GameplayManager.SingleInstance;
            oAudioPlayer = AudioPlayer.singleInstance;

            Tile.LoadLevel(Resources.Load<TextAsset>("Levels"));

            oTitleManager.Init();
            oGameplayManager.Init();

            SetNewState(GameStateType.Title);
            // The flag is set only after Init has finished, so Update calls Init just once.
            initialised = true;
        }

        private void SetNewState(GameStateType eNewState)
        {
            switch (eNewState)
            {
                case GameStateType.Title:
                    oTitleManager.Reset();
                    oAudioPlayer.PlayMusic(SoundType.Tune_Title, 0.0f, 1.0f, true);
                    break;
                case GameStateType.GamePlay:
                    oAudioPlayer.PlayMusic(SoundType.Tune_Gameplay, 0.0f, 1.0f, true);
                    break;
                case GameStateType.WonGame:
                    oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerWon);
                    break;
                case GameStateType.LostGame:
                    oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerLost);
                    break;
            }

            // The new state is stored only after its entry actions have run. Update acts on it
            // from the next frame.
            eGameState = eNewState;
        }
    }
}
