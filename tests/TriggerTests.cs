/*
 * Builds single trigger components and feeds them contacts, either through touch or by sending
 * Unity's trigger messages directly, then checks the effect on coins, target objects, music and
 * particle emitters. The collider helper makes a bare BoxCollider2D on a chosen layer to act as
 * the other body in a contact. No level is needed except for the coin, which comes from
 * startLevel.
 */
using UnityEngine;
using Xunit;

public class TriggerTests : GameTest {
    /// <summary>
    /// The new object carries only a BoxCollider2D on the given layer, with no player or other game
    /// component.
    /// </summary>
    static Collider2D collider(int layer) {
        GameObject go = new GameObject("Other");
        go.layer = layer;
        return go.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void aPlayerCollectsTheCoin() {
        startLevel();
        Coin coin = Object.FindObjectsOfType<Coin>()[0];
        CoinTrigger trigger = coin.GetComponentsInChildren<CoinTrigger>()[0];
        // A contact from a non-player collider leaves the coin in place; only the player's
        // collider collects it.
        touch(trigger, collider(0));
        Assert.False(coin == null);
        trigger.gameObject.SendMessage("OnTriggerStay2D", player(0).collider2D);
        Assert.True(coin == null);
    }

    [Fact]
    public void destroyTriggerRemovesItsTargetsOnce() {
        GameObject target = new GameObject("Target");
        DestroyTrigger trigger = Prefabs.addTrigger<DestroyTrigger>("Destroy", null);
        trigger._targets = new[] { target };
        Collider2D other = collider(0);
        // The GameObject is kept in a local because, once the trigger destroys itself, the
        // component reference compares equal to null, yet the later message still needs a
        // receiver.
        GameObject triggerObject = trigger.gameObject;
        triggerObject.SendMessage("OnTriggerStay2D", other);
        Assert.True(target == null);
        Assert.True(trigger == null);
        // A contact reported again before the removal does nothing.
        triggerObject.SendMessage("OnTriggerEnter2D", other);
    }

    [Fact]
    public void musicAreaTriggerPlaysItsMusicOnce() {
        MusicAreaTrigger trigger = Prefabs.addTrigger<MusicAreaTrigger>("Music", null);
        // The first touch starts the clip looping; the second touch must not restart it, so a time
        // set to 3 stays 3.
        trigger._musicToPlay = new AudioClip();
        touch(trigger, collider(0));
        AudioSource source = Object.FindObjectsOfType<AudioSource>()[0];
        Assert.True(source.clip == trigger._musicToPlay);
        Assert.True(source.isPlaying && source.loop);
        source.time = 3f;
        touch(trigger, collider(0));
        Assert.Equal(3f, source.time);
    }

    [Fact]
    public void particlesPlayOnContactOutsideTheGroundAndSwapEmittersAfterTheTimeout() {
        // Names layer 8 "Ground" so that contacts on that layer can be told apart from others.
        Host.setLayer("Ground", 8);
        ParticlesTrigger trigger = Prefabs.addTrigger<ParticlesTrigger>("Particles", null);
        ParticleSystem on = new GameObject("On").AddComponent<ParticleSystem>();
        ParticleSystem off = new GameObject("Off").AddComponent<ParticleSystem>();
        ParticleSystem dynamic = new GameObject("Dynamic").AddComponent<ParticleSystem>();
        trigger._staticOnParticles = new[] { on };
        trigger._staticOffParticles = new[] { off };
        trigger._dynamicParticles = new[] { dynamic };
        // After the first frame the initial state holds: dynamic particles stopped, "on" emitters
        // not emitting, "off" emitters emitting.
        Host.step(Frame);
        Assert.False(dynamic.isPlaying);
        Assert.False(on.enableEmission);
        Assert.True(off.enableEmission);

        // A contact on the Ground layer starts nothing.
        trigger.gameObject.SendMessage("OnTriggerStay2D", collider(8));
        Host.step(Frame);
        Assert.False(dynamic.isPlaying);
        trigger.gameObject.SendMessage("OnTriggerStay2D", collider(0));
        Host.step(Frame);
        Assert.True(dynamic.isPlaying);
        Assert.True(on.enableEmission);
        Assert.False(off.enableEmission);
        // With no further contact, the timeout passes within these 30 frames and the static
        // emitters swap back.
        Host.steps(30, Frame);
        Assert.False(on.enableEmission);
        Assert.True(off.enableEmission);
    }
}
