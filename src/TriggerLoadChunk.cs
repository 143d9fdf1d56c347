/*
 * Forwards each trigger entry as a ChunkLoad message to the chunk-tagged object, whose transform
 * InGame must look up first.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLoadChunk : MonoBehaviour
{
    public Component chunkLoader;

    public virtual void InGame()
    {
        chunkLoader = GameObject.FindGameObjectWithTag("chunk").transform;
    }
	

    public virtual void OnTriggerEnter()
    {
        chunkLoader.SendMessage("ChunkLoad");
    }
}
