/*
 * Checks two particle helpers over simulated time: CFX_AutoRotate turns its object by a rotation
 * given in degrees per second. CFX_AutoDestructShuriken removes its object once its particle
 * systems have ended, or only deactivates it when OnlyDeactivate is set.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class EffectsTests : SceneTest
{
    [Fact]
    public void AnObjectTurnsByItsRotationPerSecond()
    {
        CFX_AutoRotate spin = null;
        Host.Build(() =>
        {
            spin = Add<CFX_AutoRotate>("Shuriken");
            spin.rotation = new Vector3(0, 0, 90);
        });
        Host.Run(0.5f);
        // 90 degrees per second for 0.5 s gives 45 degrees about z, compared to two decimal
        // places.
        Assert.Equal(45f, spin.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void ParticlesThatEndedAreDestroyedOrOnlyDeactivated()
    {
        GameObject burst = null, sparks = null;
        ParticleSystem trail = null;
        Host.Build(() =>
        {
            burst = Make("Burst", null, typeof(CFX_AutoDestructShuriken));
            trail = Add<ParticleSystem>("Trail", burst.transform);
            sparks = Make("Sparks", null, typeof(CFX_AutoDestructShuriken));
            sparks.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        });
        burst.GetComponent<ParticleSystem>().Stop();
        sparks.GetComponent<ParticleSystem>().Stop();
        Host.Run(1f);
        // Burst survives although its own system is stopped, because its child Trail has not been
        // stopped. Sparks has no child system, so it is already switched off but not destroyed.
        Assert.True(burst);
        Assert.True(sparks);
        Assert.False(sparks.activeSelf);

        trail.Stop();
        Host.Run(0.5f);
        // Once Trail stops as well, Burst is destroyed, and the destroyed object then tests false.
        Assert.False(burst);
    }
}
