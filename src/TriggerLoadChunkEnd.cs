/*
 * On any trigger entry, calls EndWorld on the pause-tagged ActivatePauseTest. InGame must run
 * first to look that object up.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLoadChunkEnd : MonoBehaviour
{

    public ActivatePauseTest glob;
    
    public virtual void InGame()
    {
        glob = (ActivatePauseTest)(GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest)));
    }



    public virtual void OnTriggerEnter()
    {
        glob.EndWorld();
    }
}
