/*
 * Each frame, this object's z follows the tagged Player at a clamped distance, while x and y stay
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class mapCamera : MonoBehaviour
{
    public void Start()
    {
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void Update()
    {
        // The target is ten units behind the player, limited to -5..100, so a player at z 200
        // gives 100.
        float z = Mathf.Clamp(this.player.position.z - 10f, -5f, 100f);
        Vector3 position = base.transform.position;
        position.z = z;
        base.transform.position = position;
    }

    public void Main()
    {
    }

    public Transform player;
}
