/*
 * Runs a short scene. The hero is pushed down to the screen bottom while this object floats up
 * from just below the screen to its middle, dimming the camera's light. After 1.5 seconds there,
 * it removes itself, and the light is put back on destruction.
 */
using UnityEngine;

public class SkillMusician : MonoBehaviour {
	
	private enum BePlayingState                      //	伴奏师状态类型
	{
		ToMiddle=0,
		ToTop=1,
		ToDown=2,
		Stay=3
	}
	private BePlayingState state;                    //	弹琴状态
	private float tempTime;                          //	存储时间点
	[HideInInspector]
	public Vector2 moveSpeed=Vector2.zero;           //	在空中飘动的速度
	private Transform tsfm;                          //	自身的Transform组件
	
	/// <summary>
	/// Holds the camera light's starting intensity, which is read in Start and restored on
	/// destruction.
	/// </summary>
	private float lightIntensity=0.4f;               //	主摄像机亮度实时存储
	
	
	void Start () {
		tsfm=transform;
		// Gives the world point at the bottom centre of the screen.
		Vector2 downLine=Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width*0.5f,0f));   
		// Placed half its own height below the bottom edge, so it starts just out of view.
		tsfm.position=new Vector3(0f,downLine.y-tsfm.lossyScale.y*0.5f,tsfm.position.z);    
		state=BePlayingState.ToDown;
		lightIntensity=Camera.mainCamera.gameObject.light.intensity;
		
		// Stops at the first child with no particle emitter. Each emitter before that gains the
		// hero's speed upward, so its particles keep pace.
		for(int i=0;i<tsfm.childCount;i++){                 //这个for是给自身子对象粒子跟随的锋镝的速度
			Transform temp=tsfm.GetChild(i);
			if(temp.particleEmitter==null)break;
			temp.particleEmitter.worldVelocity+=new Vector3(0,Hero.hero.moveSpeed,0.1f);
		}
	}
	
	void Update () {
		
		// This runs in every state, including Stay, so the object keeps pace with the hero's
		// climb.
		tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime,Space.World);          //跟随主角移动
		switch(state){
		case BePlayingState.ToDown:
			// Moving the hero down at its own speed cancels the climb the hero gets elsewhere, so
			// on screen it drops.
			Hero.hero.tsfm.Translate(Vector3.down*Hero.hero.moveSpeed*Time.deltaTime,Space.World);    //主角继续下降
			if(Hero.hero.tsfm.position.y<=Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).y){
				state=BePlayingState.ToMiddle;    //主角降到底了，伴奏师继续往前
			}
			tsfm.Translate(moveSpeed*Time.deltaTime,Space.World);                         //伴奏师在空中飘动的速度
			break;
		case BePlayingState.ToMiddle:
			tsfm.Translate(moveSpeed*Time.deltaTime,Space.World);                         //伴奏师在空中飘动的速度
			// Reaching the world height of the screen centre ends the float and starts the 1.5
			// second timer.
			if(tsfm.position.y>Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height*0.5f)).y){
				state=BePlayingState.Stay;                      //如果伴奏师到位，停留
				tempTime=Time.time;                                           //开始计时
			}
			// Dims at 0.2 per second down to 20% of the start. For example, 0.4 stops once at or
			// below 0.08, after about 1.6 seconds, unless the middle is reached first.
			if(Camera.mainCamera.gameObject.light.intensity>lightIntensity*0.2f){
				Camera.mainCamera.gameObject.light.intensity-=0.2f*Time.deltaTime;   //相机暗下来
			}
			break;
		case BePlayingState.Stay:
			if(Time.time-tempTime>1.5f){                                //计时用完，伴奏师自身删除
				Destroy(gameObject);
			}
			break;
		case BePlayingState.ToTop:
			tsfm.Translate(moveSpeed*Time.deltaTime,Space.World);                         //伴奏师在空中飘动的速度
			if(tsfm.position.y>Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y){
				Destroy(gameObject);                                        //伴奏师走出屏幕，伴奏师自身删除，完成整个过程
			}
			// Brightens at 0.2 per second back toward the starting intensity.
			if(Camera.mainCamera.gameObject.light.intensity<lightIntensity){
				Camera.mainCamera.gameObject.light.intensity+=0.2f*Time.deltaTime;//相机亮度恢复
			}
			break;
		}
	}
	
	void OnDestroy(){
		if(Application.isLoadingLevel)return;
		// Puts back the exact starting intensity, however far the dimming got.
		Camera.mainCamera.gameObject.light.intensity=lightIntensity;
	}
}
