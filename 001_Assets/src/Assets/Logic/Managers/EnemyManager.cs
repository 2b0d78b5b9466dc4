using System.Collections.Generic;

using UnityEngine;

using Assets.Logic.Enums;
using Assets.Logic.InSceneSingletons;
using Assets.Logic.GameObjects;
using Assets.Logic.Utility;

namespace Assets.Logic.Managers {
  public class EnemyManager {

    //! Singleton Design Pattern
    private static EnemyManager singleInstance;

    //! local setup
    public List<EnemyObject> olEnemies;

    //! singletons cache
    private AudioPlayer oAudioPlayer;
    private Configuration oConfig;
    private Sprites oSprites;
    private WorldQueryManager oWQM;
    /// <summary>
    /// These two are read when the field is first set, so their singletons must already exist when
    /// this manager is created.
    /// </summary>
    private PlayerManager oPlayerManager = PlayerManager.SingleInstance;
    private LevelManager oLevelManager = LevelManager.SingleInstance;
    private ParticleManager oParticleManager;
    private ProjectileManager oProjectileManager;
    private HUDManager oHUDManager;
    private DecorativeManager oDecorativeManager;
    private MapHelper oMap;


    //! delay up up for fire projectile broken into single frames
    private float EnemyFireDelay;
    private float EnemyFireTimer;
    private bool enemiesHaveLanded;

    //! to prevent enemies from sytemically doing the same thing every time, keep last created state and
    //! count if it gets createed the same mulitple times to correct it.
    private EnemyStateType eLastEnemyCreatedState;
    private int createdWithSameStateCounter;

    //! use to write up various things, not inited
    private Color colorDark;
    private Color colorNormal;
    private Color colorPhasing;

    //! normal shark state private members 
    private int[] AnimSharkSwimming = new int[] { 0, 1, 2, 3, 2, 1 };

    /************************* Construction *************************/

    public EnemyManager() {
      //! singleton intializing
    }

    /************************* Public Methods *************************/

    public List<EnemyObject> GetEnemyList() {
      return olEnemies;
    }

    public bool CreateGuardian() {
      Vector2 v2Position = GetStartingDoorPosition();
      return CreateEnemy(EnemyType.levelguardian, v2Position);
    }

    public bool CreateEnemy(EnemyType eType, Vector2 v2Position) {

      //! get first inactive enemy
      int iIndex = GetIndexOfInactiveEnemy(eType);
      // When the pool for this type is exhausted, the spawn is dropped and false is returned.
      if (iIndex < 0) {
        return false;
      }

      //! init common values
      olEnemies[iIndex].eType = eType;
      olEnemies[iIndex].v2Position = v2Position;
      // The transform is placed before the state is set, then placed again afterwards.
      UpdateEnemyPositionByPixels(olEnemies[iIndex]);
      olEnemies[iIndex].shootTimer = 0;
      olEnemies[iIndex].v2Size.x = 10;
      olEnemies[iIndex].v2Size.y = 9;
      olEnemies[iIndex].invincibileTimer = 0;

      //! the shark specific values
      switch (eType) {
        case EnemyType.normal:
          olEnemies[iIndex].scoreValue = 50;
          olEnemies[iIndex].health = 1;
          olEnemies[iIndex].v2BaseSpeed = oConfig.EnemyNormalSpeed;
          // flashCounter sets the number of spawn blinks; with 10 ticks per second in
          // HandleInvincibility, 9 gives nearly one second of immunity.
          olEnemies[iIndex].flashCounter = 9;
          break;
        case EnemyType.slowtough:
          olEnemies[iIndex].scoreValue = 100;
          olEnemies[iIndex].health = 2;
          olEnemies[iIndex].v2BaseSpeed = oConfig.EnemySlowSpeed;
          olEnemies[iIndex].eTurnTo = TurnType.Left;
          olEnemies[iIndex].flashCounter = 12;
          break;
        case EnemyType.fastweak:
          olEnemies[iIndex].scoreValue = 150;
          olEnemies[iIndex].health = 1;
          olEnemies[iIndex].v2BaseSpeed = oConfig.EnemyFastSpeed;
          olEnemies[iIndex].eTurnTo = TurnType.Right;
          olEnemies[iIndex].flashCounter = 5;
          break;
        case EnemyType.levelguardian:
          olEnemies[iIndex].scoreValue = 15000;
          olEnemies[iIndex].health = 15000;
          olEnemies[iIndex].v2BaseSpeed = oConfig.EnemyLevelGuardianSpeed;
          olEnemies[iIndex].eTurnTo = TurnType.Right;
          olEnemies[iIndex].flashCounter = 5;
          break;
      }

      if (eType != EnemyType.levelguardian) {
        //! pick a random direction
        EnemyStateType eNewState = GetInitialState(olEnemies[iIndex].v2Position, EnemyStateType.Inactive);

        //! but never, ever allow the same direction to do this, as it can 
        //! be systematic that a certain type of enemy alwyas moes in the
        //! same direciton
        if (eNewState == eLastEnemyCreatedState) {
          createdWithSameStateCounter++;
        } else {
          createdWithSameStateCounter = 0;
        }
        // The counter only exceeds 2 after three matching picks in a row; the check below still
        // excludes a single repeat, so the counter mainly changes which call produces the final
        // state.
        if (createdWithSameStateCounter > 2) {
          eNewState = GetInitialState(olEnemies[iIndex].v2Position, eLastEnemyCreatedState);
        }

        // If every other direction is blocked, GetInitialState falls back to the excluded one.
        if (eNewState == eLastEnemyCreatedState) {
          eNewState = GetInitialState(olEnemies[iIndex].v2Position, eLastEnemyCreatedState);
        }

        eLastEnemyCreatedState = eNewState;
        SetNewEnemyState(olEnemies[iIndex], eLastEnemyCreatedState);
      } else {
        oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_GuardianAppears, 0, 1);
        SetNewEnemyState(olEnemies[iIndex], EnemyStateType.MoveEast);
      }

      UpdateEnemyPositionByPixels(olEnemies[iIndex]);
      // The object is made active last, so it never shows a frame with stale state.
      olEnemies[iIndex].gameObject.SetActive(true);

      return true;
    }

    public void DamageEnemy(int index, int damage, bool DelayExplosionSound) {

      //! no using dead sharks!
      if (!IsAlive(olEnemies[index])) {
        return;
      }

      //! level guardian is indestructable
      if (olEnemies[index].eType == EnemyType.levelguardian) {
        oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_EnemyHitByMagic, 1);
        return;
      }

      //! no being hit while your color is flashing
      if (olEnemies[index].flashCounter > 0) {
        oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_EnemyHitByMagic, 1);
        return;
      }

      //! damage is taken
      olEnemies[index].health -= damage;

      //! the first frame of hit effect
      SetNewEnemyState(olEnemies[index], EnemyStateType.HitFX);

      //! not dead
      if (olEnemies[index].health > 0) {
        oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_EnemyHitByMagic, 1);
        return;
      }

      /***** ENEMY DYING CODE *****/

      //! enemy is dead
      oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_EnemyDies, 1);

      //! hit
      oHUDManager.AddScore(olEnemies[index].scoreValue);

      SetNewEnemyState(olEnemies[index], EnemyStateType.Death);
    }

    public void Reset() {
      for (int Counter = 0; Counter < olEnemies.Count; Counter++) {
        DeactivateEnemy(olEnemies[Counter]);
      }

      // The fire delay shrinks by 0.2 per level; for example, a 3 second delay at level 5 becomes
      // 2.0.
      EnemyFireDelay = oLevelManager.CurrentPlayLevel * .2f;
      EnemyFireDelay = oConfig.EnemyShootingDelay - EnemyFireDelay;
      // The first shot timer is one hundredth of the delay, so the first shot is nearly immediate.
      EnemyFireTimer = EnemyFireDelay / 100;

      enemiesHaveLanded = false;
    }

    public void Init() {
      //! cache singletons
      oAudioPlayer = AudioPlayer.singleInstance;
      oConfig = Configuration.SingleInstance;
      oSprites = Sprites.SingleInstance;
      oWQM = WorldQueryManager.SingleInstance;
      oParticleManager = ParticleManager.SingleInstance;
      oProjectileManager = ProjectileManager.SingleInstance;
      oHUDManager = HUDManager.SingleInstance;
      oDecorativeManager = DecorativeManager.SingleInstance;
      oMap = MapHelper.SingleInstance;

      //! overly colors used 
      colorDark.r = 0.5f; colorDark.g = 0.5f; colorDark.b = 0.5f; colorDark.a = 1;
      colorNormal.r = 1f; colorNormal.g = 1f; colorNormal.b = 1f; colorNormal.a = 1;
      colorPhasing.r = 0.25f; colorPhasing.g = 0.25f; colorPhasing.b = 0.25f; colorPhasing.a = 1;

      //! cache the wqm lists, all game objects within this container
      olEnemies = oWQM.GetEnemyObjectsList("EnemiesContainer");

      //! make sure they are all inited like we want them
      for (int Count = 0; Count < olEnemies.Count; Count++) {
        DeactivateEnemy(olEnemies[Count]);
      }
    }

    public bool Update() {
      //! decrement shoot timer
      if (EnemyFireTimer > 0) {
        EnemyFireTimer -= 1 * Time.deltaTime;
      }

      //! update the enemy array based on what type of enemy it is
      UpdateEnemiesByType();

      // Returns false once enemies have landed; Reset clears this flag.
      return !enemiesHaveLanded;
    }

    /************************* Private Methods *************************/

    /* -----------------------------------------------------------
    *  per frame update enemy obhjects based on what type of enemy it is
    * ----------------------------------------------------------- */
    private void UpdateEnemiesByType() {
      for (int Count = 0; Count < olEnemies.Count; Count++) {
        if (IsAlive(olEnemies[Count])) {
          //! get control of flashing if it needs it
          HandleInvincibility(olEnemies[Count]);

          switch (olEnemies[Count].eType) {
            case EnemyType.normal:
              EnemyNormalUpdate(olEnemies[Count]);
              break;
            case EnemyType.slowtough:
              EnemySlowUpdate(olEnemies[Count]);
              break;
            case EnemyType.fastweak:
              EnemyFastUpdate(olEnemies[Count]);
              break;
            case EnemyType.levelguardian:
              EnemyLevelGuardianUpdate(olEnemies[Count]);
              break;
          }
        } else {
          if (olEnemies[Count].eState == EnemyStateType.Inactive) {
            continue;
          } else if (olEnemies[Count].eState == EnemyStateType.Death) {
            EnemyStateDeath(olEnemies[Count]);
            continue;
          }
        }
      }
    }

    private void HandleInvincibility(EnemyObject oEnemy) {
      //! invincibleTimer should be greater than zero, though, because it's actually the
      //! flashCounter you should use, since that has the number of times it blinks black and white,
      //! I think the others are from a feature where a certain special weapon made the shark 
      //! invincibile
      // A phasing guardian counts its own colour toggles in flashCounter, so it is left alone then.
      if (oEnemy.flashCounter > 0 && oEnemy.eState != EnemyStateType.PauseToPassThruWall) {
        // The counter steps once every tenth of a second; the colour alternates on even and odd
        // counts.
        oEnemy.invincibileTimer += 10 * Time.deltaTime;

        if (oEnemy.invincibileTimer >= 1) {
          oEnemy.invincibileTimer = 0;
          oEnemy.flashCounter--;

          if (oEnemy.flashCounter % 2 == 0) {
            oEnemy.renderer.color = colorNormal;
          } else {
            oEnemy.renderer.color = colorDark;
          }
        }
      }
    }

    private void EnemyNormalUpdate(EnemyObject oEnemy) {
      switch (oEnemy.eState) {
        case EnemyStateType.MoveNorth: EnemyNormalStateMoveNorth(oEnemy); break;
        case EnemyStateType.MoveEast: EnemyNormalStateMoveEast(oEnemy); break;
        case EnemyStateType.MoveSouth: EnemyNormalStateMoveSouth(oEnemy); break;
        case EnemyStateType.MoveWest: EnemyNormalStateMoveWest(oEnemy); break;
        case EnemyStateType.HitFX: EnemyStateDamaged(oEnemy); break;
      }
    }

    private void EnemySlowUpdate(EnemyObject oEnemy) {
      switch (oEnemy.eState) {
        case EnemyStateType.MoveNorth: EnemySlowStateMoveNorth(oEnemy); break;
        case EnemyStateType.MoveEast: EnemySlowStateMoveEast(oEnemy); break;
        case EnemyStateType.MoveSouth: EnemySlowStateMoveSouth(oEnemy); break;
        case EnemyStateType.MoveWest: EnemySlowStateMoveWest(oEnemy); break;
        case EnemyStateType.HitFX: EnemyStateDamaged(oEnemy); break;
      }
    }

    private void EnemyFastUpdate(EnemyObject oEnemy) {
      switch (oEnemy.eState) {
        case EnemyStateType.MoveNorth: EnemyFastStateMoveNorth(oEnemy); break;
        case EnemyStateType.MoveEast: EnemyFastStateMoveEast(oEnemy); break;
        case EnemyStateType.MoveSouth: EnemyFastStateMoveSouth(oEnemy); break;
        case EnemyStateType.MoveWest: EnemyFastStateMoveWest(oEnemy); break;
        case EnemyStateType.HitFX: EnemyStateDamaged(oEnemy); break;
      }
    }

    private void EnemyLevelGuardianUpdate(EnemyObject oEnemy) {
      switch (oEnemy.eState) {
        case EnemyStateType.MoveNorth: EnemyLevelGuardianStateMoveNorth(oEnemy); break;
        case EnemyStateType.MoveEast: EnemyLevelGuardianStateMoveEast(oEnemy); break;
        case EnemyStateType.MoveSouth: EnemyLevelGuardianStateMoveSouth(oEnemy); break;
        case EnemyStateType.MoveWest: EnemyLevelGuardianStateMoveWest(oEnemy); break;
        case EnemyStateType.PauseToPassThruWall: EnemyLevelGuardianStatePhasing(oEnemy); break;
      }
    }

    /* -----------------------------------------------------------
    *  Normal Shark State Machine Methods
    * ----------------------------------------------------------- */
    private void EnemyNormalStateMoveNorth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      // Overshoot is snapped back to the target, cast to an int, so each move ends on an exact
      // whole pixel and the decision check below fires once per step.
      if (oEnemy.v2Position.y > oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyNormalAnimateMoving(oEnemy);
      // The decision runs on the frame the target is reached, and SetNewEnemyState then sets the
      // next target 10 or 12 pixels on from the snapped position.
      if (oEnemy.v2Position.y >= oEnemy.v2NewPosition.y) {
        EnemyNormalDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyNormalStateMoveEast(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x > oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyNormalAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x >= oEnemy.v2NewPosition.x) {
        EnemyNormalDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyNormalStateMoveSouth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y < oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyNormalAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y <= oEnemy.v2NewPosition.y) {
        EnemyNormalDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyNormalStateMoveWest(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x < oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyNormalAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x <= oEnemy.v2NewPosition.x) {
        EnemyNormalDecideWhatToDo(oEnemy);
      }
    }

    /* -----------------------------------------------------------
    *  Slow Shark State Machine Methods
    * ----------------------------------------------------------- */
    private void EnemySlowStateMoveNorth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y > oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemySlowAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y >= oEnemy.v2NewPosition.y) {
        EnemySlowDecideWhatToDo(oEnemy);
      }
    }
    private void EnemySlowStateMoveEast(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x > oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemySlowAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x >= oEnemy.v2NewPosition.x) {
        EnemySlowDecideWhatToDo(oEnemy);
      }
    }
    private void EnemySlowStateMoveSouth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y < oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemySlowAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y <= oEnemy.v2NewPosition.y) {
        EnemySlowDecideWhatToDo(oEnemy);
      }
    }
    private void EnemySlowStateMoveWest(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x < oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemySlowAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x <= oEnemy.v2NewPosition.x) {
        EnemySlowDecideWhatToDo(oEnemy);
      }
    }
    /* -----------------------------------------------------------
    *  fast Shark Methods
    * ----------------------------------------------------------- */
    private void EnemyFastStateMoveNorth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y > oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyFastAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y >= oEnemy.v2NewPosition.y) {
        EnemyFastDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyFastStateMoveEast(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x > oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyFastAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x >= oEnemy.v2NewPosition.x) {
        EnemyFastDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyFastStateMoveSouth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y < oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyFastAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y <= oEnemy.v2NewPosition.y) {
        EnemyFastDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyFastStateMoveWest(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x < oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyFastAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x <= oEnemy.v2NewPosition.x) {
        EnemyFastDecideWhatToDo(oEnemy);
      }
    }

    /* -----------------------------------------------------------
    *  Level Guardian State Machine Methods
    * ----------------------------------------------------------- */
    private void EnemyLevelGuardianStateMoveNorth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y > oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyLevelGuardianAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y >= oEnemy.v2NewPosition.y) {
        EnemyLevelGuardianDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyLevelGuardianStateMoveEast(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x > oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyLevelGuardianAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x >= oEnemy.v2NewPosition.x) {
        EnemyLevelGuardianDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyLevelGuardianStateMoveSouth(EnemyObject oEnemy) {
      oEnemy.v2Position.y += oEnemy.v2Velocity.y * Time.deltaTime;
      if (oEnemy.v2Position.y < oEnemy.v2NewPosition.y) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.y = (int)oEnemy.v2NewPosition.y;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyLevelGuardianAnimateMoving(oEnemy);
      if (oEnemy.v2Position.y <= oEnemy.v2NewPosition.y) {
        EnemyLevelGuardianDecideWhatToDo(oEnemy);
      }
    }
    private void EnemyLevelGuardianStateMoveWest(EnemyObject oEnemy) {
      oEnemy.v2Position.x += oEnemy.v2Velocity.x * Time.deltaTime;
      if (oEnemy.v2Position.x < oEnemy.v2NewPosition.x) { //If you've gone to far slid him, should be won't be moving long so this works
        oEnemy.v2Position.x = (int)oEnemy.v2NewPosition.x;
      }
      UpdateEnemyPositionByPixels(oEnemy);
      EnemyLevelGuardianAnimateMoving(oEnemy);
      if (oEnemy.v2Position.x <= oEnemy.v2NewPosition.x) {
        EnemyLevelGuardianDecideWhatToDo(oEnemy);
      }
    }

    /* -----------------------------------------------------------
    *  phasing return writes over original shark when done
    * ----------------------------------------------------------- */
    private void EnemyLevelGuardianStatePhasing(EnemyObject oEnemy) {
      oEnemy.stateTimer += 20 * Time.deltaTime;
      if (oEnemy.stateTimer >= 1) {
        oEnemy.stateTimer = 0;
        oEnemy.flashCounter++;

        if (oEnemy.flashCounter % 2 == 0) {
          oEnemy.renderer.color = colorDark;
        } else {
          oEnemy.renderer.color = colorNormal;
        }

        if (oEnemy.flashCounter >= 5) {
          // Phasing ends after five colour toggles at 20 per second, about a quarter second; the
          // move state is set up again from eLastState, and the halved velocity is applied after
          // it so SetNewEnemyState does not overwrite it.
          SetNewEnemyState(oEnemy, oEnemy.eLastState);
          // The toggle count is cleared so no spawn flashing follows and overwrites the phasing
          // colour, which SetNewEnemyState reset to normal for move states and is set again here.
          oEnemy.flashCounter = 0;
          oEnemy.renderer.color = colorPhasing;
          // Halving happens after SetNewEnemyState resets velocity from v2BaseSpeed, so the
          // guardian crosses the wall at half speed until its next decision restores full speed.
          oEnemy.v2Velocity.x = oEnemy.v2Velocity.x / 2;
          oEnemy.v2Velocity.y = oEnemy.v2Velocity.y / 2;
        }
      }
    }

    /* -----------------------------------------------------------
    *  hit animations
    * ----------------------------------------------------------- */
    private void EnemyStateDamaged(EnemyObject oEnemy) {
      //! us the orignal sharks state timer for melee and distance to go from last state
      oEnemy.stateTimer += 15 * Time.deltaTime;
      if (oEnemy.stateTimer >= 1) {
        // Only eState is restored, not the full move setup, so the shark carries on toward the
        // v2NewPosition it had before the hit.
        oEnemy.eState = oEnemy.eLastState;
      }
    }

    private void EnemyStateDeath(EnemyObject oEnemy) {
      //! reaches the right frame, kill the enemy
      oEnemy.frame += 12 * Time.deltaTime;
      // The death animation plays at 12 frames per second, and the pooled object is returned to
      // the pool once it runs past the last sprite.
      if (oEnemy.frame >= oSprites.EnemyDeath.Length) {
        DeactivateEnemy(oEnemy);
      } else {
        oEnemy.renderer.sprite = oSprites.EnemyDeath[(int)oEnemy.frame];
      }
    }

    /* -----------------------------------------------------------
    *  helper to make the above maintainable
    * ----------------------------------------------------------- */
    private int GetIndexOfInactiveEnemy(EnemyType eType) {
      int iIndex = -1;
      for (int Counter = 0; Counter < olEnemies.Count; Counter++) {
        // Pools are per type: a spawn fails if every enemy of that type is in use, even if others
        // are free.
        if (olEnemies[Counter].eType == eType && olEnemies[Counter].eState == EnemyStateType.Inactive) {
          iIndex = Counter;
          break;
        }
      }

      return iIndex;
    }

    //! update the enemy transform in world
    private void UpdateEnemyPositionByPixels(EnemyObject oEnemy) {
      // The transform always gets the position truncated to whole pixels, while v2Position keeps
      // its fractional part for smooth movement.
      Vector2 v2Temp = oEnemy.v2Position;
      v2Temp.x = (int)v2Temp.x;
      v2Temp.y = (int)v2Temp.y;
      oEnemy.transform.position = v2Temp;
    }

    //! why each one has it's own, I have no idea
    private void EnemyNormalAnimateMoving(EnemyObject oEnemy) {
      //! oEnemy.frame is the index of the image in the image array
      oEnemy.frame += oConfig.EnemyNormalAnimSpeed * Time.deltaTime;
      // Moving animations only use frames 0 and 1; the reset keeps the int cast within the first
      // two sprites.
      if (oEnemy.frame > 1.999f) {
        oEnemy.frame = 0;
      }

      EnemyUpdateNormalImage(oEnemy);
    }

    private void EnemySlowAnimateMoving(EnemyObject oEnemy) {
      //! below is the index of the image in the array
      oEnemy.frame += oConfig.EnemySlowAnimSpeed * Time.deltaTime;
      if (oEnemy.frame > 1.999f) {
        oEnemy.frame = 0;
      }

      EnemyUpdateSlowImage(oEnemy);
    }

    private void EnemyFastAnimateMoving(EnemyObject oEnemy) {
      //! below is the index of the image in the array
      oEnemy.frame += oConfig.EnemyFastAnimSpeed * Time.deltaTime;
      if (oEnemy.frame >= 1.999f) {
        oEnemy.frame = 0;
      }

      EnemyUpdateFastImage(oEnemy);
    }

    private void EnemyLevelGuardianAnimateMoving(EnemyObject oEnemy) {
      //! below is the index of the image in the array
      oEnemy.frame += oConfig.EnemyLevelGuardianAnimSpeed * Time.deltaTime;
      if (oEnemy.frame >= 1.999f) {
        oEnemy.frame = 0;
      }

      EnemyUpdateLevelGuardianImage(oEnemy);
    }


    //This is the function called Above in EnemyNormalAnimateMoving to assign animation frames
    private void EnemyUpdateNormalImage(EnemyObject oEnemy) {
      // The sprite is only changed while the renderer is enabled; the frame counter still advances
      // while it is disabled.
      if (oEnemy.renderer.enabled) {
        oEnemy.renderer.sprite = oSprites.EnemyNormal[(int)oEnemy.frame];
      }
    }

    //This is the function called Above in EnemySlowAnimateMoving to assign animation frames
    private void EnemyUpdateSlowImage(EnemyObject oEnemy) {
      if (oEnemy.renderer.enabled) {
        oEnemy.renderer.sprite = oSprites.EnemySlow[(int)oEnemy.frame];
      }
    }

    //This is the function called Above in EnemyFastAnimateMoving to assign animation frames
    private void EnemyUpdateFastImage(EnemyObject oEnemy) {
      if (oEnemy.renderer.enabled) {
        oEnemy.renderer.sprite = oSprites.EnemyFast[(int)oEnemy.frame];
      }
    }

    //This is the function called Above in EnemyLevelGuardianAnimateMoving to assign animation frames
    private void EnemyUpdateLevelGuardianImage(EnemyObject oEnemy) {
      if (oEnemy.renderer.enabled) {
        oEnemy.renderer.sprite = oSprites.EnemyLevelGuardian[(int)oEnemy.frame];
      }
    }

    private bool IsAlive(EnemyObject oEnemy) {
      //! is not active
      if (oEnemy.eState == EnemyStateType.Inactive) {
        return false;
      }

      //! is dying
      if (oEnemy.eState == EnemyStateType.Death) {
        return false;
      }

      //! is alive
      return true;
    }

    //This function sets the velocities and frame reset needed for enemies who start moving
    //it should set the enemies velocity and where it needs to stop moving, then the Update loop
    //will just keep adding to their V2 position based on their V2Velocity vectors until they hit their new V2Position
    private void SetNewEnemyState(EnemyObject oEnemy, EnemyStateType eNewState) {
      switch (eNewState) {
        case EnemyStateType.MoveNorth:
          //! setup move state
          oEnemy.frame = 0;
          oEnemy.eFacing = FacingType.north;

          oEnemy.v2Velocity.x = 0;
          oEnemy.v2Velocity.y = oEnemy.v2BaseSpeed.y;

          oEnemy.v2NewPosition.x = oEnemy.v2Position.x;
          // A vertical step is one tile of 10 pixels and a horizontal step is one of 12, matching
          // the grid used for map checks.
          oEnemy.v2NewPosition.y = oEnemy.v2Position.y + 10;

          //! this can be in there shark color from last time
          oEnemy.renderer.color = colorNormal;

          //! phasing
          oEnemy.isPhasing = false;
          break;
        case EnemyStateType.MoveEast:
          //! setup move state
          oEnemy.frame = 0;
          oEnemy.eFacing = FacingType.east;

          oEnemy.v2Velocity.x = oEnemy.v2BaseSpeed.x;
          oEnemy.v2Velocity.y = 0;

          oEnemy.v2NewPosition.x = oEnemy.v2Position.x + 12;
          oEnemy.v2NewPosition.y = oEnemy.v2Position.y;

          //! this can be in there shark color from last time
          oEnemy.renderer.color = colorNormal;

          //! phasing
          oEnemy.isPhasing = false;
          break;
        case EnemyStateType.MoveSouth:
          //! setup move state
          oEnemy.frame = 0;
          oEnemy.eFacing = FacingType.south;

          oEnemy.v2Velocity.x = 0;
          oEnemy.v2Velocity.y = -oEnemy.v2BaseSpeed.y;

          oEnemy.v2NewPosition.x = oEnemy.v2Position.x;
          oEnemy.v2NewPosition.y = oEnemy.v2Position.y - 10;

          //! this can be in there shark color from last time
          oEnemy.renderer.color = colorNormal;

          //! phasing
          oEnemy.isPhasing = false;
          break;
        case EnemyStateType.MoveWest:
          //! setup move state
          oEnemy.frame = 0;
          oEnemy.eFacing = FacingType.west;

          oEnemy.v2Velocity.x = -oEnemy.v2BaseSpeed.x;
          oEnemy.v2Velocity.y = 0;

          oEnemy.v2NewPosition.x = oEnemy.v2Position.x - 12;
          oEnemy.v2NewPosition.y = oEnemy.v2Position.y;

          //! this can be in there shark color from last time
          oEnemy.renderer.color = colorNormal;

          //! phasing
          oEnemy.isPhasing = false;
          break;
        case EnemyStateType.HitFX:
          //! reset the timer for use in the state machine
          oEnemy.stateTimer = 0;

          //! first frame in death animation!
          oEnemy.renderer.sprite = oSprites.EnemyDeath[0];

          //! only assign a new one 
          if (oEnemy.eState != EnemyStateType.HitFX) {
            oEnemy.eLastState = oEnemy.eState;
          }
          break;
        case EnemyStateType.Death:
          //! normal fist here death animation!
          oEnemy.frame = 0;
          oEnemy.renderer.sprite = oSprites.EnemyDeath[0];
          break;
        case EnemyStateType.PauseToPassThruWall:
          //! reset the timer for use in the state machine
          oEnemy.stateTimer = 0;

          oEnemy.renderer.color = colorPhasing;

          //! only assign a new one
          oEnemy.eLastState = oEnemy.eState;

          //! tell the system that it can go thru a wall
          oEnemy.isPhasing = true;

          //! used to alternate colors while phasing
          oEnemy.flashCounter = 0;
          break;
      }

      oEnemy.eState = eNewState;
    }

    //Gets an initial state for after a shark lands, excluding a move that can be supplied as a parameter
    private EnemyStateType GetInitialState(Vector2 v2Position, EnemyStateType eDoNotAllowThisState = EnemyStateType.Inactive) {

      EnemyStateType eFinalState = EnemyStateType.Inactive;

      int Counter = 0;
      // The loop is capped at 100 tries so a cell with no open neighbour cannot hang the frame; in
      // that case Inactive is returned, unless only the excluded move was open, which is then taken.
      while (eFinalState == EnemyStateType.Inactive && Counter < 100) {
        Counter += 1;
        //! get a random state to chose
        EnemyStateType eState = (EnemyStateType)Random.Range((int)EnemyStateType.MoveNorth, (int)EnemyStateType.MoveWest + 1);
        //! if wrong use of rnd just let them stay back for a sec
        if (eState == eDoNotAllowThisState) {
          continue;
        }

        //! what is the direction it suggested?
        switch (eState) {
          case EnemyStateType.MoveNorth:
            Vector2 v2;
            v2.x = v2Position.x;
            v2.y = v2Position.y + 10;
            if (oMap.CanMoveTo(v2)) {
              eFinalState = EnemyStateType.MoveNorth;
            }
            break;
          case EnemyStateType.MoveEast:
            v2.x = v2Position.x + 12;
            v2.y = v2Position.y;
            if (oMap.CanMoveTo(v2)) {
              eFinalState = EnemyStateType.MoveEast;
            }
            break;
          case EnemyStateType.MoveSouth:
            v2.x = v2Position.x;
            v2.y = v2Position.y - 10;
            if (oMap.CanMoveTo(v2)) {
              eFinalState = EnemyStateType.MoveSouth;
            }
            break;
          case EnemyStateType.MoveWest:
            v2.x = v2Position.x - 12;
            v2.y = v2Position.y;
            if (oMap.CanMoveTo(v2)) {
              eFinalState = EnemyStateType.MoveWest;
            }
            break;
        }
      }

      if (eFinalState == EnemyStateType.Inactive && eDoNotAllowThisState != EnemyStateType.Inactive) {
        eFinalState = GetInitialState(v2Position);
      }

      return eFinalState;
    }
    //This function is used to reverse the direction of a normal or fast shark, but not a slow shark who will 'Turn'
    //as generated by the Slow enemies own functions, so not an obvious TurnLeft or TurnRight W + E which would
    //simply toggle N -> S
    private EnemyStateType GetNewDirectionForVerticallyMovingEnemy(EnemyObject oEnemy) {

      EnemyStateType eFinalState = oEnemy.eState;

      //! pick a direction to my right or left
      //! side 1/2 percent chance, done this was to not refire same code
      //! that caused the direction reversal in the first place
      Vector2 v2;
      bool bModifier = false;
      // A coin flip decides which side to try first, so the shark does not always prefer one side.
      if (Random.Range(1,101) > 50) {
        bModifier = true;
      }
      if (bModifier) {
        //! East check
        v2.x = oEnemy.v2Position.x - 12;
        v2.y = oEnemy.v2Position.y;
        if (oMap.CanMoveTo(v2)) {
          eFinalState = EnemyStateType.MoveWest;
        }
      } else {
        //! West check
        v2.x = oEnemy.v2Position.x + 12;
        v2.y = oEnemy.v2Position.y;
        if (oMap.CanMoveTo(v2)) {
          eFinalState = EnemyStateType.MoveEast;
        }
      }

      //! if no change, try the other modifier
      if (eFinalState != oEnemy.eState) {
        return eFinalState;
      } else {
        if (bModifier) {
          //! West check
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          if (oMap.CanMoveTo(v2)) {
            eFinalState = EnemyStateType.MoveEast;
          }
        } else {
          //! East check
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          if (oMap.CanMoveTo(v2)) {
            eFinalState = EnemyStateType.MoveWest;
          }
        }
      }

      //! no change, so just doing reversal on current state
      if (eFinalState != oEnemy.eState) {
        return eFinalState;
      } else {

        //! no change, do the opposite of what one was last
        if (oEnemy.eState == EnemyStateType.MoveNorth) {
          eFinalState = EnemyStateType.MoveSouth;
        } else {
          eFinalState = EnemyStateType.MoveNorth;
        }
      }

      return eFinalState;
    }

    private EnemyStateType GetNewDirectionForHorizontallyMovingEnemy(EnemyObject oEnemy) {

      EnemyStateType eFinalState = oEnemy.eState;

      //! pick a direction to my north or south
      //! side 1/2 percent chance, done this was to not refire same code
      //! that caused the direction reversal in the first place
      Vector2 v2;
      bool bModifier = false;
      if (Random.Range(1, 101) > 50) {
        bModifier = true;
      }
      if (bModifier) {
        //! East check
        v2.x = oEnemy.v2Position.x;
        v2.y = oEnemy.v2Position.y - 10;
        if (oMap.CanMoveTo(v2)) {
          eFinalState = EnemyStateType.MoveSouth;
        }
      } else {
        //! West check
        v2.x = oEnemy.v2Position.x;
        v2.y = oEnemy.v2Position.y + 10;
        if (oMap.CanMoveTo(v2)) {
          eFinalState = EnemyStateType.MoveNorth;
        }
      }

      //! if no change, try the other modifier
      if (eFinalState != oEnemy.eState) {
        return eFinalState;
      } else {
        if (bModifier) {
          //! West check
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          if (oMap.CanMoveTo(v2)) {
            eFinalState = EnemyStateType.MoveNorth;
          }
        } else {
          //! East check
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          if (oMap.CanMoveTo(v2)) {
            eFinalState = EnemyStateType.MoveSouth;
          }
        }
      }

      //! no change, so just doing reversal on current state
      if (eFinalState != oEnemy.eState) {
        return eFinalState;
      } else {

        //! no change, do the opposite of what one was last
        if (oEnemy.eState == EnemyStateType.MoveWest) {
          eFinalState = EnemyStateType.MoveEast;
        } else {
          eFinalState = EnemyStateType.MoveWest;
        }
      }

      return eFinalState;
    }

    private void EnemyNormalDecideWhatToDo(EnemyObject oEnemy) {

      EnemyStateType eNewState = oEnemy.eState;

      //! 20% chance of turning completely around
      if (Random.Range(1, 101) > 80) {

        //! being 50/50 if you go to the right or left
        if (oEnemy.eState == EnemyStateType.MoveNorth || oEnemy.eState == EnemyStateType.MoveSouth) {
          //! great a new direction
          eNewState = GetNewDirectionForVerticallyMovingEnemy(oEnemy);

          //! make sure it has to move in opposite direciton, just in
          //! case a chance wasn't present
          if (eNewState == oEnemy.eState) {
            if (oEnemy.eState == EnemyStateType.MoveNorth) {
              eNewState = EnemyStateType.MoveSouth;
            } else {
              eNewState = EnemyStateType.MoveNorth;
            }
          }
        } else if (oEnemy.eState == EnemyStateType.MoveEast || oEnemy.eState == EnemyStateType.MoveWest) {
          //! great a new direction
          eNewState = GetNewDirectionForHorizontallyMovingEnemy(oEnemy);

          //! make sure it has to move in opposite direciton, just in
          //! case a chance wasn't present
          if (eNewState == oEnemy.eState) {
            if (oEnemy.eState == EnemyStateType.MoveEast) {
              eNewState = EnemyStateType.MoveWest;
            } else {
              eNewState = EnemyStateType.MoveEast;
            }
          }
        }
      } 

      //! otherwise, do the previose calcualted move
      if (eNewState == oEnemy.eState) {

        //! don't allow sharks to run into walls, a better approach
        //! would be to check everytime, is to only check edges of levels
        Vector2 v2;
        //! North
        if (oEnemy.eState == EnemyStateType.MoveNorth) {
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          if (!oMap.CanMoveTo(v2)) {
            eNewState = GetNewDirectionForVerticallyMovingEnemy(oEnemy);
          }
          //! South
        } else if (oEnemy.eState == EnemyStateType.MoveSouth) {
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          if (!oMap.CanMoveTo(v2)) {
            eNewState = GetNewDirectionForVerticallyMovingEnemy(oEnemy);
          }
          //! East
        } else if (oEnemy.eState == EnemyStateType.MoveEast) {
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          if (!oMap.CanMoveTo(v2)) {
            eNewState = GetNewDirectionForHorizontallyMovingEnemy(oEnemy);
          }
          //! West
        } else if (oEnemy.eState == EnemyStateType.MoveWest) {
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          if (!oMap.CanMoveTo(v2)) {
            eNewState = GetNewDirectionForHorizontallyMovingEnemy(oEnemy);
          }
        }
      }
      SetNewEnemyState(oEnemy, eNewState);
    }

    //Used by Slow enemies to turn 180 and head back the way they came when they can't turn
    private EnemyStateType GetReverseMovement(EnemyStateType eCurDirection) {
      EnemyStateType eFinalState = eCurDirection;
      switch (eCurDirection) {
        case EnemyStateType.MoveNorth:
          eFinalState = EnemyStateType.MoveSouth;
          break;
        case EnemyStateType.MoveEast:
          eFinalState = EnemyStateType.MoveWest;
          break;
        case EnemyStateType.MoveSouth:
          eFinalState = EnemyStateType.MoveNorth;
          break;
        case EnemyStateType.MoveWest:
          eFinalState = EnemyStateType.MoveEast;
          break;
      }
      return eFinalState;
    }

    private void EnemyLevelGuardianDecideWhatToDo(EnemyObject oEnemy) {
      //! can never be in the death state!
      Vector2 v2 = oEnemy.v2Position;
      // If the player is in the same cell, eNewState keeps the current move direction.
      EnemyStateType eNewState = oEnemy.eState;

      //! get the player chracters col and row
      int iPlayerCol = (int)(oPlayerManager.PlayerPosition.x / 12f);
      int iPlayerRow = (int)(oPlayerManager.PlayerPosition.y / 10f);

      //! get the enemy characters col and row
      int iCol = (int)(oEnemy.v2Position.x / 12f);
      int iRow = (int)(oEnemy.v2Position.y / 10f);

      //! pick a better path
      if (iPlayerRow < iRow) {
        eNewState = EnemyStateType.MoveSouth;
      } else if (iPlayerRow > iRow) {
        eNewState = EnemyStateType.MoveNorth;
      }

      // The column check runs after the row check and overrides it, so the guardian closes the
      // horizontal gap first and only moves vertically once it shares the player's column.
      if (iPlayerCol < iCol) {
        eNewState = EnemyStateType.MoveWest;
      } else if (iPlayerCol > iCol) {
        eNewState = EnemyStateType.MoveEast;
      }

      switch (eNewState) {
        case EnemyStateType.MoveNorth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          break;
        case EnemyStateType.MoveEast:
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          break;
        case EnemyStateType.MoveSouth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          break;
        case EnemyStateType.MoveWest:
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          break;
      }

      // The guardian never turns away from a wall: it takes the chosen direction first so that
      // eLastState holds it, then pauses to phase and resumes that move through the wall.
      if (!oMap.CanMoveTo(v2)) {
        //! new state regardless
        SetNewEnemyState(oEnemy, eNewState);

        //! enemy walks through the wall and takes slower path
        SetNewEnemyState(oEnemy, EnemyStateType.PauseToPassThruWall);
      } else {
        SetNewEnemyState(oEnemy, eNewState);
      }
    }

    private EnemyStateType GetNewDirectionEnemyTurningLeft(EnemyObject oEnemy) {
      EnemyStateType eNewMove;
      Vector2 v2;
      // The turn helpers step through the enum order MoveNorth, MoveEast, MoveSouth, MoveWest,
      // wrapping at either end, so that order must not change.
      int iTempMove = (int)oEnemy.eState;
      iTempMove--;
      if (iTempMove < (int)EnemyStateType.MoveNorth) {
        iTempMove = (int)EnemyStateType.MoveWest;
      }
      eNewMove = (EnemyStateType)iTempMove;
      switch (eNewMove) {
        case EnemyStateType.MoveNorth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Right;
          }
          break;
        case EnemyStateType.MoveEast:
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Right;
          }
          break;
        case EnemyStateType.MoveSouth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Right;
          }
          break;
        case EnemyStateType.MoveWest:
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Right;
          }
          break;
      }
      return eNewMove;
    }

    private EnemyStateType GetNewDirectionEnemyTurningRight(EnemyObject oEnemy) {
      EnemyStateType eNewMove;
      Vector2 v2;
      int iTempMove = (int)oEnemy.eState;
      iTempMove++;
      if (iTempMove > (int)EnemyStateType.MoveWest) {
        iTempMove = (int)EnemyStateType.MoveNorth;
      }
      eNewMove = (EnemyStateType)iTempMove;
      switch (eNewMove) {
        case EnemyStateType.MoveNorth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Left;
          }
          break;
        case EnemyStateType.MoveEast:
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Left;
          }
          break;
        case EnemyStateType.MoveSouth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Left;
          }
          break;
        case EnemyStateType.MoveWest:
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          //! can't move then reverse and turn the other way
          if (!oMap.CanMoveTo(v2)) {
            eNewMove = GetReverseMovement(oEnemy.eState);
            oEnemy.eTurnTo = TurnType.Left;
          }
          break;
      }
      return eNewMove;
    }

    //Used by Slow and Fast enemies to determine that their current 'Direciton' is valid
    private bool CanKeepMovingForward(EnemyObject oEnemy) {
      bool bIsValidMove = true;
      switch (oEnemy.eState) {
        case EnemyStateType.MoveNorth:
          Vector2 v2;
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y + 10;
          if (!oMap.CanMoveTo(v2)) {
            bIsValidMove = false;
          }
          break;
        case EnemyStateType.MoveEast:
          v2.x = oEnemy.v2Position.x + 12;
          v2.y = oEnemy.v2Position.y;
          if (!oMap.CanMoveTo(v2)) {
            bIsValidMove = false;
          }
          break;
        case EnemyStateType.MoveSouth:
          v2.x = oEnemy.v2Position.x;
          v2.y = oEnemy.v2Position.y - 10;
          if (!oMap.CanMoveTo(v2)) {
            bIsValidMove = false;
          }
          break;
        case EnemyStateType.MoveWest:
          v2.x = oEnemy.v2Position.x - 12;
          v2.y = oEnemy.v2Position.y;
          if (!oMap.CanMoveTo(v2)) {
            bIsValidMove = false;
          }
          break;
      }
      return bIsValidMove;
    }

    private void EnemySlowDecideWhatToDo(EnemyObject oEnemy) {
      EnemyStateType eNewMove = oEnemy.eState;

      if (eNewMove == oEnemy.eState) {
        //Is the current way we are moving a valid move, if so keep doing that
        if (!CanKeepMovingForward(oEnemy)) {
          //! Slow Shark method of turing, which is totally random!
          if (oEnemy.eTurnTo == TurnType.Right) {
            eNewMove = GetNewDirectionEnemyTurningRight(oEnemy);
          } else {
            eNewMove = GetNewDirectionEnemyTurningLeft(oEnemy);
          }
        }
      }

      //eNewMove should be valid at that point if it enters this function call
      SetNewEnemyState(oEnemy, eNewMove);
    }

    private void EnemyFastDecideWhatToDo(EnemyObject oEnemy) {
      EnemyStateType eNewMove = oEnemy.eState;

      //Do not change direction, same as slow enemies
      //Idea is simple, if we move forward we do the turning, if we don't we turn
      if (eNewMove == oEnemy.eState) {
        //Is the current way we are moving a valid move, if so keep doing that
        if (!CanKeepMovingForward(oEnemy)) {
          if (oEnemy.eTurnTo == TurnType.Right) {
            eNewMove = GetNewDirectionEnemyTurningRight(oEnemy);
          } else {
            eNewMove = GetNewDirectionEnemyTurningLeft(oEnemy);
          }
        }
      }
      SetNewEnemyState(oEnemy, eNewMove);
    }

    //! upper start of the first guardian door, where you can
    //  pass thru walls
    private Vector2 GetStartingDoorPosition() {
      int startRow = 0;
      int endRow = startRow + oConfig.TileRowsPerLevel;
      bool bFoundIt = false;
      Vector2 v2 = Vector2.zero;

      for (int iRow = startRow; iRow < endRow; iRow++) {
        for (int iCol = 0; iCol < oConfig.TileColsPerLevel; iCol++) {
          if (oMap.CellIsStartingDoor(iCol, iRow)) {
            // The spawn point is offset into the door tile by 2 and 3 pixels; for example, a door
            // at column 4, row 2 gives (50, 23).
            v2.x = (iCol * 12) + 2;
            v2.y = (iRow * 10) + 3;
            bFoundIt = true;
            break;
          }
        }

        if (bFoundIt) {
          break;
        }
      }

      // If no door cell is found, the guardian spawns at the origin.
      return v2;
    }

    private bool IsShootingEnemy(EnemyObject oEnemy) {
      if (oEnemy.eType == EnemyType.slowtough) {
        return true;
      } else {
        return false;
      }
    }

    private bool SubCanfire(EnemyObject oEnemy) {
      //! sanity check, need to sharks!
      if (olEnemies.Count < 1) {
        return false;
      }

      //! does not shoot, but has a shoot timer for 
      //! some reason
      if (!IsShootingEnemy(oEnemy)) {
        return false;
      }

      //! still delaying
      if (oEnemy.shootTimer > 0) {
        oEnemy.shootTimer -= 1 * Time.deltaTime;
        return false;
      }

      //! after launching the magic troll, they sit off screen
      //! for a short while.  Update to be safe in case someone
      //! calls us
      if (oEnemy.v2Position.x < -128) {
        return false;
      }
      if (oEnemy.v2Position.x > 128) {
        return false;
      }

      //! fire away
      return true;
    }

    private int GetIndexOfEnemy(int TransformID) {
      int thisIndex = -1;
      for (int Counter = 0; Counter < olEnemies.Count; Counter++) {
        if (olEnemies[Counter].TransformID == TransformID) {
          thisIndex = Counter;
          break;
        }
      }

      return thisIndex;
    }

    /// <summary>
    /// Deactivation only changes state and visibility; the other fields are reset by CreateEnemy on
    /// the next spawn.
    /// </summary>
    private void DeactivateEnemy(EnemyObject oEnemy) {
      oEnemy.eState = EnemyStateType.Inactive;
      oEnemy.gameObject.SetActive(false);
    }

    private float Abs(float value) {
      return (value < 0) ? -value : value;
    }

    /************************* Properties Accessors *************************/

    public static EnemyManager SingleInstance {
      get {
        // The instance is created lazily, but Init must still be called before use to fill the
        // caches and the pool.
        if (singleInstance == null) {
          singleInstance = new EnemyManager();
        }
        return singleInstance;
      }
    }
  }
}
