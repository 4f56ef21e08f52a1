/*
 * Runs the main menu through Unity's immediate-mode GUI. Start caches the screen size, loads
 * button images into the GUIStyles, lays out every rectangle as a fraction of the screen and reads
 * the saved scores. OnGUI redraws the background on every pass, then shows one open dialog, info
 * before settings before high score, or else the menu, whose buttons load scenes, open a store
 * page or raise the exit prompt. Update lets Escape close a dialog or toggle that prompt. The
 * static sound flag and Race_Mode hold the player's choices beyond any one instance.
 */
using UnityEngine;

using System;

public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Static, so the choice outlives this component across scene loads; OnGUI writes it from the
	/// sound toggle and checks it before each click sound.
	/// </summary>
	[NonSerialized]
		public static bool IS_Sound_On = true;
	/// <summary>
	/// Cleared after the first ad load in Start; being static, returning to the menu later in the
	/// same run loads no further ad.
	/// </summary>
	[NonSerialized]
		public static bool isMenuAds = true;
	
	public GUIStyle mPlayStyle;
	public GUIStyle mAmbulancesStyle;
	public GUIStyle mMoreStyle;
	public GUIStyle mInfoStyle;
	public GUIStyle mSettingStyle;
	public GUIStyle HighScoreStyle;
	public GUIStyle mSoundStyle;
	public GUIStyle YesButtonStyle;
	public GUIStyle NoButtonStyle;
    public GUIStyle OkButtonStyle;
	
	public GUIStyle mTextFontStyle;
	public GUIStyle CurrentFundsStyle;
	

	/// <summary>
	/// IS_Exit is flipped by Escape, IS_Info, IS_Setting and Is_HighScore by buttons, and
	/// IS_Loading by Play; OnGUI reads them to choose what to draw.
	/// </summary>
	private bool IS_Exit;
	private bool IS_Info;
    private bool IS_Setting;
	private bool IS_Loading;
	


	Rect CashRect;
	Rect PlayRect;
	Rect AmbulanceRect;
	Rect MoreRect ;
	Rect InfoRect ;
	Rect SettingRect ;
	Rect HighScoreRect ;
	
	
	Rect TitleRect;
	Rect AmboRect;
	Rect SoundRect;
	Rect LoadingRect;
	
	
	/// <summary>
	/// Cached in Start; every Rect is built once from these, so layout follows the resolution at
	/// start-up. Most heights scale with w to keep the images' proportions, e.g. at w = 1280 a menu
	/// button is about 294 by 81 pixels.
	/// </summary>
	private int w;
	private int h;
	
	public Texture BgTexture;
	public Texture TitleTexture;
	public Texture SoundOnTexture;
	public Texture SoundOffTexture;
	public Texture LoadingTexture;
	public Texture ExitDialogTexture;
	public Texture CashTexture;
	
	Rect ExitDialogRect;
	Rect NoButtonRect;
	Rect YesButtonRect;
	
	private AudioClip mAudioClip;
	private AudioSource mAudioSource;

	public Texture MenuBgTexture;
	public Texture AmbulanceTexture;
	
	Rect MenuBgRect;
	Rect EarnedMoneyRect;
	
	public Texture InfoDialogTexture;
	public Texture SettingDialogTexture;
    public Texture HighScoreDialogTexture;
	
	Rect InfoDialogRect;
	
	public GUIStyle mInfoFontStyle;
	public GUIStyle BackStyle;
    
    public GUIStyle mTildStyle;
	public GUIStyle mSteeringStyle;
    /// <summary>
    /// Held as object and cast to Texture only when drawn in showSettingDialog.
    /// </summary>
    private object Steering_Active_Texture;
	private object Tilt_Active_Texture;
	
	
	Rect InfoFontRect;	
	Rect BackRect;
	Rect LivesSaveRect;
	
	
	private bool Is_HighScore;
	Rect SettingDialogRect;
	
	/// <summary>
	/// Either "Steering" or "Tilt", set by the settings dialog and compared by string value.
	/// </summary>
	[NonSerialized]
	public static string Race_Mode = "Steering";
	
	
	/// <summary>
	/// Overwritten from PlayerPrefs in Start, so a value set in the Inspector is replaced.
	/// </summary>
	public int maximum_lives_saved;

	
	public int lives_saved;
	
	public Font mTextFont;
		
	public Font mDigitalFont;
	public Font mInfoTextFont;
	
	
	// Use this for initialization
	void Start () {
		
		setApplicationStartPreferences();
		
		if(isMenuAds)
		{
			loadDisplayAd();
			isMenuAds = false;
		}
		
		
	      w = Screen.width;
	      h = Screen.height;
	
		IS_Exit = false;
		
		IS_Info = false;
		IS_Loading = false;
		
		MenuBgTexture = (Texture) Resources.Load("menu_bg");
		CashTexture = (Texture) Resources.Load("cash");
		
		
		
		// Each style gets its resting image in normal and its highlighted image in hover.
		mPlayStyle.normal.background = (Texture2D)Resources.Load("play");
		mPlayStyle.hover.background = (Texture2D) Resources.Load("play_hov");
		
		mAmbulancesStyle.normal.background = (Texture2D)Resources.Load("ambulance");
		mAmbulancesStyle.hover.background = (Texture2D) Resources.Load("ambulance_hov");
		
		mMoreStyle.normal.background = (Texture2D)Resources.Load("more");
		mMoreStyle.hover.background = (Texture2D) Resources.Load("more_hov");
		
		mInfoStyle.normal.background = (Texture2D)Resources.Load("info");
		mInfoStyle.hover.background = (Texture2D) Resources.Load("info_hov");
		
		mSettingStyle.normal.background = (Texture2D)Resources.Load("setting");
		mSettingStyle.hover.background = (Texture2D) Resources.Load("setting_hov");
		
		HighScoreStyle.normal.background = (Texture2D)Resources.Load("high_score");
		HighScoreStyle.hover.background = (Texture2D) Resources.Load("high_score_hov");
		
		BgTexture = (Texture) Resources.Load("bg");
		TitleTexture = (Texture) Resources.Load("title");
		SoundOffTexture =  (Texture)Resources.Load("soundoff");
		SoundOnTexture = (Texture)Resources.Load("soundon");
		
		// These images are covered on each pass by SoundOnTexture or SoundOffTexture drawn over
		// SoundRect, so the visible icon follows IS_Sound_On.
		mSoundStyle.normal.background = (Texture2D)Resources.Load("soundoff");
		mSoundStyle.hover.background = (Texture2D) Resources.Load("soundon");
		
		BackStyle.normal.background = (Texture2D)Resources.Load("back_btn");
		BackStyle.hover.background = (Texture2D) Resources.Load("back_btn-hover");
		
		ExitDialogTexture = (Texture)Resources.Load("bg_exit");
		YesButtonStyle.normal.background = (Texture2D) Resources.Load("yes");
		YesButtonStyle.hover.background = (Texture2D) Resources.Load("yes_hov");
		
		NoButtonStyle.normal.background = (Texture2D) Resources.Load("no");
		NoButtonStyle.hover.background = (Texture2D) Resources.Load("no_hov");
		
		LoadingTexture = (Texture) Resources.Load("loading1");
		
		OkButtonStyle.normal.background = (Texture2D) Resources.Load("ok");
		OkButtonStyle.hover.background = (Texture2D) Resources.Load("ok_hov");
		
		AmbulanceTexture = (Texture) Resources.Load("ambo");
		InfoDialogTexture = (Texture) Resources.Load("help");
		SettingDialogTexture = (Texture) Resources.Load("setting_dialougbox");
		HighScoreDialogTexture = (Texture) Resources.Load("high_score_dialog");
		
		mSteeringStyle.normal.background = (Texture2D)Resources.Load("steering_normal");
		mTildStyle.normal.background = (Texture2D)Resources.Load("tilt_normal");
		
		Steering_Active_Texture = Resources.Load("steering_active");
		Tilt_Active_Texture = Resources.Load("tilt_active");
		
		// Formats the help text; mTextFontStyle and CurrentFundsStyle are set up the same way
		// further down.
		mInfoFontStyle.font = mInfoTextFont;
		mInfoFontStyle.fontSize = 20;
		mInfoFontStyle.fontStyle = FontStyle.Bold;
		mInfoFontStyle.normal.textColor = Color.yellow;
		
		MenuBgRect = new Rect(w * 0.65f, h * 0.07f, w * 0.3f,w * 0.45f);
		CashRect = new Rect(w * 0.683f,(float)h * 0.0f ,w * 0.23f,w * 0.0635f);
		EarnedMoneyRect = new Rect(w * 0.7f,h * 0.0034f ,w * 0.23f,w * 0.0635f);
		PlayRect = new Rect(w * 0.685f,h * 0.18f ,w * 0.23f,w * 0.0635f);
		AmbulanceRect = new Rect(w * 0.685f,h * 0.3f,w * 0.23f,w * 0.0635f);
		MoreRect = new Rect(w * 0.685f, h * 0.42f ,w * 0.23f,w * 0.0635f);
		InfoRect = new Rect(w * 0.685f, h * 0.54f ,w * 0.23f,w * 0.0635f);
		SettingRect = new Rect(w * 0.685f, h * 0.66f ,w * 0.23f,w * 0.0635f);
		HighScoreRect = new Rect(w * 0.683f, h * 0.81f ,w * 0.23f,w * 0.08f);
		LivesSaveRect = new Rect(w * 0.28f, h * 0.41f ,w * 0.3f,w * 0.3f);
		
		SoundRect = new Rect(w * 0.02f, h * 0.85f ,w * 0.08f,w * 0.08f);
		TitleRect = new Rect(w * 0.01f,h * 0.06f,w * 0.55f,w * 0.15f);
		AmboRect =  new Rect(w * 0.42f, h * 0.45f, w * 0.44f,w * 0.3f);
		
		InfoDialogRect = new Rect(w * 0.19f, h * 0.08f ,w * 0.64f,w * 0.55f);
		SettingDialogRect = new Rect(w * 0.19f, h * 0.08f ,w * 0.64f,w * 0.45f);
		
		InfoFontRect = new Rect(w * 0.24f, h * 0.27f ,w * 0.6f,w * 0.55f);
		ExitDialogRect = new Rect(w * 0.2f, h * 0.25f ,w * 0.6f,w * 0.32f);
		BackRect = new Rect(w * 0.77f, h * 0.082f ,w * 0.06f,w * 0.04f);

		NoButtonRect = new Rect(w * 0.3f, h * 0.5f ,w * 0.13f,w * 0.08f);
		YesButtonRect = new Rect(w * 0.55f, h* 0.5f ,w * 0.13f,w * 0.08f);
		
		LoadingRect = new Rect(w * 0.05f, h* 0.42f ,w * 0.2f,w * 0.029f);
		
		
		mTextFontStyle.fontSize = 48;
		mTextFontStyle.font = mTextFont;
		mTextFontStyle.fontStyle = FontStyle.Bold;
		mTextFontStyle.normal.textColor = Color.yellow;
		
		// GetComponent returns null when this GameObject has no AudioSource, and the next line
		// would then throw; the click sounds elsewhere go through the audio shortcut to the
		// attached AudioSource.
		mAudioSource = (AudioSource) this.GetComponent(typeof(AudioSource));
		mAudioClip = (AudioClip) Resources.Load("menu_click");
		mAudioSource.clip = mAudioClip;
		mAudioSource.volume = 1;
		
		// Missing keys read as 0, so a first run shows zero lives.
		maximum_lives_saved = PlayerPrefs.GetInt("Maximum_Lives_Saved" ,0);
		
		lives_saved = PlayerPrefs.GetInt("Lives_Saved" ,0);
		
		CurrentFundsStyle.fontStyle = FontStyle.Bold;
		CurrentFundsStyle.font = mDigitalFont;
		CurrentFundsStyle.fontSize = 37;
		CurrentFundsStyle.alignment = TextAnchor.MiddleCenter;
		CurrentFundsStyle.normal.textColor = Color.yellow;
	}
	
	/**** To load all starting application Prefs*********************/
	 public virtual void  setApplicationStartPreferences (){
		
		PlayerPrefs.GetInt("PurchasedAmbulance",0);// Earlier Bought Ambulance 
		
		PlayerPrefs.GetInt("EarnedMoney",0);
		
	}
	
	
	/************* AD function ******************************************/
	
	public virtual void  onModuleFailedEvent (){
	 	// Retries by running the same ad calls again.
	 	loadDisplayAd();
	}
	
	/// <summary>
	/// Sets up a display ad, then calls loadAdToCache and loadAd in that order.
	/// </summary>
	public virtual void  loadDisplayAd (){
		AdController.initAdWithSectionId("YOUR_SECTION_ID",AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}
	
	/************* Ad function end ***************************************/
	
	// Update is called once per frame
	void Update () {
	
		
		// Escape first closes the info or settings dialog if either is open; only when neither is
		// open does it toggle the exit prompt.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(IS_Info == true || IS_Setting == true)
			{
				IS_Info = false;
				IS_Setting = false;	
			}
			else
			{
				IS_Exit = !IS_Exit;
			}
		}
	}
	
	
	public virtual void  OnGUI (){
		
		// Drawn first on every pass so everything after it stacks on top.
		GUI.DrawTexture(new Rect( 0,0,w,h), BgTexture);
		
		// Only one dialog shows at a time, and while any is open the menu and its buttons are
		// neither drawn nor clickable.
		if(IS_Info == true || IS_Setting == true || Is_HighScore == true)
		{
			if(IS_Info == true)
			{
				showInfoDialog();		
			}
			else if(IS_Setting == true)
			{
				showSettingDialog();		
			}
			else if(Is_HighScore == true)
			{
				showHighScoreDialog();		
			}
		}
		else
		{
				GUI.DrawTexture(MenuBgRect,MenuBgTexture );
				GUI.DrawTexture(CashRect,CashTexture );
				
				// Read from PlayerPrefs on every pass, so a changed balance shows at once; 250
				// displays as "$250".
				GUI.Label(EarnedMoneyRect,"$" + PlayerPrefs.GetInt("EarnedMoney"  ,0), CurrentFundsStyle); 
		
				GUI.DrawTexture(TitleRect,TitleTexture);
				GUI.DrawTexture(AmboRect,AmbulanceTexture);
				
				// GUI.Toggle returns the flipped state on a click, so assigning it back is what
				// changes the setting.
				IS_Sound_On = GUI.Toggle(SoundRect,IS_Sound_On,"",mSoundStyle );
			
				if(IS_Sound_On == true)
				{
					GUI.DrawTexture(SoundRect,SoundOnTexture);
				}
				else{
					GUI.DrawTexture(SoundRect,SoundOffTexture);
				}
			
				if(GUI.Button(PlayRect ,"",mPlayStyle ))
				{
					// Set before the scene load so the loading image is drawn at the end of this
					// same pass.
					IS_Loading = true;
				
					if(IS_Sound_On == true)
					{
						audio.PlayOneShot(mAudioClip,1);
					}
					
					Application.LoadLevel("main-sceen");
				
				}
				// Opens the ambulance scene with no click sound, unlike the other buttons.
				if(GUI.Button(AmbulanceRect ,"",mAmbulancesStyle ))
				{
					Application.LoadLevel("AmbulanceSelection");
				}
				if(GUI.Button(MoreRect ,"",mMoreStyle ))
				{
					if(IS_Sound_On == true)
					{
						audio.PlayOneShot(mAudioClip,1);
					}
					
					// Opens an external store search page.
					Application.OpenURL("https://play.google.com/store/search?q=TorbeRex&hl=en");
				}
				if(GUI.Button(InfoRect ,"",mInfoStyle ))
				{	
					if(IS_Sound_On == true)
					{
						audio.PlayOneShot(mAudioClip,1);
					}
					IS_Info = true;
				}
				if(GUI.Button(SettingRect ,"",mSettingStyle ))
				{
					IS_Setting = true;
				}
				if(GUI.Button(HighScoreRect ,"",HighScoreStyle ))
				{
					Is_HighScore = true;
				}
				// Drawn after the buttons, so the prompt sits above them on screen.
				if(IS_Exit == true)
				{
				    showExitDialog();
			    }
			
				if(IS_Loading == true)
				{
				   GUI.DrawTexture(LoadingRect ,LoadingTexture );      
				}
		}
	}
	
	
	
	public virtual void  showInfoDialog (){
		GUI.DrawTexture(InfoDialogRect ,InfoDialogTexture );
		
		// Newlines in the text break its lines; mInfoFontStyle gives it a 20-point bold yellow
		// font.
		GUI.Label(InfoFontRect ,
				"On play scene,You will see an accident happened at any location\nin a city which is also shown as a red circle blinking on mini\nmap placed at upper right corner of  the screen. Green circle on map shows\nthe location of ambulance in the city.\n\n " +
				"After few seconds you will see ambulance with controls,\nnow you have the task to drive ambulance at accident\nplace and pick the Injured person. When ambulance reaches\nat  accident place, injured person will be automatically \nmoved inside ambulance and now ambulance have \nto reach the hospital for medical treatment of injured\nperson.\n\nAfter picking injured person, hospital sign will be shown \n" +
				" on the mini map. You have limited time\nwhich is visible on the top left side of screen to accomplish your Mission.\n" +
				"\nYou will get $100 as a Cash Reward on completing every mission. \nEnhance your driving skills and save maximum lives you can."				
				,mInfoFontStyle); 
		
		
		// Closes the dialog using the No button image.
		if(GUI.Button(BackRect ,"", NoButtonStyle )) {
			IS_Info = false;
		}

	}
	
	public virtual void  showSettingDialog (){
		GUI.DrawTexture(SettingDialogRect ,SettingDialogTexture );
		
		// Each button sets Race_Mode; the active image is then drawn over whichever one matches,
		// so the current choice stays highlighted.
		if(GUI.Button(new Rect(w * 0.25f, h * 0.4f , w * 0.23f,w * 0.1f) ,"", mSteeringStyle))
		{
			Race_Mode = "Steering";
		}
		
		if(GUI.Button(new Rect(w * 0.5f, h * 0.4f , w * 0.23f,w * 0.1f) ,"",mTildStyle))
		{
			Race_Mode = "Tilt";
		}
		
		
		if(Race_Mode.Equals("Steering"))
		{
			GUI.DrawTexture(new Rect(w * 0.25f, h * 0.4f , w * 0.23f,w * 0.1f), (Texture)Steering_Active_Texture);
		}
		else
		{
			GUI.DrawTexture(new Rect(w * 0.5f, h * 0.4f , w * 0.23f,w * 0.1f), (Texture)Tilt_Active_Texture);
		}
		
		if(GUI.Button( BackRect,"",NoButtonStyle )) {
			IS_Setting = false;
		}

	}
    
    public virtual void  showHighScoreDialog (){
        GUI.DrawTexture(SettingDialogRect ,HighScoreDialogTexture );
        if(GUI.Button( BackRect,"",NoButtonStyle )) {
            Is_HighScore = false;
        }
		
		// Shows the counts read in Start; they are not reread while this menu stays open.
		GUI.Label(LivesSaveRect ,"Lives Saved : " + lives_saved +"\n\nMaximum Lives Saved : "+  maximum_lives_saved , mTextFontStyle); 
    }
	
	public virtual void  showExitDialog (){
		
		GUI.DrawTexture(ExitDialogRect ,ExitDialogTexture );
		
		// No hides the prompt; Yes plays the click and calls Application.Quit, which does nothing
		// in the editor.
		if(GUI.Button(NoButtonRect ,"",NoButtonStyle ))
		{
			if(IS_Sound_On == true)
			{
				audio.PlayOneShot(mAudioClip,1);
				
			}
			IS_Exit = false;
		}
		if(GUI.Button(YesButtonRect ,"",YesButtonStyle ))
		{
			
			if(IS_Sound_On == true)
			{
				audio.PlayOneShot(mAudioClip,1);
				
			}
					
				Application.Quit();
			
		}
	}
}
