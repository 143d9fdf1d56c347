using UnityEngine;

/// <summary>
/// Shows one of a set of textures chosen by index.
/// </summary>
public class MatchPhase : MonoBehaviour
{
	public Texture[] textures;
	
	public void SetTexture(int index){
			// index must be within textures.
			guiTexture.texture = textures[index];
	}
}
