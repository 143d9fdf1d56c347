/*
 * A gem that the player can collect. Touching the player's trigger starts pulling the gem toward
 * the player. On arrival it plays a sound unless muted, adds one to the score, and is hidden
 * through the disappear component. An asteroid hit knocks it over, which blocks collection until
 * Revive resets it. Left and Right mirror its x position when its side changes, and Flip also
 * mirrors its scale.
 */
using System;
using UnityEngine;

[Serializable]
public class GemMag : MonoBehaviour
{
    public bool mag;
    public Transform player;
    public StatsTest stats;
    public ActivatePauseTest muted;
    public bool knockedOver;
    public disappear dis;
    public bool right;
    public AudioSource audioSound;

    public GemMag()
    {
    }

    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        stats = (StatsTest) player.GetComponent(typeof(StatsTest));
        muted = (ActivatePauseTest) GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest));
        ((GlobalRotator) GameObject.FindGameObjectWithTag("rot").GetComponent(typeof(GlobalRotator))).Add(transform);
    }

    public virtual void Update()
    {
        if (mag)
        {
            // The pull speed is 1.5 times the player's current speed, so the gem catches up even
            // while the player is moving.
            transform.position =
                Vector3.MoveTowards(transform.position, player.position, 1.5f * stats.speed * Time.deltaTime);
            // A squared distance of 320 means the gem is collected within about 17.9 units.
            if (Vector3.SqrMagnitude(transform.position - player.position) <= 320)
            {
                mag = false;
                if (!knockedOver)
                {
                    knockedOver = false;
                    if (!muted.mute) audioSound.Play();
                    stats.UpScore(1);
                    dis.CollisionDetected();
                }
            }
        }
    }

    /// <summary>
    /// A player contact starts the pull only if the gem has not been knocked over. It also tells
    /// the stats that a gem is being pulled in.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !knockedOver)
        {
            mag = true;
            stats.Magnetize();
        }

        // An asteroid cancels any pull and hides the gem. Setting knockedOver stops later player
        // contact from collecting it.
        if (other.tag == "asteroid")
        {
            mag = false;
            dis.CollisionDetected();
            knockedOver = true;
        }
    }

    public virtual void Revive()
    {
        var sphereCollider = (SphereCollider) GetComponent(typeof(SphereCollider));
        // The snorkel triples the trigger radius from 30 to 90, so gems are caught from farther
        // away.
        if (stats.snorkel) sphereCollider.radius = 90;
        else sphereCollider.radius = 30;
        mag = false;
        knockedOver = false;
    }

    public virtual void Flip()
    {
        var mirroredX = transform.position.x * -1;
        var position = transform.position;
        position.x = mirroredX;
        transform.position = position;
        var mirroredScaleX = transform.localScale.x * -1;
        var localScale = transform.localScale;
        localScale.x = mirroredScaleX;
        transform.localScale = localScale;
    }

    /// <summary>
    /// Left and Right mirror x only when the side actually changes, so repeated calls do not flip
    /// the gem back. For example, x 50 with right true becomes -50 after Left, and a second Left
    /// leaves it unchanged.
    /// </summary>
    public virtual void Left()
    {
        if (right)
        {
            right = false;
            var mirroredX = transform.position.x * -1;
            var position = transform.position;
            position.x = mirroredX;
            transform.position = position;
        }
    }

    public virtual void Right()
    {
        if (!right)
        {
            right = true;
            var mirroredX = transform.position.x * -1;
            var position = transform.position;
            position.x = mirroredX;
            transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
