/*
 * Draws the two countdown bars of a run and flags a crash when either runs out, keeping its state
 * in public static fields. OnGUI starts the life timer once Time.time passes
 * MiniMap.patient_focus_time and then redraws the shrinking bar on every call. While
 * MiniMap.IS_PICK_PATIENT holds, it starts the oxygen timer once and picks one of eleven cylinder
 * images from the seconds left. Start must run first, because the bar widths come from the w and h
 * it caches.
 */
using UnityEngine;

using System;

public class HealthBar : MonoBehaviour {
	
	[NonSerialized]
		public static int w;
[NonSerialized]
		public static int h;
	
	public Texture LifeBarGreenTexture;
	public Texture LifeBarRedTexture;
	
	
	[NonSerialized]
		public static float life_bar_timer;
	
	[NonSerialized]
		public static float life_bar_width,max_life_bar_width;
	/// <summary>
	/// Length of the life countdown in seconds; 180 gives three minutes.
	/// </summary>
	[NonSerialized]
	public static int max_life_bar_time = 180;
	[NonSerialized]
		public static int life_bar_timeLeft;
	[NonSerialized]
	public static float lifebar_change_factor;
	[NonSerialized]
	public static int start_timer;
	
	public Texture oxygin_bar_100;
	public Texture oxygin_bar_95;
	public Texture oxygin_bar_90;
	public Texture oxygin_bar_75;
	public Texture oxygin_bar_60;
	public Texture oxygin_bar_50;
	public Texture oxygin_bar_40;
	public Texture oxygin_bar_30;
	public Texture oxygin_bar_20;
	public Texture oxygin_bar_10;
	public Texture oxygin_bar_0;
	public Rect oxygen_cylender_Rect;
	[NonSerialized]
		public static int oxygin_bar_timer = 0;
	private int oxygin_bar_timeLeft;
	[NonSerialized]
		public static int max_oxygin_bar_timer = 30;
	[NonSerialized]
	public static bool IS_Cylinder_Time_Set = false;
	
	private bool Is_Focus_Happened_Once;
	
	// Use this for initialization
	void Start () {
		
		w = Screen.width;
		h = Screen.height;
        Is_Focus_Happened_Once = false;

		
		LifeBarGreenTexture = (Texture)Resources.Load ("green-bar");
		LifeBarRedTexture = (Texture)Resources.Load ("red-bar");
		oxygin_bar_100 = (Texture)Resources.Load ("oxygen_bar_100"); 
		oxygin_bar_95 = (Texture)Resources.Load ("oxygen_bar_95");
		oxygin_bar_90 = (Texture)Resources.Load ("oxygen_bar_90");
		oxygin_bar_75 = (Texture)Resources.Load ("oxygen_bar_75");
		oxygin_bar_60 = (Texture)Resources.Load ("oxygen_bar_60");
		oxygin_bar_50 = (Texture)Resources.Load ("oxygen_bar_50");
		oxygin_bar_40 = (Texture)Resources.Load ("oxygen_bar_40");
		oxygin_bar_30 = (Texture)Resources.Load ("oxygen_bar_30");
		oxygin_bar_20 = (Texture)Resources.Load ("oxygen_bar_20");
		oxygin_bar_10 = (Texture)Resources.Load ("oxygen_bar_10");
		oxygin_bar_0 = (Texture)Resources.Load ("oxygen_bar_0");
		oxygen_cylender_Rect = new Rect(w * 0.53f,h * 0.02f,w * 0.24f, w * 0.05f);
		
	}
	
	/// <summary>
	/// Sets a deadline 180 seconds ahead, fills the bar to 0.28 of screen width and derives the
	/// pixels lost per second: at w = 1000 the bar is 280 px and shrinks about 1.56 px each second.
	/// start_timer holds the whole seconds left, the mark LifeBar steps down from.
	/// </summary>
	public static void  adjustLifeBarTimer (){
		
		life_bar_timer = Time.time + max_life_bar_time;
		
		life_bar_width = w *0.28f;
		
		max_life_bar_width = life_bar_width;
		
		lifebar_change_factor = life_bar_width /max_life_bar_time;
		
		life_bar_timeLeft = (int)(life_bar_timer - Time.time );
		start_timer = life_bar_timeLeft;
	}
	
	
	public virtual void  LifeBar (){
		
		life_bar_timeLeft = (int)(life_bar_timer - Time.time );
		// At 125 seconds left, min is 2 and sec is 5.
		float min = Mathf.Floor(life_bar_timeLeft /60);	
		int sec = Mathf.RoundToInt(life_bar_timeLeft % 60);  
		
		// The bar shrinks only when the whole-second count has dropped by exactly one since the
		// last step, so repeated OnGUI calls within one second leave it unchanged.
		if(life_bar_timeLeft == (start_timer - 1) )
		{
			life_bar_width -= lifebar_change_factor;
			start_timer = life_bar_timeLeft;
		}
	
	
		// Red is drawn at full width first and green over it at the current width, so the exposed
		// red shows the time used.
		GUI.DrawTexture(new Rect (w * 0.15f,h*0.01f,max_life_bar_width , h * 0.07f), LifeBarRedTexture ); 
		GUI.DrawTexture(new Rect (w * 0.15f,h*0.01f,life_bar_width , h * 0.07f), LifeBarGreenTexture ); 
		
		
		// Both are at most zero once the count reaches zero or goes negative, so the crash is
		// flagged from then on.
		if(sec <= 0 && min <= 0)
		{
			PlayerCar_Script.IsCrashed = true;
		}
		
	}
	
	public virtual void  OnGUI (){
		
		// Is_Focus_Happened_Once keeps the timer from being reset on later calls; before the focus
		// time no life bar is drawn.
		if(Time.time > MiniMap.patient_focus_time && !Is_Focus_Happened_Once)
		{
			adjustLifeBarTimer();
             Is_Focus_Happened_Once = true;
		}
       	if(Is_Focus_Happened_Once)
			LifeBar();
			
		if(MiniMap.IS_PICK_PATIENT){
			
			// The deadline is set on the first call after pickup, truncated to whole seconds;
			// clearing the flag in the else branch lets the next pickup start a fresh count.
			if(!IS_Cylinder_Time_Set){
				oxygin_bar_timer = (int)(Time.time + max_oxygin_bar_timer);
				IS_Cylinder_Time_Set = true;
			}
			
			showOxygenBar();
			
		}else{
			IS_Cylinder_Time_Set = false;
		}	
	}
	
	public virtual void  showOxygenBar (){
		
		
		oxygin_bar_timeLeft = (int)(oxygin_bar_timer - Time.time);
		int sec =	Mathf.RoundToInt(oxygin_bar_timeLeft % 60);  
		
		
		
		// Thresholds are integer percentages of max_oxygin_bar_timer; at 30 they are 28, 27, 22,
		// 18, 15, 12, 9, 6, 3 and 0, so 29 or more seconds shows the full image, 23 to 27 the 90
		// image, 3 to 6 the 20 image, 1 or 2 the 10 image, 0 the empty one, and a negative count
		// draws nothing.
		if(oxygin_bar_timeLeft > max_oxygin_bar_timer * 95 / 100)
		{
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_100 );
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 95 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 90 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_95 );
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 90 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 75 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_90 );
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 75 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 60 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_75 );
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 60 / 100 && oxygin_bar_timeLeft >max_oxygin_bar_timer * 50 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_60);
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 50 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 40 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect,oxygin_bar_50 );
		}
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 40 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 30 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_40);
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 30 / 100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 20 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_30);
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 20 / 100 && oxygin_bar_timeLeft >= max_oxygin_bar_timer *10 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_20);
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 10 /100 && oxygin_bar_timeLeft > max_oxygin_bar_timer * 3 / 100){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_10);
        }
        else if (oxygin_bar_timeLeft <= max_oxygin_bar_timer * 3 /100 && oxygin_bar_timeLeft >= 0){
            GUI.DrawTexture(oxygen_cylender_Rect, oxygin_bar_0);
        }
		
		
		// The crash is flagged while the whole-second count equals 0.
		if(oxygin_bar_timeLeft == 0)
		{
			PlayerCar_Script.IsCrashed = true;
		}
	}
	
	
}
