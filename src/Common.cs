/*
 * Static 2D math helpers: angles and points on a circle in degrees, a per-step move toward a
 * target, and the world size of the main camera's view.
 */
using UnityEngine;

public class Common : MonoBehaviour {
	
	public static float GetAngleInXY(Vector3 current,Vector3 target) {
        if (current == target) {
            return 0f;
        }
 
        float dx = target.x - current.x;
        float dy = target.y - current.y;
        // The result is in degrees, from -180 to 180; for example, (0,0) to (0,1) gives 90.
        float degree = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
 
        return degree;
	}
	
	public static Vector2 GetPosToCenter(float degree,float radius){
		Vector2 result = new Vector2(Mathf.Cos(degree * Mathf.Deg2Rad),Mathf.Sin(degree * Mathf.Deg2Rad)) * radius;
		return result;
	}
	
	public static Vector2 MoveTo(Vector2 current,Vector2 target,float speed){
		Vector2 moveSpeedDyn = new Vector2(speed,speed);
		
		// f is |dx|/|dy|. The axis with the longer distance moves at full speed and the other in
		// proportion, so both arrive together. Example: dx 4, dy 2 and speed 1 give f 2 and a y
		// step of 0.5. If dy is 0, f is infinite and the y step is 0.
		float f = Mathf.Abs(target.x - current.x) / Mathf.Abs(target.y - current.y);
		
		if(f > 1){
			moveSpeedDyn.y = speed / f;
		}
		else if(f < 1){
			moveSpeedDyn.x = speed * f;
		}
		
		float xx = Mathf.MoveTowards(current.x,target.x,moveSpeedDyn.x);
		float yy = Mathf.MoveTowards(current.y,target.y,moveSpeedDyn.y);
		return new Vector2(xx,yy);
	}
	
	public static Vector2 GetwScreenSize(){
		Camera cmr = Camera.mainCamera;
		// The top-left and bottom-right screen corners mapped to world space; their differences
		// are the visible width and height.
		Vector2 p1 = cmr.ScreenToWorldPoint(new Vector2(0,Screen.height));
		Vector2 p2 = cmr.ScreenToWorldPoint(new Vector2(Screen.width,0));
		float w = Mathf.Abs(p2.x - p1.x);
		float h = Mathf.Abs(p2.y - p1.y);
		return new Vector2(w,h);
	}
}
