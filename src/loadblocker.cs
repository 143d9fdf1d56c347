/*
 * Mutes all audio from Start until the player's z passes 1500, then restores the volume and
 * destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class loadblocker : MonoBehaviour
{
    public Transform player;

    public virtual void Start()
    {
        AudioListener.volume = 0;
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        // The check runs every frame, so audio returns on the first frame the player is past 1500.
        if (player.position.z > 1500)
        {
            // AudioListener.volume uses 0..1, so 1 is the normal level.
            AudioListener.volume = 1;
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }


}
