using System;
using UnityEngine;
[Serializable]
public class EvoIcons : MonoBehaviour
{
	public Texture[] icons;
	public int num;
	public virtual void Icon (int val){
		num = val;
		// val indexes icons directly, so 5 (empty slot) needs a texture.
		guiTexture.texture = icons[val];
	}
	public virtual void Regular (){
		guiTexture.texture = icons[num];
	}
}
