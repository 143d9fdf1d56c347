/*
 * Each frame reads gems from the storeLevel component on the "level"-tagged object and writes its
 * decimal digits into nums[0] (ones) through nums[6] (millions).
 */
using UnityEngine;

public class GemCount : MonoBehaviour
{
	public GameObject[] nums;
	public GameObject gemholder;
	public Texture[] textures;
	
	public void Start(){
		gemholder = GameObject.FindGameObjectWithTag("level");
	}
	
	public void Update(){
		// The component is looked up again on every frame.
		storeLevel level = (storeLevel)gemholder.GetComponent(typeof(storeLevel));
		int tempInt = 0;

		// A place is written only once the count reaches it, and no blank texture is set, so an
		// unreached place keeps whatever it showed before. For example, 345 updates nums[0] to
		// nums[2] only.
		if(level.gems >= 1000000){
			tempInt =Mathf.FloorToInt(level.gems/1000000);
			tempInt %= 10;
			nums[6].guiTexture.texture = textures[tempInt];
		}
		
		if(level.gems >= 100000){
			tempInt =Mathf.FloorToInt(level.gems/100000);
			tempInt %= 10;
			nums[5].guiTexture.texture = textures[tempInt];
		}
		
		if(level.gems >= 10000){
			tempInt =Mathf.FloorToInt(level.gems/10000);
			tempInt %= 10;
			nums[4].guiTexture.texture = textures[tempInt];
		}
		
		if(level.gems >= 1000){
			tempInt =Mathf.FloorToInt(level.gems/1000);
			tempInt %= 10;
			nums[3].guiTexture.texture = textures[tempInt];
		}
		
		if(level.gems >= 100){
			tempInt =Mathf.FloorToInt(level.gems/100);
			tempInt %= 10;
			nums[2].guiTexture.texture = textures[tempInt];
		}

		if(level.gems >= 10){
			tempInt =Mathf.FloorToInt(level.gems/10);
			tempInt %= 10;
			nums[1].guiTexture.texture = textures[tempInt];
		}
		
		// With 0 gems no place is written at all.
		if(level.gems >= 1){
			tempInt = level.gems %10;
			nums[0].guiTexture.texture = textures[tempInt];
		}
	}

}
