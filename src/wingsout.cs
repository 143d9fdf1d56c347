/*
 * Hides this renderer on WingsIn and shows it on WingsOut, the reverse of wingsin.
 */
using UnityEngine;

[System.Serializable]
public class wingsout : MonoBehaviour
{

    public virtual void WingsIn()
    {
        renderer.enabled = false;
    }

    public virtual void WingsOut()
    {
        renderer.enabled = true;
    }
}
