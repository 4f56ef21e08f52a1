/*
 * Runs a vehicle selection and upgrade screen on Unity's immediate-mode GUI. Start sizes every
 * rectangle as a fraction of the screen, loads textures from Resources and collects the vehicles
 * tagged "Player". Each frame, Update shows only the vehicle at ambulance_index, moves this object
 * sideways while it faces that vehicle so it circles it, and flashes the vehicle's lights. OnGUI
 * draws the funds read from PlayerPrefs "EarnedMoney" and either the four upgrade bars or a lock
 * and buy button. The action field then picks which dialog is drawn on top, and a confirmed
 * purchase subtracts the price and increments a per-attribute PlayerPrefs counter that sets each
 * bar's length and next price.
 */
using UnityEngine;
public class AmbulanceSelection  : MonoBehaviour {
    public GUIStyle navLeftStyle;
    public GUIStyle navRightStyle;
    public GUIStyle navSelectStyle;							//2nd Page
    public GUIStyle BuyStyle;
	public GUIStyle CurrentFundsStyle;
	public GUIStyle PlusSignStyle;
	public GUIStyle mTextFontStyle;
	
	public GUIStyle YesStyle;
	public GUIStyle NoStyle;
	public GUIStyle OkStyle;
	
	public GUIStyle DialogFontStyle;
	
	public Texture2D AmbulanceBannerTexture;
	public Texture2D CashTexture;
	public Texture2D NameTexture;
	public Texture2D PriceTexture;
	public Texture2D GripTexture;
	public Texture2D SpeedTexture;
	public Texture2D AccelerationTexture;
	public Texture2D BrakeTexture;
	public Texture2D LockTexture;
	public Texture2D LightRedBarTexture;
	public Texture2D DarkRedBarTexture;
	public Texture2D PurchaseDialogTexture;
	public Texture2D SuccessDialogTexture;
	public Texture2D InsufficientDialogTexture;
	public Texture2D AmublanceAttributeBGTexture;
	
	private Rect BannerRect;
	private Rect CashRect;
	private Rect navLeftRect;
    private Rect navRightRect;
    private Rect navSelectRect;									//2nd Page
    private Rect BuyRect;
    private Rect NameRect;
    private Rect PriceRect;
    private Rect LockRect;
	private Rect GripRect;
	private Rect SpeedRect;
	private Rect AccelerationRect;
	private Rect BrakeRect;
	
	private Rect GripPlusRect;
	private Rect SpeedPlusRect;
	private Rect AccelerationPlusRect;
	private Rect BrakePlusRect;
	
	private Rect BuyDialogRect;
	
	private Rect CurrentFundsRect;
	
	private Rect PurchaseAmbulanceLabelRect;
	
	private GameObject Middle_Light;
	private GameObject Side_Light;
	
	/// <summary>
	/// Start replaces this with every object tagged "Player", so anything assigned in the inspector
	/// is discarded.
	/// </summary>
	public UnityScript.Lang.Array Ambulances = new UnityScript.Lang.Array(typeof(GameObject));
	
	private GameObject Current_Ambulance;
	/// <summary>
	/// Frame counter for the light flashing; it runs from 0 to 61 and then wraps to 0.
	/// </summary>
	private int light_index=0;
	/// <summary>
	/// Index into Ambulances of the vehicle that is shown; it is also the value stored as
	/// "PurchasedAmbulance" when a purchase succeeds.
	/// </summary>
	private int ambulance_index =0;
	
	/// <summary>
	/// Screen size captured once in Start; the rectangles are not recomputed if the resolution
	/// changes later.
	/// </summary>
	private int w;
	private int h;
	
	/// <summary>
	/// Used as units per second for the sideways camera move and, tripled, as degrees per second
	/// for the selector spin.
	/// </summary>
	private int speed=6;
	/// <summary>
	/// Small state machine for the dialogs: Normal, PurchaseAmbulance (confirm), PurchaseError (not
	/// enough money) and PurchaseSuccess; OnGUI reads it every frame.
	/// </summary>
	private AmbulanceAction action =AmbulanceAction.Normal;
	
	private int ambulance_purchase_money_required=0;
	
	/// <summary>
	/// Pending purchase: the item label shown in the dialog, the PlayerPrefs counter key to
	/// increment and the price to charge; a plus button sets all three together.
	/// </summary>
	private string item="";
	/// <summary>
	/// Scratch price shared by the four bar methods; each one overwrites it, so it carries no
	/// meaning between them.
	/// </summary>
	private int purchase_amount=0;
	private int purchase_price=0;
	private string purchase_action="";
	
	private Rect GripDarkRedBarRect;
	private Rect GripLightRedBarRect;
	private Rect GripTitleBGRect;
	private Rect GripTitleRect;
	private Rect GripPurchaseAmountRect;
	
	private Rect SpeedDarkRedBarRect;
	private Rect SpeedLightRedBarRect;
	private Rect SpeedTitleBGRect;
	private Rect SpeedTitleRect;
	private Rect SpeedPurchaseAmountRect;
	
	private Rect AccelDarkRedBarRect;
	private Rect AccelLightRedBarRect;
	private Rect AccelTitleBGRect;
	private Rect AccelTitleRect;
	private Rect AccelPurchaseAmountRect;
	
	private Rect BrakeDarkRedBarRect;
	private Rect BrakeLightRedBarRect;
	private Rect BrakeTitleBGRect;
	private Rect BrakeTitleRect;
	private Rect BrakePurchaseAmountRect;
	
	public Font mTextFont;
	public Font mDigitalFont;

	/// <summary>
	/// Bar end positions as fractions of screen width, rising by 0.034 per upgrade level; with w =
	/// 1000, level one_case ends the dark bar at 134 px and fifth_case at 270 px, the full light
	/// bar width.
	/// </summary>
	private float zero_case_width = 0.100f; 
	private float one_case_width = 0.134f; 
	private float two_case_width = 0.168f; 
	private float three_case_width = 0.202f; 
	private float fourth_case_width = 0.236f;
	private float fifth_case_width = 0.270f;
	
	// Use this for initialization
	public virtual void  Start (){
		// Every layout rectangle below depends on these two values, so they must be read before
		// any Rect is built.
		w =Screen.width;
		h = Screen.height;


        action = AmbulanceAction.Normal;
 
 // Rect arguments are x, y, width and height, all scaled from w and h so the layout stretches with
 // the screen.
 BannerRect = new Rect(0,h*0.02f,w,h*0.1f);
		CashRect = new Rect(w*0.8f,h*0.13f,w*0.2f,h*0.08f);
        navLeftRect = new Rect(w * 0.05f, h * 0.85f, w * 0.16f, h * 0.14f);
        navRightRect = new Rect(w * 0.83f, h * 0.85f, w * 0.16f, h * 0.14f);
        navSelectRect = new Rect(w * 0.75f, h * 0.6f, w * 0.25f, h * 0.15f);				//2nd Page
        BuyRect = new Rect(w * 0.38f, h * 0.85f, w * 0.25f, h * 0.15f);
        CurrentFundsRect = new Rect(w * 0.91f, h * 0.147f, w * 0.09f, h * 0.1f);
        NameRect = new Rect(w * 0.4f, 0f, w * 0.16f, h * 0.1f);
        PriceRect = new Rect(w * 0.83f, h * 0.35f, w * 0.18f, h * 0.12f);
        LockRect = new Rect(w * 0.85f, h * 0.22f, w * 0.13f, h * 0.15f);

        GripRect = new Rect(w*0.02f,h*0.05f,w*0.1f,h*0.08f);		
		SpeedRect = new Rect(w*0.02f,h*0.2f,w*0.1f,h*0.08f);
		AccelerationRect = new Rect(w*0.02f,h*0.35f,w*0.1f,h*0.08f);
		BrakeRect = new Rect(w*0.02f,h*0.5f,w*0.1f,h*0.08f);
		
		// The dark and light bars start identical; the bar methods later shrink only the dark
		// bar's xMax to show the current level over the full light bar.
		GripDarkRedBarRect = new Rect(0,h*0.150f,w*0.27f,h*0.07f);
		GripLightRedBarRect = new Rect(0,h*0.150f,w*0.27f,h*0.07f);
		// Title backgrounds use zero_case_width, matching the shortest dark bar length.
		GripTitleBGRect = new Rect(0,h*0.100f,w*this.zero_case_width,h*0.07f);
		GripTitleRect = new Rect(w*0.01f,h*0.11f,w*0.1f,h*0.07f);
		GripPurchaseAmountRect = new Rect(w*0.01f,h*0.163f,w*0.1f,h*0.07f);
		
		SpeedDarkRedBarRect = new Rect(0,h*0.270f,w*0.27f,h*0.07f);
		SpeedLightRedBarRect = new Rect(0,h*0.270f,w*0.27f,h*0.07f);
		SpeedTitleBGRect = new Rect(0,h*0.220f,w*this.zero_case_width,h*0.07f);
		SpeedTitleRect = new Rect(w*0.01f,h*0.23f,w*0.1f,h*0.07f);
		SpeedPurchaseAmountRect = new Rect(w*0.01f,h*0.285f,w*0.1f,h*0.07f);
		
		AccelDarkRedBarRect = new Rect(0,h*0.390f,w*0.27f,h*0.07f);
		AccelLightRedBarRect = new Rect(0,h*0.390f,w*0.27f,h*0.07f);
		AccelTitleBGRect = new Rect(0,h*0.340f,w*this.zero_case_width,h*0.07f);
		AccelTitleRect = new Rect(w*0.01f,h*0.35f,w*0.1f,h*0.07f);		
		AccelPurchaseAmountRect = new Rect(w*0.01f,h*0.404f,w*this.zero_case_width,h*0.07f);
		
		BrakeDarkRedBarRect = new Rect(0,h*0.510f,w*0.27f,h*0.07f);
		BrakeLightRedBarRect = new Rect(0,h*0.510f,w*0.27f,h*0.07f);
		BrakeTitleBGRect = new Rect(0,h*0.460f,w*this.zero_case_width,h*0.07f);
		BrakeTitleRect = new Rect(w*0.01f,h*0.47f,w*0.1f,h*0.07f);		
		BrakePurchaseAmountRect = new Rect(w*0.01f,h*0.524f,w*this.zero_case_width,h*0.07f);

		// Plus buttons sit at x = 0.265 w, just inside the 0.27 w end of the full bar.
		GripPlusRect = new Rect(w*0.265f,h*0.160f,w*0.04f,h*0.05f);
		SpeedPlusRect = new Rect(w*0.265f,h*0.280f,w*0.04f,h*0.05f);
		AccelerationPlusRect = new Rect(w*0.265f,h*0.400f,w*0.04f,h*0.05f);
		BrakePlusRect = new Rect(w*0.265f,h*0.520f,w*0.04f,h*0.05f);
		 
		BuyDialogRect = new Rect(w*0.2f,h*0.15f,w*0.6f,h*0.6f);
		PurchaseAmbulanceLabelRect = new Rect(w*0.28f,h*0.35f,w*0.15f,h*0.25f);
		
		// These loads overwrite any textures assigned in the inspector; the string is a path
		// relative to a Resources folder.
		AmbulanceBannerTexture = (Texture2D)Resources.Load("banner");
		CashTexture = (Texture2D)Resources.Load("cash");
		// Only the normal and hover backgrounds are set; each style must already exist as a
		// serialized field for these writes to take effect.
		navLeftStyle.normal.background = (Texture2D)Resources.Load("left-nav-normal");
		navLeftStyle.hover.background = (Texture2D)Resources.Load("left-nav-hover");
		navRightStyle.normal.background = (Texture2D)Resources.Load("right-nav-normal");
		navRightStyle.hover.background = (Texture2D)Resources.Load("right-nav-hover");
		navSelectStyle.normal.background = (Texture2D)Resources.Load("select");
		navSelectStyle.hover.background = (Texture2D)Resources.Load("select_hov");
		BuyStyle.normal.background = (Texture2D)Resources.Load("buy");
		BuyStyle.hover.background = (Texture2D)Resources.Load("buy_hov");
		
		PlusSignStyle.normal.background = (Texture2D)Resources.Load("plus-btn-normal");
		PlusSignStyle.hover.background = (Texture2D)Resources.Load("plus-btn-normal");
		
		PurchaseDialogTexture =(Texture2D)Resources.Load("purchase");
		
		YesStyle.normal.background = (Texture2D)Resources.Load("yes");
		YesStyle.hover.background = (Texture2D)Resources.Load("yes_hov");
		NoStyle.normal.background = (Texture2D)Resources.Load("no");
		NoStyle.hover.background = (Texture2D)Resources.Load("no_hov");
		OkStyle.normal.background = (Texture2D)Resources.Load("ok");
		OkStyle.hover.background = (Texture2D)Resources.Load("ok_hov");

		
		GripTexture = (Texture2D)Resources.Load("grip");
		SpeedTexture = (Texture2D)Resources.Load("speed");
		AccelerationTexture = (Texture2D)Resources.Load("acceleration");
		BrakeTexture = (Texture2D)Resources.Load("brake");
		PriceTexture = (Texture2D)Resources.Load("price_in_dollar");
		LockTexture =(Texture2D)Resources.Load("lock");
		 
		// Order follows what FindGameObjectsWithTag returns, and that order decides which vehicle
		// index 0 refers to.
		Ambulances = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag("Player"));
		
		LightRedBarTexture = (Texture2D)Resources.Load("light-red-bar");
		DarkRedBarTexture = (Texture2D)Resources.Load("dark-red-bar");
		SuccessDialogTexture = (Texture2D)Resources.Load("purchase sucessfully");
		InsufficientDialogTexture = (Texture2D)Resources.Load("InSufficient_Funds");
		AmublanceAttributeBGTexture = (Texture2D)Resources.Load("attribute_bar");
		 
		// Funds and prices share this style, so changing it changes both the header amount and the
		// per-bar price labels.
		CurrentFundsStyle.font = this.mDigitalFont;
		CurrentFundsStyle.fontSize =30;
		CurrentFundsStyle.fontStyle = FontStyle.Bold;
		CurrentFundsStyle.normal.textColor=Color.yellow;
		
		mTextFontStyle.font = this.mTextFont;
		mTextFontStyle.fontSize =30;
		mTextFontStyle.fontStyle = FontStyle.Bold;
		mTextFontStyle.normal.textColor=Color.yellow;
		
		DialogFontStyle.font=this.mTextFont;
		DialogFontStyle.fontSize=35;
		DialogFontStyle.fontStyle = FontStyle.Bold;		
		DialogFontStyle.normal.textColor = Color.yellow;
		
	}

    public virtual void Update()
    {
		
		// Escape returns to the "MainMenu" scene from any state, including an open dialog.
		if(Input.GetKeyDown("escape"))
			Application.LoadLevel("MainMenu");
		
		// Must run before LookAt because it assigns Current_Ambulance, which is still unset on the
		// first frame.
		showHideAmbulance();		
		
		transform.LookAt(this.Current_Ambulance.transform);
		// Translate moves along local right while LookAt keeps the object facing the vehicle, so
		// the two calls together make it orbit at about speed units per second.
		transform.Translate(Vector3.right*Time.deltaTime*this.speed);		
		turnLightOnOff();
		
	
	}
	
    public virtual void showHideAmbulance()
    {
		// Every vehicle is disabled first and then only the selected one is re-enabled, so one
		// vehicle at a time is visible. Ambulances must hold more than ambulance_index entries or
		// the lookup below throws.
		for(int i=0;i<this.Ambulances.Count;i++)
		{
			
			this.Current_Ambulance = (GameObject)this.Ambulances[i];
			
			this.Current_Ambulance.SetActive(false);
			
		}
		
		this.Current_Ambulance = (GameObject)this.Ambulances[this.ambulance_index];
			
		this.Current_Ambulance.SetActive(true);
		
		string ambulance_type = this.Current_Ambulance.gameObject.name;
		
		// Both branches set 100, so the name check does not change the result.
		if(ambulance_type =="Farari")
			ambulance_purchase_money_required =100;
		else
			ambulance_purchase_money_required= 100;
		
		
	 
	}
	 
    /// <summary>
    /// The stored value is read but the method returns 0, so in OnGUI only index 0 reaches the
    /// upgrade branch.
    /// </summary>
    public virtual int getAmbulanceActiveStatus()
    {
		int purchased_ambulance_status = PlayerPrefs.GetInt("PurchasedAmbulance");
		
			return 0;
	}
	
    public virtual void setAmbulanceActiveStatus(int ambulance_index)
    {
				
		// Overwrites a single key, so only the last index passed in is kept.
		PlayerPrefs.SetInt("PurchasedAmbulance",ambulance_index);
	}
	
    public virtual void turnLightOnOff()
    {
		// The selected vehicle must have direct children named "Middle_Light" and "Side_Light";
		// they are looked up again every frame because the selected vehicle may change.
		Middle_Light = this.Current_Ambulance.transform.FindChild("Middle_Light").gameObject;
		Side_Light= this.Current_Ambulance.transform.FindChild("Side_Light").gameObject;
		
		// For light_index 0–29 the middle light is red and the side light blue, and for 30–60 the
		// colours swap. At 61 the counter is reset without recolouring, giving a 62-frame cycle
		// tied to frame rate rather than time.
		if(light_index<30)
		{
			Middle_Light.transform.renderer.material.color=Color.red;
			Side_Light.transform.renderer.material.color=Color.blue;
			light_index++;
			
		}else if( light_index>=30 && light_index<=60)
		{
			Side_Light.transform.renderer.material.color=Color.red;
			Middle_Light.transform.renderer.material.color=Color.blue;
			light_index++;
		}else
		  light_index=0;
		  
		 // Looked up by name each frame; with speed 6 it turns at 18 degrees per second around
		 // world up.
		 GameObject.Find("selector").transform.Rotate(Vector3.up*Time.deltaTime*this.speed*3);
		
	}
	 
    public virtual void OnGUI()
    {
	
		// Draw order sets layering in IMGUI, so the banner and funds come first and the dialogs at
		// the end are painted over everything else.
		GUI.DrawTexture(BannerRect,AmbulanceBannerTexture);
		
		//Display the Total current Funds.
		
          
		GUI.DrawTexture(CashRect,CashTexture);
	
		//Funds Label
		GUI.Label(CurrentFundsRect,"$"+PlayerPrefs.GetInt("EarnedMoney",0),CurrentFundsStyle);
		
		// Owned vehicles show the upgrade bars and a select button that returns to the main menu;
		// others show the lock, the price and a buy button.
		if(getAmbulanceActiveStatus()>=this.ambulance_index)
		{
				AmbulanceAttributes();
                if (GUI.Button(navSelectRect, "", navSelectStyle)) 
                    Application.LoadLevel("MainMenu");
		}else
		{
			GUI.DrawTexture(LockRect,LockTexture);
			GUI.DrawTexture(PriceRect,PriceTexture);
						
            // Opens the confirm dialog with whatever item, key and price the fields currently
            // hold.
            if (GUI.Button(BuyRect, "", BuyStyle)) 
                action = AmbulanceAction.PurchaseAmbulance;
		}
	 
		// action holds one value, so at most one dialog is drawn per frame; the dialog buttons
		// change action, and the next frame shows the next state.
		if(action==AmbulanceAction.PurchaseAmbulance)
			BuyItem(purchase_action,item,purchase_price);
		if(action==AmbulanceAction.PurchaseError)
			purchaseErrorPrompt();
		if(action==AmbulanceAction.PurchaseSuccess)
		 	showSuccessfullPurchaseDialog();
		
	}


    /// <summary>
    /// Draws the bars top to bottom. Each call overwrites purchase_amount, so only the values
    /// captured by a clicked plus button carry over to the purchase.
    /// </summary>
    public virtual void AmbulanceAttributes()
    {
		
		calculateGripBarValue();
		calculateSpeedBarValue();
		calculateAccelerationBarValue();
		calculateBrakeBarValue();
	}
	
    public virtual void calculateGripBarValue()
    {
        GUI.DrawTexture(GripTitleBGRect, AmublanceAttributeBGTexture);
		GUI.Label(GripTitleRect,"GRIP",mTextFontStyle);
      
		GUI.DrawTexture(GripLightRedBarRect,LightRedBarTexture);
		 
       
		// Level counter for grip, defaulting to 0 when the key is missing.
		int grip_count =PlayerPrefs.GetInt("Purchase_Ferarri_Grip_Count",0);
		// Each level sets the next upgrade's price and the dark bar end. For example, grip_count 2
		// charges 800 and ends the bar at w × 0.202; at 4 or more no price is set and
		// purchase_amount keeps its previous value.
		if(grip_count==0)
			{	
			purchase_amount=300;
			GripDarkRedBarRect.xMax = w*this.one_case_width;
			GUI.DrawTexture(GripDarkRedBarRect,DarkRedBarTexture);
			}
		else if(grip_count==1)
		{
			purchase_amount=500;
			GripDarkRedBarRect.xMax = w*this.two_case_width ;
			GUI.DrawTexture(GripDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(grip_count==2)
		{
			purchase_amount=800;
			GripDarkRedBarRect.xMax = w*this.three_case_width ;
			GUI.DrawTexture(GripDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(grip_count==3)
		{
			purchase_amount=1100;
			GripDarkRedBarRect.xMax = w*this.fourth_case_width ;
			GUI.DrawTexture(GripDarkRedBarRect,DarkRedBarTexture);				
		}else
		{
			GripDarkRedBarRect.xMax = w*this.fifth_case_width ;
			GUI.DrawTexture(GripDarkRedBarRect,DarkRedBarTexture);	
		}	
		
		//Plus Button
		if(GUI.Button(GripPlusRect,"",PlusSignStyle) && grip_count<=5 && grip_count<4){
			 action=AmbulanceAction.PurchaseAmbulance;
			 item = "Grip";
			 purchase_action="Purchase_Ferarri_Grip_Count";
			 purchase_price=purchase_amount;
		}
		
		 
		//Purchase Amount Text
		GUI.Label(GripPurchaseAmountRect,"$"+purchase_amount,this.CurrentFundsStyle);
	}
	
    public virtual void calculateSpeedBarValue()
    {
		GUI.DrawTexture(SpeedTitleBGRect, AmublanceAttributeBGTexture);
		GUI.Label(SpeedTitleRect,"SPEED",mTextFontStyle);
		GUI.DrawTexture(SpeedLightRedBarRect,LightRedBarTexture);
		
		// Speed counter read from its own PlayerPrefs key, 0 when absent.
		int speed_count =PlayerPrefs.GetInt("Purchase_Ferarri_Speed_Count");
	   
		// Unlike grip, speed starts at zero_case_width and has five priced levels (0–4). For
		// example, speed_count 2 costs 1600 and ends the bar at w × 0.168.
		if(speed_count==0)
			{	
			purchase_amount=500;
			SpeedDarkRedBarRect.xMax = w*this.zero_case_width;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);
			}
		else if(speed_count ==1)
		{
			purchase_amount=1000;
			SpeedDarkRedBarRect.xMax = w*this.one_case_width ;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(speed_count ==2)
		{
			purchase_amount=1600;
			SpeedDarkRedBarRect.xMax = w*this.two_case_width ;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(speed_count ==3)
		{
			purchase_amount=2300;
			SpeedDarkRedBarRect.xMax = w*this.three_case_width ;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(speed_count ==4)
		{
			purchase_amount=3000;
			SpeedDarkRedBarRect.xMax = w*this.fourth_case_width ;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);				
		}else
		{
			SpeedDarkRedBarRect.xMax = w*this.fifth_case_width ;
			GUI.DrawTexture(SpeedDarkRedBarRect,DarkRedBarTexture);	
		}	
		
		//Plus Button
		if(GUI.Button(SpeedPlusRect,"",PlusSignStyle)   && speed_count<=5 && speed_count<5)
		{			 
		 	action=AmbulanceAction.PurchaseAmbulance;
			 item = "Speed";
			 purchase_action="Purchase_Ferarri_Speed_Count";
			 purchase_price=purchase_amount;
		}
		 
		//Purchase Amount Text
		 GUI.Label(SpeedPurchaseAmountRect,"$"+purchase_amount,this.CurrentFundsStyle);
	}
	
    public virtual void calculateAccelerationBarValue()
    {
		GUI.DrawTexture(AccelTitleBGRect, AmublanceAttributeBGTexture);
		GUI.Label(AccelTitleRect,"ACCEL",mTextFontStyle);
		GUI.DrawTexture(AccelLightRedBarRect,LightRedBarTexture);
		
		// Acceleration counter key; it must stay identical to the purchase_action set below or
		// purchases would not move this bar.
		int accel_count =PlayerPrefs.GetInt("Purchase_Ferrari_Acceleration_Count");
	   
		// Prices rise 700, 1000, 1300, 1800, 2300 for levels 0–4; level 5 and above draws the full
		// bar.
		if(accel_count ==0)
			{	
			purchase_amount=700;
			AccelDarkRedBarRect.xMax = w*this.zero_case_width;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);
			}
		else if(accel_count ==1)
		{
			purchase_amount=1000;
			AccelDarkRedBarRect.xMax = w*this.one_case_width ;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(accel_count ==2)
		{
			purchase_amount=1300;
			AccelDarkRedBarRect.xMax = w*this.two_case_width ;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(accel_count ==3)
		{
			purchase_amount=1800;
			AccelDarkRedBarRect.xMax = w*this.three_case_width ;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(accel_count ==4)
		{
			purchase_amount=2300;
			AccelDarkRedBarRect.xMax = w*this.fourth_case_width ;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);				
		}else
		{
			AccelDarkRedBarRect.xMax = w*this.fifth_case_width ;
			GUI.DrawTexture(AccelDarkRedBarRect,DarkRedBarTexture);	
		}	
		
		//Plus Button
		if(GUI.Button(AccelerationPlusRect,"",PlusSignStyle) && accel_count <=5 && accel_count <5)
		{			 
		 	action=AmbulanceAction.PurchaseAmbulance;
			 item = "Acceleration";
			 purchase_action="Purchase_Ferrari_Acceleration_Count";
			 purchase_price=purchase_amount;
		}
		 
		//Purchase Amount Text
		GUI.Label(AccelPurchaseAmountRect,"$"+purchase_amount,this.CurrentFundsStyle);
	}
	
    public virtual void calculateBrakeBarValue()
    {
		GUI.DrawTexture(BrakeTitleBGRect, AmublanceAttributeBGTexture);
		GUI.Label(BrakeTitleRect,"BRAKE",mTextFontStyle);
		GUI.DrawTexture(BrakeLightRedBarRect,LightRedBarTexture);
		
		// Brake counter key, shared with the purchase_action string assigned below.
		int brake_count =PlayerPrefs.GetInt("Purchase_Ferrari_Brake_Count");
		 
		// Brake starts at one_case_width like grip, with prices 500, 700, 900, 1100 for levels
		// 0–3.
		if(brake_count ==0)
			{	
			purchase_amount=500;
			BrakeDarkRedBarRect.xMax = w*this.one_case_width;
			GUI.DrawTexture(BrakeDarkRedBarRect,DarkRedBarTexture);
			}
		else if(brake_count ==1)
		{
			purchase_amount=700;
			BrakeDarkRedBarRect.xMax = w*this.two_case_width ;
			GUI.DrawTexture(BrakeDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(brake_count ==2)
		{
			purchase_amount=900;
			BrakeDarkRedBarRect.xMax = w*this.three_case_width ;
			GUI.DrawTexture(BrakeDarkRedBarRect,DarkRedBarTexture);				
		}
		else if(brake_count ==3)
		{
			purchase_amount=1100;
			BrakeDarkRedBarRect.xMax = w*this.fourth_case_width ;
			GUI.DrawTexture(BrakeDarkRedBarRect,DarkRedBarTexture);				
		}else
		{
			BrakeDarkRedBarRect.xMax = w*this.fifth_case_width ;
			GUI.DrawTexture(BrakeDarkRedBarRect,DarkRedBarTexture);	
		}	
		
		//Plus Button
		if(GUI.Button(BrakePlusRect,"",PlusSignStyle) && brake_count<=5 && brake_count<5)
		{			 
		 	action=AmbulanceAction.PurchaseAmbulance;
			 item = "Brake";
			 purchase_action="Purchase_Ferrari_Brake_Count";
			 purchase_price=purchase_amount;
		}
		 
		//Purchase Amount Text
		GUI.Label(BrakePurchaseAmountRect,"$"+purchase_amount,this.CurrentFundsStyle);
	}
	
    /// <summary>
    /// The parameters shadow the fields of the same names; OnGUI passes the field values in.
    /// </summary>
    public virtual void BuyItem(string purchase_action ,string item, int price)
    {
	
    	GUI.DrawTexture(BuyDialogRect,PurchaseDialogTexture);
		GUI.Label(PurchaseAmbulanceLabelRect,"Do you want to purchase "+item+
		"\n with amount $"+price+"?",DialogFontStyle);
		
		
        // The No button only closes the dialog; nothing in PlayerPrefs is changed.
        if (GUI.Button(new Rect(w * 0.35f, h * 0.58f, w * 0.1f, h * 0.12f), "", NoStyle))
			 action=AmbulanceAction.Normal;
		
        // Yes attempts the charge and switches to the success or insufficient-funds dialog
        // depending on the result.
        if (GUI.Button(new Rect(w*0.55f, h*0.58f, w*0.1f, h*0.12f), "", YesStyle))
		{	
			//Deduct Amount.
			if(SuccessfullyPurchaseItem(purchase_action,price))
				{ action = AmbulanceAction.PurchaseSuccess;}
			else
				{ action = AmbulanceAction.PurchaseError;}
			
		}
		
	}
	
	
    public virtual void showSuccessfullPurchaseDialog()
    {
		
		GUI.DrawTexture(BuyDialogRect,SuccessDialogTexture);
		GUI.Label(PurchaseAmbulanceLabelRect,"You have successfully purchased  \n item.",DialogFontStyle);
        // OK returns to Normal so the bars and buy button respond again.
        if (GUI.Button(new Rect(w * 0.45f, h * 0.6f, w * 0.1f, h * 0.08f), "", OkStyle))
			 action=AmbulanceAction.Normal;
	}	
	
    /// <summary>
    /// Charges price against "EarnedMoney" and, on success, records the purchase. It returns false
    /// and leaves PlayerPrefs untouched when funds are short.
    /// </summary>
    public virtual bool SuccessfullyPurchaseItem(string purchase_action, int price)
    {
		 
		// The comparison is inclusive, so an exact balance succeeds. For example, 800 saved and
		// price 500 leaves 300.
		if(PlayerPrefs.GetInt("EarnedMoney",0)>=price)
		{
			PlayerPrefs.SetInt("EarnedMoney",PlayerPrefs.GetInt("EarnedMoney",0)-price);
			// Every successful purchase, upgrades included, also stores the current vehicle index
			// as "PurchasedAmbulance".
			setAmbulanceActiveStatus(this.ambulance_index);
			// Increments the attribute counter named by purchase_action, so on the next frame the
			// matching bar grows one step and shows the next price.
			PlayerPrefs.SetInt(purchase_action,(PlayerPrefs.GetInt(purchase_action,0)+1));
		
			return true;
		}	
		
		return false;
		
		 
		 
	}
	
    public virtual void purchaseErrorPrompt()
    {
		// Reached only after SuccessfullyPurchaseItem returns false. Dismissing it with OK returns
		// to Normal without retrying the purchase.
		GUI.DrawTexture(BuyDialogRect,InsufficientDialogTexture);
		GUI.Label(PurchaseAmbulanceLabelRect,"You do not have enough money to \npurchase this item.",DialogFontStyle);
        if (GUI.Button(new Rect(w * 0.45f, h * 0.6f, w * 0.1f, h * 0.08f), "", OkStyle))
			 action=AmbulanceAction.Normal;
	}
	 
}
