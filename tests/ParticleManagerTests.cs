/*
 * Checks that ParticleManager lends sprites from two pools, moves and fades them on each Update,
 * and returns them by deactivating them. Pool builds each container before Init runs, and Active
 * counts a container's active children to show how many particles are lent out.
 */
using UnityEngine;
using Xunit;
using Assets.Logic.Enums;
using Assets.Logic.Managers;

public class ParticleManagerTests
{
    /// <summary>
    /// Builds a container holding count children, named name plus index, each with the
    /// SpriteRenderer whose colour the fade changes.
    /// </summary>
    private static GameObject Pool(string name, int count)
    {
        GameObject container = new GameObject(name);
        for (int i = 0; i < count; i++)
        {
            GameObject particle = new GameObject(name + i);
            particle.AddComponent<SpriteRenderer>();
            particle.transform.parent = container.transform;
        }
        return container;
    }

    private static int Active(GameObject container)
    {
        int active = 0;
        foreach (Transform child in container.transform)
        {
            // activeSelf reads the child's own flag, so the container's state does not affect the
            // count.
            active += child.gameObject.activeSelf ? 1 : 0;
        }
        return active;
    }

    [Fact]
    public void ParticlesComeFromThePoolMoveFadeAndGoBack()
    {
        GameRun run = new GameRun();
        GameObject explosions = Pool("ExplosionParticles", 2);
        GameObject hits = Pool("HitParticles", 3);
        ParticleManager particles = ParticleManager.SingleInstance;
        particles.Init();
        Assert.Equal(0, Active(explosions) + Active(hits));

        // two explosions ask for two explosion particles and four hits; the pool has three hits
        particles.CreateParticleExplosion(ParticleType.Explosion, new Vector2(100, 50), 2);
        Assert.Equal(2, Active(explosions));
        // Both pools are drawn to the last particle.
        Assert.Equal(3, Active(hits));
        // Index 1 skips the container's own Transform, which GetComponentsInChildren lists first;
        // true also includes inactive children.
        Transform first = explosions.GetComponentsInChildren<Transform>(true)[1];
        run.Frames(1);
        particles.Update();
        Assert.NotEqual(new Vector2(100, 50), (Vector2)first.position);
        // A blue channel below 1 after one frame shows the fade has begun with blue.
        Assert.True(first.GetComponent<SpriteRenderer>().color.b < 1);

        // blue, green, then red fade out within about 0.6 seconds
        for (int i = 0; i < 45; i++)
        {
            run.Frames(1);
            particles.Update();
        }
        // After the fade, every particle of both pools has gone back to the pool.
        Assert.Equal(0, Active(explosions) + Active(hits));

        // one below the bottom of the view is freed at once
        particles.CreateParticle(ParticleType.Hit, new Vector3(0, -50, 0), Vector3.zero);
        // The particle is lent at creation and freed only by the following Update.
        Assert.Equal(1, Active(hits));
        particles.Update();
        Assert.Equal(0, Active(hits));
    }
}
