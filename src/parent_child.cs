/*
 * Each frame counts the objects tagged fire; when the count changes, this object glides to their
 * average position plus OffsetY, and the FireHalo tint moves toward an orange whose alpha grows
 * with the count. The Light intensity tracks the fire count, and the AudioSource volume and pitch
 * follow it. With no fires the light fades and this object destroys itself.
 */
using UnityEngine;

public class parent_child : MonoBehaviour {
	//粒子系统发射器
	private int fireNum2;
	private GameObject[] fireTag;
	private int fireNum;
	//偏移
	public float OffsetY;
	//光源
	public float LI;
	//粒子移动时间
	private float MoveTime;
	//粒子是否开始移动
	private bool MoveFlag;
	//原本颜色
	private Color NowColor;
	//改变颜色
	private Color ChangeColor;
	private GameObject FireHalo;
	//父区域现在坐标
	private Vector3 NowPosi;
	//父区域移动的目的地
	private Vector3 MovePosi;
	//子区域坐标的平均
	private Vector3 AvePosi;

	//这是区域发射器
	void Start () {
		//开始时
		//初始化一些变量
		MoveTime=0;
		MoveFlag = false;
		FireHalo = GameObject.Find("FireHalo");
	}

	void Update () {
		//每一帧都找火的数量
		fireTag=GameObject.FindGameObjectsWithTag("fire");
		//火的数量
		fireNum=fireTag.Length;
		
		//火的数量改变时
		if(fireNum!=fireNum2){
			//重置平均值
			AvePosi = new Vector3(0,0,0);
			
			//一个个的算出子区域坐标的和
			for(int a = 0; a < fireNum; a ++){
				AvePosi = AvePosi + new Vector3(fireTag[a].transform.position.x,fireTag[a].transform.position.y,fireTag[a].transform.position.z);
			}
			
			//获取父区域坐标
			NowPosi = new Vector3(transform.position.x,transform.position.y,transform.position.z);
					
			//求父区域移动的目的地
			MovePosi = new Vector3(AvePosi.x/fireNum,AvePosi.y/fireNum+OffsetY,AvePosi.z/fireNum);
			
			if(FireHalo != null){
				NowColor = FireHalo.GetComponent<Renderer>().material.GetColor("_TintColor");
				// Alpha is one two-hundredth per fire, capped at 0.25, so 10 fires give 0.05 and
				// 50 or more fires give the cap.
				ChangeColor = new Color(1,0.25f,0,fireNum/200f);
				
				if(ChangeColor.a > 0.25f){
					ChangeColor = new Color(1,0.25f,0,0.25f);
				}
				Debug.Log("ChangeColor = " + ChangeColor);
			}
			
			//如火被隐藏，就不让子区域移动
			if(fireNum!=0){
				Debug.Log("fireNum = " + fireNum + "  fireNum2 = " + fireNum2);
				MoveFlag = true;
				MoveTime = 0;
			}else{
				MoveFlag = false;
			}
		}
		
		//MoveFlag为true时，父区域的gameobject开始移动
		if(MoveFlag){
			//到1秒时，MoveFlag为false 移动取消
			transform.position=Vector3.Lerp(NowPosi,MovePosi,MoveTime);
			
			// MoveTime is the Lerp fraction, so the glide and the colour fade finish about one
			// second after the last count change.
			MoveTime = Time.deltaTime+MoveTime;
			
			if(FireHalo != null){
				FireHalo.GetComponent<Renderer>().material.SetColor("_TintColor",Color.Lerp(NowColor,ChangeColor,MoveTime));
			}
			
			if(MoveTime > 1){
				MoveFlag = false;
			}
		}
		
		//光源
		if(fireNum!=0){
			//暗，亮
			if(LI<fireNum+1){
				LI=((Time.deltaTime))/2+LI;
				GetComponent<Light>().intensity=LI;
			}
			
			//亮，暗
			if(LI>fireNum+1){
				LI=LI-Time.deltaTime/1;
				GetComponent<Light>().intensity=LI;
			}

		}else{
			//亮，暗（为0时）
			LI=LI-Time.deltaTime/1;
			GetComponent<Light>().intensity=LI;

			if(LI < 0.01f){
				Destroy(gameObject,0);
			}
		}
		
		//改变声音大小(音频源)
		fireNum2 = fireNum;
		GetComponent<AudioSource>().volume=fireNum2*0.1f;
		GetComponent<AudioSource>().pitch=1+fireNum*0.05f;
		if(GetComponent<AudioSource>().pitch>2) GetComponent<AudioSource>().pitch=2; 
	}
}
