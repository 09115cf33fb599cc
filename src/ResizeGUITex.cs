/*
 * Rescales this object's GUITexture inset, and any GUIText offset and font size, once in Awake
 * from a 1024×768 design to the real screen size.
 */
using UnityEngine;

public class ResizeGUITex : MonoBehaviour {

	public int x1;
	public int y1;

	void Awake() {
		GUI.depth = 0;
		if(this.gameObject.name == "CarAccelerator"){
		// For "CarAccelerator" the scaled x is also shifted left by three quarters of the screen
		// width. On a 2048-wide screen, an inset x of 1000 becomes 2000 - 1536 = 464.
		guiTexture.pixelInset = new Rect(Mathf.RoundToInt(guiTexture.pixelInset.x*Screen.width/1024F - 0.75F*Screen.width),Mathf.RoundToInt(guiTexture.pixelInset.y*Screen.height/768F),Mathf.RoundToInt(guiTexture.pixelInset.width*Screen.width/1024F),Mathf.RoundToInt(guiTexture.pixelInset.height*Screen.height/768F));
				
			if (guiText) { 	
				guiText.pixelOffset = new Vector2(Mathf.RoundToInt(guiText.pixelOffset.x*Screen.width/1024F),Mathf.RoundToInt(guiText.pixelOffset.y*Screen.height/768F));
				// Font size follows the width ratio only.
				guiText.fontSize = Mathf.RoundToInt(guiText.fontSize*Screen.width/1024F);				
		}
		}else{
			guiTexture.pixelInset = new Rect(Mathf.RoundToInt(guiTexture.pixelInset.x*Screen.width/1024F),Mathf.RoundToInt(guiTexture.pixelInset.y*Screen.height/768F),Mathf.RoundToInt(guiTexture.pixelInset.width*Screen.width/1024F),Mathf.RoundToInt(guiTexture.pixelInset.height*Screen.height/768F));
			
			if (guiText) { 
				
			guiText.pixelOffset = new Vector2(Mathf.RoundToInt(guiText.pixelOffset.x*Screen.width/1024F),Mathf.RoundToInt(guiText.pixelOffset.y*Screen.height/768F));
			guiText.fontSize = Mathf.RoundToInt(guiText.fontSize*Screen.width/1024F);	
			}
		  }
	}
}
