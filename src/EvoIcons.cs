using System;
using UnityEngine;
[Serializable]
public class EvoIcons : MonoBehaviour
{
	public Texture[] icons;
	public int num;
	public virtual void Icon (int upgrade){
		num = upgrade;
		// upgrade indexes icons directly, so 5 (empty slot) needs a texture.
		guiTexture.texture = icons[upgrade];
	}
	public virtual void Regular (){
		guiTexture.texture = icons[num];
	}
}
