/*
 * Keeps particle systems reacting while colliders outside the Ground layer stay in the trigger.
 * Each stay event refills a countdown of TimeOut seconds, and update drains it. While the
 * countdown is above zero the "on" systems emit and the "off" systems don't. The dynamic systems
 * are restarted only when a stay arrives after the countdown has run out. shouldDestroy returning
 * false keeps the object alive.
 */
using UnityEngine;

/// <summary>
/// Particles trigger.
/// When triggered all particles will animate for a few seconds.
/// </summary>
public class ParticlesTrigger : UpdatableObject {

    public ParticleSystem[] _staticOnParticles;
    public ParticleSystem[] _staticOffParticles;
    public ParticleSystem[] _dynamicParticles;

    public float TimeOut = 0.5f;
    private float mTimeLeft;

    protected override void Start()
    {
        base.Start();
        foreach (ParticleSystem item in _dynamicParticles)
        {
            item.Stop(true);
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.layer != LayerMask.NameToLayer("Ground"))
        {
            if (mTimeLeft <= 0)
            {
                foreach (ParticleSystem item in _dynamicParticles)
                {
                    item.Play(true);
                }
            }
            mTimeLeft = TimeOut;
        }
    }

    public override void update() {
        mTimeLeft = Mathf.Max(0, mTimeLeft - Time.deltaTime);
        foreach (ParticleSystem item in _staticOnParticles)
        {
            item.enableEmission = mTimeLeft > 0;
        }
        foreach (ParticleSystem item in _staticOffParticles)
        {
            item.enableEmission = mTimeLeft <= 0;
        }
    }
    public override bool shouldDestroy()
    {
        return false;
    }
}
