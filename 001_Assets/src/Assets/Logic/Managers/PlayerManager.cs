/*
 * Drives the single player character on a tile grid. Init wires up the shared managers and finds
 * the player object, Reset sets the lives and spawns the player at the level's starting door, and
 * Update runs the handler for the player's current state each frame. Movement goes one tile per
 * step, 12 units across or 10 up or down; each step checks the map, glides to its target, then on
 * arrival collects items, tests for the exit and reads input for the next step. Shooting,
 * spawn-invincibility flashing and the death animation with life accounting run alongside, while
 * other code reads LostAllLives, ExitedLevel and the position properties and calls DamagePlayer.
 */
using UnityEngine;
using InControl;
using Assets.Logic.Utility;
using Assets.Logic.Enums;
using Assets.Logic.GameObjects;
using Assets.Logic.InSceneSingletons;

namespace Assets.Logic.Managers
{
    public class PlayerManager
    {

        private static PlayerManager singleInstance = null;
        private AudioPlayer oAudioPlayer = null;        
        private PlayerObject oPlayer = null;
        private Configuration oConfig = null;
        private ProjectileManager oProjectileManager = null;
        private Sprites oSprites = null;
        private ParticleManager oParticleManager = null;
        private LevelManager oLevelManager = null;
        private HUDManager oHUDManager = null;
        private EnemyManager oEnemyManager = null;
        private MapHelper oMap = null;
        private CollectibleManager oCollectibleManager = null;
        private DecorativeManager oDecorManager = null;
        /// <summary>
        /// Set only by HandleExitingLevel and cleared by Reset; exposed through ExitedLevel.
        /// </summary>
        private bool clearedLevel = false;
        /// <summary>
        /// Reused scratch point for the map checks in UpdateMovement, always one tile away from the
        /// player in the requested direction.
        /// </summary>
        private Vector2 v2HitCheckPos = Vector2.zero;
        /// <summary>
        /// Direction of the last step taken, used to aim projectiles. Reset starts it at
        /// MovingEast, and it keeps its value while the player is Idle.
        /// </summary>
        private PlayerStateType eProjectileDirection;
        /// <summary>
        /// Stays true while the attack input is held after being seen, so one press fires once even
        /// when a controller button reports held for many frames.
        /// </summary>
        private bool bRequestedAttackLastFrame = false;

        public static PlayerManager SingleInstance
        {
            get 
            {
                if (singleInstance == null)
                {
                    singleInstance = new PlayerManager();
                }
                return singleInstance; 
            }
        }

        public bool LostAllLives
        {
            // Reset stores playerTotalLives minus one as reserves, so this turns true only once
            // the count has dropped past zero.
            get { return oHUDManager.NumberOfReserveLives < 0; }
        }

        // has player cleared the level
        public bool ExitedLevel
        {
            get { return clearedLevel; }
        }

        //--- public area -------------

        public Vector2 PlayerSize
        {
            get { return oPlayer.v2Size; }
        }

        public Vector2 PlayerPosition
        {
            // Reads the rendered transform, which holds the whole-number coordinates written by
            // UpdatePlayerPositionByPixels rather than the fractional v2Position.
            get { return oPlayer.transform.position; }
        }

        /// <summary>
        /// Spawning sets health to 1, so any damage of 1 or more starts the Dying state; hits are
        /// ignored while dying or during spawn flashing.
        /// </summary>
        public void DamagePlayer(int damage)
        {
            if (CanBeDamaged() == false)
            {
                return;
            }
            oPlayer.health -= damage;
            if (oPlayer.health <= 0)
            {
                SetNewState(PlayerStateType.Dying);
                return;
            }
        }

        //--- end of public area -------------





        //--- private area -------------

        public void Init()
        {
            // singletons
            oAudioPlayer = AudioPlayer.singleInstance;
            oSprites = Sprites.SingleInstance;
            oConfig = Configuration.SingleInstance;
            oProjectileManager = ProjectileManager.SingleInstance;
            oParticleManager = ParticleManager.SingleInstance;
            oLevelManager = LevelManager.SingleInstance;
            oHUDManager = HUDManager.SingleInstance;
            
            // The player is found by its scene name; Init must run before Reset or Update, both of
            // which dereference oPlayer and the managers fetched here.
            WorldQueryManager oWQM = WorldQueryManager.SingleInstance;
            oPlayer = oWQM.GetPlayerObject("Player");

            oEnemyManager = EnemyManager.SingleInstance;
            oMap = MapHelper.SingleInstance;
            oCollectibleManager = CollectibleManager.SingleInstance;
            oDecorManager = DecorativeManager.SingleInstance;

            // constant values
            oPlayer.v2Size.x = 8;
            // Collision size is fixed at 8 wide by 9 high, inside the 12 by 10 tile the player
            // moves through.
            oPlayer.v2Size.y = 9;
        }

        private void PositionPlayerForLevelStart()
        {
            // Scans rows from 0 up to TileRowsPerLevel and every column in each row, stopping at
            // the first starting-door cell in row-major order.
            int curLevel = oLevelManager.CurrentPlayLevel;
            int iYmin = 0;
            int iYmax = iYmin + oConfig.TileRowsPerLevel;
            bool found = false;
            Vector2 v2PlayerStartPos = Vector2.zero;
            for (int iY = iYmin; iY < iYmax; iY++)
            {
                for (int iX = 0; iX < oConfig.TileColsPerLevel; iX++)
                {
                    // find special symbol for player starting location
                    if (oMap.CellIsStartingDoor(iX, iY))
                    {
                        // convert to absolute position
                        v2PlayerStartPos.x = (iX * 12) + 2;
                        // Grid cells convert to world units at 12 per column and 10 per row plus a
                        // small inset; a door at column 3, row 5 gives (38, 53).
                        v2PlayerStartPos.y = (iY * 10) + 3;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }            

            // The player starts one tile east of the door, so that example places them at (50,
            // 53). If no door is found, the start stays at zero and the player lands at (12, 0).
            oPlayer.v2Position.x = v2PlayerStartPos.x + 12;
            oPlayer.v2Position.y = v2PlayerStartPos.y;

            // Moves the visible transform immediately, since no movement state will do it before
            // the next step.
            UpdatePlayerPositionByPixels();
        }

        public void Reset()
        {
            // One life is in play, so only the remaining lives are handed to the HUD as reserves.
            oHUDManager.SetReserveLives(oConfig.playerTotalLives-1);
            // Spawning repositions the player at the start door and stores Idle as the state, with
            // spawn flashing under way.
            SetNewState(PlayerStateType.Spawning);
            clearedLevel = false;
            eProjectileDirection = PlayerStateType.MovingEast;
        }

        public void Update()
        {
            // Spawning, Inactive and Dead have no handler, so the player does nothing in them;
            // Spawning never persists, because SetNewState turns it into Idle.
            switch (oPlayer.eState)
            {
                case PlayerStateType.Idle: StateIdle(); break;
                case PlayerStateType.MovingNorth: StateMovingNorth(); break;
                case PlayerStateType.MovingEast: StateMovingEast(); break;
                case PlayerStateType.MovingSouth: StateMovingSouth(); break;
                case PlayerStateType.MovingWest: StateMovingWest(); break;
                case PlayerStateType.Dying: StateDying(); break;
            }
        }

        private void HandleInvincibleIndicator()
        {
            // Counts down spawnDuration flashes, one every 0.1 seconds. With a count of 4, the
            // sprite is hidden at 0.1 s, shown at 0.2 s, hidden at 0.3 s and shown for good at 0.4
            // s. While the count is above zero, CanBeDamaged refuses hits.
            if (oPlayer.invincibleFlashCount < 1)
            {
                return;
            }

            oPlayer.invincibleTimer += 1 * Time.deltaTime;
            if (oPlayer.invincibleTimer < 0.1f)
            {
                return;
            }

            oPlayer.invincibleTimer = 0;
            oPlayer.invincibleFlashCount--;

            oPlayer.renderer.enabled = oPlayer.invincibleFlashCount % 2 == 0;

            if (oPlayer.invincibleFlashCount > 0)
            {
                return;
            }
            // Visibility is set on explicitly once flashing ends, so the player is never left
            // hidden.
            oPlayer.renderer.enabled = true;

        }
        
        private void HandleCollectingItem()
        {
            // IDs below 1 mean there is no collectible at the player's map position.
            int transformID = oMap.CollectibleMapGetCollectibleTransformID(oPlayer.v2Position);
            if (transformID < 1)
            {
                // we are not on an item
                return;
            }

            // The result codes are -1 for the key and a positive score for treasure; zero or any
            // other negative value does nothing here.
            int item = oCollectibleManager.PlayerCollectsItem(transformID);
            // -1 means KEY
            if (item == -1)
            {
                oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerCollectsKey, 0, 1);
                UnlockExit();
            }

            // positive is score amount
            if (item > 0)
            {
                oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_PlayerCollectsTreasure, 1);
                oHUDManager.AddScore(item);                
            }


        }

        private void UnlockExit()
        {
            // The arrow decoration goes 2 units left of and 2 units above the position returned
            // for the unlocked door.
            Vector2 v2Unlocked = oMap.UnlockExitDoor();
            v2Unlocked.x -= 2;
            v2Unlocked.y += 2;
            oDecorManager.ActivateArrowObject(v2Unlocked);
        }

        private void HandleExitingLevel()
        {
            // if to the left of this point, we are not on the border and can not exit
            if (oPlayer.v2Position.x < 230)
            {
                return;
            }

            // check bounds of map to make sure we are selecting the border of our grid
            // specifically checking the map cell variable that marks our exit door with an asterisk
            // For Loderunner, it is the same check as collecting collectibles
            if (oMap.IsExitDoor(oPlayer.v2Position))
            {
                // Only flags the exit; whatever reads ExitedLevel carries out the level change.
                clearedLevel = true;
            }
        }

        private void StateIdle()
        {            
            // Idle runs flashing and shooting, then reads input every frame, so a pressed
            // direction starts a step at once.
            HandleInvincibleIndicator();
            UpdateAttack();
            UpdateMovement();
        }

        private void StateMovingNorth()
        {            
            HandleInvincibleIndicator();
            UpdateAttack();
            // move the player towards their target position
            oPlayer.v2Position.y += (oPlayer.v2Velocity.y * Time.deltaTime);
            // The int cast drops any fraction, so a step that would pass its target on a long
            // frame comes to rest on a whole-number coordinate.
            if (oPlayer.v2Position.y > oPlayer.v2NewPosition.y)
            {
                // failsafe so we don't overshoot
                oPlayer.v2Position.y = (int)oPlayer.v2NewPosition.y;
            }
            UpdatePlayerPositionByPixels();

            AnimateMovement();

            // newPosition is our left-right center premovement pointing towards the top center of our new tile spot
            // so we actually aren't done until we move the entire tile width
            if (oPlayer.v2Position.y >= oPlayer.v2NewPosition.y)
            {
                // On arrival the tile's item is collected and UpdateMovement picks the next step
                // or Idle, so a held direction keeps the player walking without a pause frame.
                HandleCollectingItem();
                UpdateMovement();
            }            
        }

        private void StateMovingEast()
        {            
            HandleInvincibleIndicator();
            UpdateAttack();
            // move the player towards their target position
            oPlayer.v2Position.x += (oPlayer.v2Velocity.x * Time.deltaTime);
            if (oPlayer.v2Position.x > oPlayer.v2NewPosition.x)
            {
                // failsafe so we don't overshoot
                oPlayer.v2Position.x = (int)oPlayer.v2NewPosition.x;
            }
            UpdatePlayerPositionByPixels();            

            AnimateMovement();            

            // newPosition is our left-right center premovement pointing towards the bottom left of our new tile spot
            // so we actually aren't done until we move the entire tile width
            if (oPlayer.v2Position.x >= oPlayer.v2NewPosition.x)
            {                
                // The exit is tested only when an eastward step ends, before the item check and
                // the next move.
                HandleExitingLevel();
                HandleCollectingItem();
                UpdateMovement();
            }            
        }

        private void StateMovingSouth()
        {            
            HandleInvincibleIndicator();            
            UpdateAttack();
            // move the player towards their target position
            oPlayer.v2Position.y += (oPlayer.v2Velocity.y * Time.deltaTime);
            if (oPlayer.v2Position.y < oPlayer.v2NewPosition.y)
            {
                // failsafe so we don't overshoot
                oPlayer.v2Position.y = (int)oPlayer.v2NewPosition.y;
            }
            UpdatePlayerPositionByPixels();

            AnimateMovement();            

            // newPosition is our left-right center premovement pointing towards the top center of our new tile spot
            // so we actually aren't done until we move the entire tile width
            if (oPlayer.v2Position.y <= oPlayer.v2NewPosition.y)
            {
                // Idle is set first, but the UpdateMovement call right after replaces it whenever
                // input asks for another possible step.
                SetNewState(PlayerStateType.Idle);
                HandleCollectingItem();
                UpdateMovement();
            }
        }

        private void StateMovingWest()
        {            
            HandleInvincibleIndicator();
            UpdateAttack();
            // move the player towards their target position
            oPlayer.v2Position.x += (oPlayer.v2Velocity.x * Time.deltaTime);
            if (oPlayer.v2Position.x < oPlayer.v2NewPosition.x)
            {
                // failsafe so we don't overshoot
                oPlayer.v2Position.x = (int)oPlayer.v2NewPosition.x;
            }
            UpdatePlayerPositionByPixels();            

            AnimateMovement();            

            // newPosition is our left-right center premovement pointing towards the bottom left of our new tile spot
            // so we actually aren't done until we move the entire tile width
            if (oPlayer.v2Position.x <= oPlayer.v2NewPosition.x)
            {                
                HandleCollectingItem();
                UpdateMovement();
            }
        }

        private void StateDying()
        {
            // frame is used as an index before it is advanced, so the sprite drawn is the one for
            // the previous frame value.
            oPlayer.renderer.sprite = oSprites.PlayerDeath[(int)oPlayer.frame];
            oPlayer.frame += (oConfig.PlayerDyingAnimSpeed * Time.deltaTime);
            // Each full pass through the PlayerDeath sprites counts as one cycle, and a life is
            // taken after five cycles.
            if (oPlayer.frame >= oSprites.PlayerDeath.Length)
            {
                oPlayer.frame = 0f;
                ++oPlayer.dyingCycleCount;
                if (oPlayer.dyingCycleCount >= 5)
                {
                    // deduct life and respawn player if we are not out of lives yet
                    oHUDManager.UseReserveLife();
                    // When reserves remain, the player respawns at the start door; otherwise the
                    // state stays Dying and LostAllLives reports the loss.
                    if (oHUDManager.NumberOfReserveLives >= 0)
                    {
                        oPlayer.renderer.sprite = oSprites.Player[0];
                        SetNewState(PlayerStateType.Spawning);
                    }
                }
            }
        }

        private void AnimateMovement()
        {
            // frame runs from 0 to just under 2, so UpdateImage picks walking sprites 1 and 2; at
            // a playerAnimSpeed of 8 the pair repeats every 0.25 s.
            oPlayer.frame += (oConfig.playerAnimSpeed * Time.deltaTime);
            if (oPlayer.frame > 1.999f)
            {
                oPlayer.frame = 0f;
            }
            UpdateImage();            
        }

        private void UpdateMovement()
        {
            // Horizontal input is checked before vertical, and left before right. A blocked
            // horizontal move falls through to the vertical checks, and when nothing is possible
            // the player goes Idle.
            if (RequestMoveLeft())
            {
                v2HitCheckPos.x = oPlayer.v2Position.x - 12;
                v2HitCheckPos.y = oPlayer.v2Position.y;
                if (oMap.CanMoveTo(v2HitCheckPos))
                {
                    SetNewState(PlayerStateType.MovingWest);
                    return;
                }
            }
            else if (RequestMoveRight())
            {
                // The check point is exactly one tile away, 12 units across or 10 vertically,
                // matching the targets SetNewState assigns for each direction.
                v2HitCheckPos.x = oPlayer.v2Position.x + 12;
                v2HitCheckPos.y = oPlayer.v2Position.y;
                if (oMap.CanMoveTo(v2HitCheckPos))
                {
                    SetNewState(PlayerStateType.MovingEast);
                    return;
                }

                // CHECK EXIT - special case for LodeRunner
                if (oMap.IsExitDoor(v2HitCheckPos))
                {
                    // play sound to let player know expected state change after collecting all keys
                    oAudioPlayer.PlayLowPrioritySound(SoundType.Gameplay_CantGoDoorLocked, 1);
                }

            }

            if (RequestMoveUp())
            {
                v2HitCheckPos.x = oPlayer.v2Position.x;
                v2HitCheckPos.y = oPlayer.v2Position.y + 10;
                if (oMap.CanMoveTo(v2HitCheckPos))
                {
                    SetNewState(PlayerStateType.MovingNorth);
                    return;
                }
            }
            else if (RequestMoveDown())
            {
                v2HitCheckPos.x = oPlayer.v2Position.x;
                v2HitCheckPos.y = oPlayer.v2Position.y - 10;
                if (oMap.CanMoveTo(v2HitCheckPos))
                {
                    SetNewState(PlayerStateType.MovingSouth);
                    return;
                }
            }

            // Reached when no direction is pressed or every requested neighbouring tile is
            // blocked.
            SetNewState(PlayerStateType.Idle);
        }

        private void UpdateAttack()
        {
            // attackTimer is a cooldown in seconds. While it runs the input is not read, so
            // bRequestedAttackLastFrame keeps the value it had before.
            if (oPlayer.attackTimer > 0)
            {
                oPlayer.attackTimer -= 1 * Time.deltaTime;
                return;
            }

            if (RequestedAttack() == false)
            {
                bRequestedAttackLastFrame = false;
                return;
            }
               
            // A request already seen on the previous frame does not fire again; the input must be
            // released first.
            if (bRequestedAttackLastFrame == true)
            {
                return;
            }

            bRequestedAttackLastFrame = true;
            // Projectiles start at the fractional v2Position and fly in the last movement
            // direction at PlayerProjectileSpeed.
            Vector2 startPos = oPlayer.v2Position;
            Vector2 vel;
            vel.x = 0;
            vel.y = 0;
            switch (this.eProjectileDirection)
            {
                case PlayerStateType.MovingNorth:
                    {
                        vel.x = 0;
                        vel.y = oConfig.PlayerProjectileSpeed;
                    }
                    break;

                case PlayerStateType.MovingEast:
                    {
                        vel.x = oConfig.PlayerProjectileSpeed;
                        vel.y = 0;
                    }
                    break;

                case PlayerStateType.MovingSouth:
                    {
                        vel.x = 0;
                        vel.y = -oConfig.PlayerProjectileSpeed;
                    }
                    break;

                case PlayerStateType.MovingWest:
                    {
                        vel.x = -oConfig.PlayerProjectileSpeed;
                        vel.y = 0;
                    }
                    break;
            }            

            // The cooldown starts only if the launch succeeds; PlayerShootingDelay is in
            // hundredths of a second, so 25 gives 0.25 s.
            if (oProjectileManager.LaunchPlayerProjectile(oPlayer.eCurProjectileType, startPos, vel) == true)
            {
                oPlayer.attackTimer = oConfig.PlayerShootingDelay / 100f;
            }
        }

        /// <summary>
        /// Held keys and controller input count on every frame they are down, which is what lets a
        /// held direction chain steps in the movement states.
        /// </summary>
        private bool RequestMoveLeft()
        {
            // keyboard like wasd
            if (Input.GetKey(KeyCode.A) == true)
                return true;
            if (Input.GetKey(KeyCode.LeftArrow) == true)
                return true;

            // controller
            if (InputManager.ActiveDevice.DPadLeft == true)
                return true;
            if (InputManager.ActiveDevice.DPadX < 0)
                return true;
            if (InputManager.ActiveDevice.LeftStickLeft == true)
                return true;

            return false;
        }

        private bool RequestMoveRight()
        {
            // keyboard like wasd
            if (Input.GetKey(KeyCode.D) == true)
                return true;
            if (Input.GetKey(KeyCode.RightArrow) == true)
                return true;

            // controller
            if (InputManager.ActiveDevice.DPadRight == true)
                return true;
            if (InputManager.ActiveDevice.DPadX > 0)
                return true;
            if (InputManager.ActiveDevice.LeftStickRight == true)
                return true;

            return false;
        }

        private bool RequestMoveUp()
        {
            // keyboard like wasd
            if (Input.GetKey(KeyCode.W) == true)
                return true;
            if (Input.GetKey(KeyCode.UpArrow) == true)
                return true;

            // controller
            if (InputManager.ActiveDevice.DPadUp == true)
                return true;
            if (InputManager.ActiveDevice.DPadY > 0)
                return true;
            if (InputManager.ActiveDevice.LeftStickUp == true)
                return true;

            return false;
        }

        private bool RequestMoveDown()
        {
            // keyboard like wasd
            if (Input.GetKey(KeyCode.S) == true)
                return true;
            if (Input.GetKey(KeyCode.DownArrow) == true)
                return true;

            // controller
            if (InputManager.ActiveDevice.DPadDown == true)
                return true;
            if (InputManager.ActiveDevice.DPadY < 0)
                return true;
            if (InputManager.ActiveDevice.LeftStickDown == true)
                return true;

            return false;
        }

        /// <summary>
        /// Keyboard keys use GetKeyDown, which is true only on the frame the key is pressed, while
        /// the controller buttons are tested as their current state; UpdateAttack's last-frame flag
        /// gives both one shot per press.
        /// </summary>
        private bool RequestedAttack()
        {
            // keyboard X, also Return and Space
            if (Input.GetKeyDown(KeyCode.X) == true)
                return true;            
            if (Input.GetKeyDown(KeyCode.Return) == true)
                return true;
                if (Input.GetKeyDown(KeyCode.Space) == true)
                    return true;

            // controller action buttons
            if (InputManager.ActiveDevice.Action1 == true)
                return true;
            if (InputManager.ActiveDevice.Action3 == true)
                return true;

            // nothing to shoot
            return false;
        }

        /// <summary>
        /// Applies the entry setup for the new state, then stores it; Spawning is rewritten to
        /// Idle, so the stored state is never Spawning.
        /// </summary>
        private void SetNewState(PlayerStateType eNewState)
        {            
            // parameterize entering a new state that has information about our direction
            // for starters, it will save time by not having to key off a state and then key off direction
            switch (eNewState)
            {
                case PlayerStateType.Spawning:
                {
                    // A single point of health means one hit kills once the spawn invincibility
                    // has ended.
                    oPlayer.health = 1;
                    oPlayer.frame = 0f;
                oPlayer.eFacing = FacingType.east;
                    oPlayer.invincibleTimer = 0;
                    // spawnDuration is a count of flashes, each lasting 0.1 s in
                    // HandleInvincibleIndicator.
                    oPlayer.invincibleFlashCount = oConfig.spawnDuration;
                    UpdateImage();
                    // Hidden at spawn; HandleInvincibleIndicator toggles visibility as the flash
                    // count falls and shows the sprite for good at zero.
                    oPlayer.renderer.enabled = false;
                    eNewState = PlayerStateType.Idle;
                    PositionPlayerForLevelStart();
                    break;
                }
                
                case PlayerStateType.Idle:
                {
                    oPlayer.frame = 0f;
                    UpdateImage();
                    // Idle clears velocity so the player does not drift between steps.
                    oPlayer.v2Velocity.x = 0;
                    oPlayer.v2Velocity.y = 0;
                    break;
                }

                case PlayerStateType.MovingNorth:
                {
                    oPlayer.frame = 0f;
                    oPlayer.eFacing = FacingType.north;
                    oPlayer.v2Velocity.x = 0;
                    oPlayer.v2Velocity.y = oConfig.playerMovementSpeed;
                    oPlayer.v2NewPosition.x = oPlayer.v2Position.x;
                    // The target is one tile up, 10 units; the east and west cases use 12 units
                    // instead.
                    oPlayer.v2NewPosition.y = oPlayer.v2Position.y + 10;
                    // Every move records its direction for projectiles, while Idle leaves the last
                    // one in place.
                    eProjectileDirection = PlayerStateType.MovingNorth;
                    break;
                }

                case PlayerStateType.MovingEast:
                {
                    oPlayer.frame = 0f;
                    oPlayer.eFacing = FacingType.east;
                    oPlayer.v2Velocity.x = oConfig.playerMovementSpeed;
                    oPlayer.v2Velocity.y = 0;
                    oPlayer.v2NewPosition.x = oPlayer.v2Position.x + 12;
                    oPlayer.v2NewPosition.y = oPlayer.v2Position.y;
                    eProjectileDirection = PlayerStateType.MovingEast;
                    break;
                }
                    
                case PlayerStateType.MovingSouth:
                {
                    oPlayer.frame = 0f;
                    oPlayer.eFacing = FacingType.south;
                    oPlayer.v2Velocity.x = 0;
                    oPlayer.v2Velocity.y = -oConfig.playerMovementSpeed;
                    oPlayer.v2NewPosition.x = oPlayer.v2Position.x;
                    oPlayer.v2NewPosition.y = oPlayer.v2Position.y - 10;
                    eProjectileDirection = PlayerStateType.MovingSouth;
                    break;
                }
                    
                case PlayerStateType.MovingWest:
                {
                    oPlayer.frame = 0f;
                    oPlayer.eFacing = FacingType.west;
                    oPlayer.v2Velocity.x = -oConfig.playerMovementSpeed;
                    oPlayer.v2Velocity.y = 0;
                    oPlayer.v2NewPosition.x = oPlayer.v2Position.x - 12;
                    oPlayer.v2NewPosition.y = oPlayer.v2Position.y;
                    eProjectileDirection = PlayerStateType.MovingWest;
                    break;
                }

                case PlayerStateType.Dying:
                {
                    oPlayer.frame = 0f;
                    // Resets the cycle count that StateDying uses to end the animation after five
                    // passes.
                    oPlayer.dyingCycleCount = 0;                    
                    oAudioPlayer.PlayHighPrioritySound(SoundType.Gameplay_PlayerLostLife, 0f, 1f);
                    break;
                }
            }

            oPlayer.eState = eNewState;
        }

        private void UpdatePlayerPositionByPixels()
        {
            // force pixelated positioning
            Vector2 pos = oPlayer.v2Position;
            // Casting truncates toward zero, so 50.7 draws at 50 while v2Position keeps the
            // fraction for smooth motion.
            pos.x = (int)pos.x;
            pos.y = (int)pos.y;
            oPlayer.transform.position = pos;
        }

        private void UpdateImage()
        {
            // skip the player vehicle [0] on animations
            int iFrame = 1 + (int)oPlayer.frame;
            // frame from 0 to under 2 maps to sprites 1 and 2; a hidden renderer keeps its old
            // sprite.
            if (oPlayer.renderer.enabled == true)
            {
                oPlayer.renderer.sprite = oSprites.Player[iFrame];
            }            
        }

        private bool IsAlive()
        {
            // Every state except Inactive, Dead and Dying counts as alive and so can take damage.
            if (oPlayer.eState == PlayerStateType.Inactive)
            {
                return false;
            }
            if (oPlayer.eState == PlayerStateType.Dead)
            {
                return false;
            }
            if (oPlayer.eState == PlayerStateType.Dying)
            {
                return false;
            }
            // otherwise, you are currently in a state that you could get hit
            return true;
        }

        private bool CanBeDamaged()
        {
            // if not actually in combat, then is not damaged
            if (IsAlive() == false)
            {
                return false;
            }
            // if you are invincible already, then you don't get damaged
            if (oPlayer.invincibleFlashCount > 0)
            {
                return false;
            }
            // all other checks pass, so you are able to get damaged
            return true;
        }        

        //--- end of private area -------------
    }
}
