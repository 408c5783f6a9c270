/*
 * Draws a text field, limited to 30 characters, over the screen area this object covers, using its
 * lossyScale as its world size.
 */
using UnityEngine;

public class EditUserName : MonoBehaviour 
{
	Rect rect;
	string stringToEdit=string.Empty;
	void Start () 
	{
		Vector2 leftTop=new Vector2(transform.position.x-transform.lossyScale.x*0.5f,transform.position.y+transform.lossyScale.y*0.5f);
		Vector2 rTop=Camera.mainCamera.WorldToScreenPoint(leftTop);
		Vector2 rightBottom=new Vector2(transform.position.x+transform.lossyScale.x*0.5f,transform.position.y-transform.lossyScale.y*0.5f);
		Vector2 rBottom=Camera.mainCamera.WorldToScreenPoint(rightBottom);
		
		float width=Mathf.Abs(rBottom.x-rTop.x);
		float height=Mathf.Abs(rBottom.y-rTop.y);
		
		// Screen points count y up from the bottom while GUI rects count down from the top, so the
		// top edge is Screen.height minus the projected top-left y.
		rect=new Rect(rTop.x,Screen.height-rTop.y,width,height);
	}
	
	void OnGUI () 
	{
		GUI.skin.textField.alignment=TextAnchor.MiddleLeft;
		GUI.skin.textField.fontSize=20;
		GUI.contentColor=Color.black;
    	stringToEdit=GUI.TextField(rect,stringToEdit,30);
	}
}
