using UnityEngine;

[System.Serializable]
public class TriggerLoadChunk : MonoBehaviour
{
    public ChunkPartLoader chunkLoader;

    public virtual void InGame()
    {
        // chunkLoader is set only when InGame is received; a trigger before that has no loader.
        chunkLoader = (ChunkPartLoader)(GameObject.FindGameObjectWithTag("chunk").GetComponent(typeof(ChunkPartLoader)));
    }
	

    public virtual void OnTriggerEnter()
    {
        chunkLoader.ChunkLoad();
    }
}
