/*
 * Starts _musicToPlay through MusicManager the first time the main player, or any collider without
 * a PlayerController, enters or stays in the trigger. Other code can also fire it directly through
 * the public onTrigger.
 */
using UnityEngine;

/// <summary>
/// Looks for a trigger event from any object
/// </summary>
public class MusicAreaTrigger : MonoBehaviour
{
    public AudioClip _musicToPlay;
    public bool DestroyOnTrigger = false;

    bool mTriggered = false;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!mTriggered && collider != null)
        {
            onTrigger(collider);
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!mTriggered && collider != null)
        {
            onTrigger(collider);
        }
    }

    void onTrigger(Collider2D collider)
    {
        PlayerController player = collider.GetComponent<PlayerController>();
        if (player != null && !player.isMainPlayer())
        {
            return;
        }

        onTrigger();
    }

    public void onTrigger()
    {
        if (mTriggered)
        {
            return;
        }

        // The flag is set before playing, so repeated enter or stay events never restart the
        // music.
        mTriggered = true;

        MusicManager.getInstance().playMusic(_musicToPlay, true, true, 0);

        if (DestroyOnTrigger)
        {
            Destroy(gameObject);
        }
    }

}
