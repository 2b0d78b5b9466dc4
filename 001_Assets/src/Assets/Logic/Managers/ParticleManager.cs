/*
 * Runs a fixed pool of particle objects taken from the scene. Init loads the pool and Reset hides
 * every entry. CreateParticle and CreateParticleExplosion claim inactive entries of the requested
 * type and launch them. Update then moves each moving particle once per frame until it fades out
 * or drops too low, which returns it to the pool. The pool never grows, so requests beyond the
 * free entries of a type are dropped, and one lazily created instance is shared through
 * SingleInstance.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Logic.InSceneSingletons;
using Assets.Logic.Utility;
using Assets.Logic.Enums;
using Assets.Logic.GameObjects;

namespace Assets.Logic.Managers
{
    public class ParticleManager
    {
        private static ParticleManager singleInstance = null;
        public List<ParticleObject> olParticles = null;
        /// <summary>
        /// Captured when the singleton is first constructed, so WorldQueryManager must already be
        /// reachable the first time SingleInstance is read.
        /// </summary>
        private WorldQueryManager oWQM = WorldQueryManager.SingleInstance;

        public static ParticleManager SingleInstance
        {
            get 
            {
                if (singleInstance == null)
                {
                    singleInstance = new ParticleManager();
                }
                return singleInstance; 
            }
        }

        /// <summary>
        /// Must run before Reset, CreateParticle or CreateParticleExplosion, which all index
        /// olParticles without a null check; the list holds both named particle groups mixed
        /// together.
        /// </summary>
        public void Init()
        {
            olParticles = oWQM.GetParticleObjectsList("ExplosionParticles", "HitParticles");
            Reset();
        }

        public void Reset()
        {
            for (int i=0; i<olParticles.Count; i++)
            {
                olParticles[i].eState = ParticleStateType.Inactive;
                olParticles[i].gameObject.SetActive(false);
            }
        }

        public void Update()
        {
            // Before Init the list is null, so frame updates do nothing until the pool exists.
            if (olParticles == null)
            {
                return;
            }
            for (int i=0; i<olParticles.Count; i++)
            {
                ParticleStateType eState = olParticles[i].eState;
                // Only Moving particles are stepped; Inactive entries cost just this state check
                // each frame.
                if (eState == ParticleStateType.Moving)
                {
                    StateParticleMoving(olParticles[i]);
                }
            }
        }

        public void CreateParticle(ParticleType eType, Vector3 v3InitialPosition, Vector3 v3Velocity)
        {
            // A value of -1 means every pooled particle of this type is in use, so the request is
            // silently dropped.
            int iIndex = GetIndexOfInactiveParticle(eType);
            if (iIndex == -1)
            {
                return;
            }

            olParticles[iIndex].v3Velocity = v3Velocity;
            olParticles[iIndex].gameObject.SetActive(true);
            olParticles[iIndex].transform.position = v3InitialPosition;
            // Colour restarts at opaque white because StateParticleMoving fades it channel by
            // channel and the entry may have faded out in an earlier use.
            olParticles[iIndex].color.r = 1;
            olParticles[iIndex].color.g = 1;
            olParticles[iIndex].color.b = 1;
            olParticles[iIndex].color.a = 1;
            olParticles[iIndex].renderer.color = olParticles[iIndex].color;
            olParticles[iIndex].eState = ParticleStateType.Moving;
        }

        /// <summary>
        /// An Explosion request spawns three particles per count: one Explosion and one Hit at up
        /// to 100 and 70 units per axis, plus a slow Hit at up to 35. Any other type spawns only
        /// that slow Hit, so a count of 10 Explosion asks the pool for 10 Explosion and 20 Hit
        /// entries. The 2D position and velocity widen to Vector3 with a z of 0.
        /// </summary>
        public void CreateParticleExplosion(ParticleType eType, Vector2 v2InitialPosition, int ParticleCount)
        {
            for (int i=0; i<ParticleCount; i++)
            {
                Vector2 velocity = Vector2.zero;
                if (eType == ParticleType.Explosion)
                {
                    velocity.x = Random.Range(-1f, 1f) * 100;
                    velocity.y = Random.Range(-1f, 1f) * 100;
                    CreateParticle(ParticleType.Explosion, v2InitialPosition, velocity);

                    velocity.x = Random.Range(-1f, 1f) * 70;
                    velocity.y = Random.Range(-1f, 1f) * 70;
                    CreateParticle(ParticleType.Hit, v2InitialPosition, velocity);
                }

                velocity.x = Random.Range(-1f, 1f) * 35;
                velocity.y = Random.Range(-1f, 1f) * 35;
                CreateParticle(ParticleType.Hit, v2InitialPosition, velocity);
            }
        }

        private void StateParticleMoving(ParticleObject oParticle)
        {
            // Movement uses the stored velocity alone with no gravity, and the spin speed is
            // re-rolled every frame between 0 and 1024 degrees per second.
            oParticle.transform.position += oParticle.v3Velocity * Time.deltaTime;
            oParticle.transform.Rotate(0, 0, Random.Range(0f, 1024f) * Time.deltaTime);

            // Particles below a y of -46 are recycled at once, before any decay is applied.
            if (oParticle.transform.position.y < -46)
            {
                DeactivateParticle(oParticle);
                return;
            }

            // velocity decay
            if (oParticle.v3Velocity.x > 0)
            {
                // Each axis loses 4 units per second toward zero and is clamped so it never
                // changes sign; a particle launched at 100 would need 25 seconds to stop, so the
                // colour fade normally ends it first.
                oParticle.v3Velocity.x -= 4 * Time.deltaTime;
                if (oParticle.v3Velocity.x < 0)
                {
                    oParticle.v3Velocity.x = 0;
                }
            }
            else if (oParticle.v3Velocity.x < 0)
            {
                oParticle.v3Velocity.x += 4 * Time.deltaTime;
                if (oParticle.v3Velocity.x > 0)
                {
                    oParticle.v3Velocity.x = 0;
                }
            }
            if (oParticle.v3Velocity.y > 0)
            {
                oParticle.v3Velocity.y -= 4 * Time.deltaTime;
                if (oParticle.v3Velocity.y < 0)
                {
                    oParticle.v3Velocity.y = 0;
                }
            }
            else if (oParticle.v3Velocity.y < 0)
            {
                oParticle.v3Velocity.y += 4 * Time.deltaTime;
                if (oParticle.v3Velocity.y > 0)
                {
                    oParticle.v3Velocity.y = 0;
                }
            }

            // color decay
            if (oParticle.color.b > 0)
            {
                // Channels fade one after another. Blue drops at 6 per second (about 0.17 s), then
                // green at 5 (0.2 s), then red at 4 (0.25 s). This takes the colour from white
                // through yellow and red to black in roughly 0.62 s.
                oParticle.color.b -= 6f * Time.deltaTime;
                if (oParticle.color.b < 0)
                {
                    oParticle.color.b = 0;
                }
            }
            else if (oParticle.color.g > 0)
            {
                oParticle.color.g -= 5f * Time.deltaTime;
                if (oParticle.color.g < 0)
                {
                    oParticle.color.g = 0;
                }
            }
            else
            {
                oParticle.color.r -= 4f * Time.deltaTime;
                if (oParticle.color.r < 0)
                {
                    oParticle.color.r = 0;
                }
            }
            oParticle.renderer.color = oParticle.color;

            // Red reaches zero only after blue and green have already gone, so this marks the end
            // of the whole fade.
            if (oParticle.color.r <= 0)
            {
                DeactivateParticle(oParticle);
            }
        }

        /// <summary>
        /// Linear scan returning the first entry that is both Inactive and of the requested type,
        /// or -1 when none is free.
        /// </summary>
        private int GetIndexOfInactiveParticle(ParticleType eType)
        {
            int iIndex = -1;
            for (int i=0; i<olParticles.Count; i++)
            {
                if (olParticles[i].eState == ParticleStateType.Inactive)
                {
                    if (olParticles[i].eType == eType)
                    {
                        iIndex = i;
                        break;                        
                    }
                }
            }
            return iIndex;
        }

        /// <summary>
        /// Hiding the GameObject and marking it Inactive together make the entry claimable again by
        /// GetIndexOfInactiveParticle and skipped by Update.
        /// </summary>
        private void DeactivateParticle(ParticleObject oParticle)
        {
            oParticle.eState = ParticleStateType.Inactive;
            oParticle.gameObject.SetActive(false);
        }
    }
}
