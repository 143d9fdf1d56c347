/*
 * Remove calls GameLoad on the title object's TitleScreenController.
 */
using UnityEngine;

public class closeShopTest : MonoBehaviour {
	
	public void Remove(){
		((TitleScreenController)GameObject.FindGameObjectWithTag("title").GetComponent(typeof(TitleScreenController))).GameLoad();
	}
}
