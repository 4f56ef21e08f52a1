using UnityEngine;
using System;

[System.Serializable]
public partial class MiniMap : MonoBehaviour {
	public GUIStyle miniMap;//map background
	public GameObject cylinder;
	public Transform player;//player 
	public Transform patient;//incidents incedient locations
	public Transform hospital;//hospital
	
	//icons of map
	public GUIStyle playerIcon;
	public GUIStyle patientIconOn;
	public GUIStyle IconOff;
	public GUIStyle hospitalIcon;
	public GUIStyle cylinderIcon;
	//map paramenters
	public float mapOffSetX = 762;
	public float mapOffSetY = 510;
	public float mapWidth = 200;
	public float mapHeight = 200;
	public float sceneWidth = 500;
	public float sceneHeight = 500;
	public float iconSize = 10;
	public float iconHalfSize;
	
	
	
	[System.NonSerialized]
	public static bool IS_PICK_PATIENT;
	[System.NonSerialized]
	public static bool IS_HOSPITAL_REACH = false;
	float distance;
	Transform mIncident_Location;
	int rand;
	public Transform[] Incidents;
	public bool IS_First_Loaded = true;
	[System.NonSerialized]
	public static Vector3 hospital_pos;
	[System.NonSerialized]
	public static Vector3 patient_pos;
	
	public Camera mCamera;//scene camera change location to patient after loading
	
	
	[System.NonSerialized]
	public static float patient_focus_time;
	int flash_counter = 0;
	bool Enable_SmoothFollow=false;
	
	public Texture HospitalReachDialogTexture;
	public Texture OxygenCylinderDialogTexture;
	
	public Rect AlertDialogRect;
	public GUIStyle mOkStyle;
	public GUIStyle mNextPatient;
	[System.NonSerialized]
	public static string incident_cylinder;
	public bool oxygin_cylinder_flag = true;
	public bool Is_Cylinders_Showing;
	public GameObject[] mCylinder;
	
	public virtual void  Start (){
		
		//screen set of map from script
		mapOffSetX = Screen.width*mapOffSetX;
		mapOffSetY = Screen.height*mapOffSetY;
		
		// Both the width and the height are scaled by Screen.height, so the map keeps the aspect
		// ratio set in the inspector on any screen width.
		mapWidth = Screen.height*mapWidth;
		mapHeight = Screen.height*mapHeight;
		
		//saving hospital position
		hospital_pos = hospital.position;
		
		AlertDialogRect = new Rect((Screen.width*0.2f), (Screen.height*0.2f), (Screen.width*0.6f)
                          , (Screen.height*0.6f));
		
		//loading Texture and set where is used in dialog
		HospitalReachDialogTexture = (Texture)Resources.Load("hospital_reach");
		OxygenCylinderDialogTexture = (Texture)Resources.Load("oxygen_cylinder-dialog");
		
		mOkStyle.normal.background = (Texture2D)Resources.Load("ok");
		mNextPatient.normal.background = (Texture2D)Resources.Load("next_patient");
		
		loadIncidentPlace();
	}
	
	/*
	 * load next incident places and activate patient GameObjects in it
	 */

public virtual void loadIncidentPlace() {
		IS_PICK_PATIENT = false;
		
		
		//load random Incident
		rand = UnityEngine.Random.Range(0,8);
		
		for (int x = 0;x<8;x++) {
			if(rand == x){
				mIncident_Location = Incidents[x];
				mIncident_Location.gameObject.SetActive(true);
				
				patient = mIncident_Location.transform.FindChild("selector_"+(x+1)).transform;
				
			}else {
				if(Incidents[x]!=null)
					Incidents[x].gameObject.SetActive(false);
			}
			
		}
		
		mIncident_Location.FindChild("patient").gameObject.SetActive(true);
		
		//reset life barTimer after loading patient
		HealthBar.adjustLifeBarTimer();
		
		//award score for every patient after the first one
		if(IS_First_Loaded){
			IS_First_Loaded = false;
		}else {
			PlayerCar_Script.score_counter = PlayerCar_Script.score_counter+100;
			PlayerCar_Script.lives_saved_counter++;
			UpdateLivesSaved();
			UpdateMoneyEarned();
		
		}
		patient_pos = patient.position;
		
		/*
		 * disbles smooth follow
		 */
		mCamera.GetComponent<SmoothFollow>().enabled = false;
		
		GameObject.Find("Main Camera").transform.parent = null;
		mCamera.transform.position = patient.position;
		
		/*
		 * change mCamera Position on Asigned Incident
		 */
		Vector3 cameraPosition = mCamera.transform.position;
		// This places the camera 50 units above the patient and 20 units along x, so it can orbit
		// the patient during the focus time.
		cameraPosition.y = cameraPosition.y+50;
		mCamera.transform.position = cameraPosition;
		
		cameraPosition = mCamera.transform.position;
		cameraPosition.x = cameraPosition.x+20;
		mCamera.transform.position = cameraPosition;
		// The camera looks at the patient for 8 seconds. After that, Update gives the camera back
		// to SmoothFollow.
		patient_focus_time= Time.time+8;
		
	}
	
	/*
	 * moves the camera around the patient while focusing on it,
	 * then gives the camera back to smooth follow, and rotates
	 * indicators of incedient and hostpital to attract user to focus on
	 */

public virtual void Update() {

	
		if(Time.time<patient_focus_time){
			
			mCamera.transform.LookAt(patient);
			mCamera.transform.Translate(Vector3.right * Time.deltaTime * 2);
			Enable_SmoothFollow = true;
		}else {
			// The flag makes the camera re-parent and SmoothFollow re-enable happen once, on the
			// first frame after the focus time ends.
			if(Enable_SmoothFollow){

				GameObject.Find("Main Camera").transform.parent = this.transform;
				mCamera.GetComponent<SmoothFollow>().enabled = true;
				Enable_SmoothFollow = false;
			}
		}
		// Update writes this value every frame, so any inspector value for it is replaced.
		iconHalfSize = iconSize/2;
		
		patient.transform.Rotate(Vector3.up*Time.deltaTime*20);
		hospital.transform.Rotate(Vector3.up*20*Time.deltaTime);
		
	}
	
	/*
	 *This OnGUI function contains main script of MiniMap screen
	 *which get position of player as location and display it on
	 *minimap along with other icons
	 *it also checks if user collide with incedient location, and
	 *make it invisible after collission
	*/

public virtual void OnGUI() {

		//map group sets width and height
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap);
		
		//gets player location and map to small icon
		float playerPosX = GetMapPos(transform.position.x,mapWidth,sceneWidth);
		
		float playerPosY = GetMapPos(transform.position.z,mapHeight,sceneHeight);
		
		float posX = playerPosX - iconHalfSize;
		// GUI y grows downward and world z grows upward, so the value is flipped within the map.
		// For example, with mapY 50, mapHeight 200 and iconSize 10: 200 - 50 - 5 = 145.
		float posY = ((playerPosY*-1) - iconHalfSize) + mapHeight;
		
		
		//get distance from incident location to player and touch with it
		distance = Vector3.Distance(transform.position,patient.position);

		// The pickup radius is 20 world units. The patient object is hidden here, and the hospital
		// branch checks for that.
		if(distance < 20){
			
			
			if(mIncident_Location.FindChild("patient") != null){
				mIncident_Location.FindChild("patient").gameObject.SetActive(false);
				
			}
				IS_PICK_PATIENT = true;

		}
		/*
		 * here we loads
		 * 1: intedince location (if not pick)
		 * 2: hospital location AFTER view incident message of Dialog flag Is_Pick_Up
		 */
		if(IS_PICK_PATIENT){//	SHOW HOSPITAL LOCATION

			

			
			showOxyginCylinderOnMap();
			
			distance = Vector3.Distance(transform.position,hospital.position);
			if(distance > 20){
				
				//present hospital position converted on map screen
				float hostPosX = GetMapPos(hospital.transform.position.x,mapWidth,sceneWidth);
				float hostPosY = GetMapPos(hospital.transform.position.z,mapHeight,sceneHeight);
				
				
				//get height width position of map view position
				float posX1 = hostPosX - iconHalfSize;
				float posY1 = ((hostPosY*-1) - iconHalfSize) + mapHeight;
				
				//making hopital icon a flasing point
				if(flash_counter<40){
					flash_counter++;
					GUI.Box(new Rect(posX1,posY1,iconSize,iconSize),string.Empty,hospitalIcon);
				}else if(flash_counter<60){
					flash_counter++;
					GUI.Box(new Rect(posX1,posY1,iconSize,iconSize),string.Empty,IconOff);
				}else {
					flash_counter =0;
				}
				
			}else {//player touch it
				// This triggers only while the patient object is inactive. Reactivating it here
				// stops the dialog from re-triggering on later frames inside the hospital radius.
				if(mIncident_Location.FindChild("patient") != null){
					if(!mIncident_Location.FindChild("patient").gameObject.active){
						IS_HOSPITAL_REACH = true;
						print("hospital reached");
						mIncident_Location.FindChild("patient").gameObject.SetActive(true);
					}
				}
				//if player passed his touch tunning then OFF dialog and
				//	SHOW INDEDENT LOCATION (if not pick) AFTER flag Is_Hospital_Reach
				if(!IS_HOSPITAL_REACH){//when player passe hospital area following code is run

					mIncident_Location.gameObject.SetActive(false);
					loadIncidentPlace();
				}
				
				
				
			}
			
		}else {// SHOW INDEDENT LOCATION (if not pick) AFTER loadIncidentPlace
			//disable hospital reached if player passed hospital area
			IS_HOSPITAL_REACH = false;

			//present patient position converted on map screen
			float patPosX = GetMapPos(patient.position.x,mapWidth,sceneWidth);
			float patPosY = GetMapPos(patient.position.z,mapHeight,sceneHeight);
			
			
			//get height width position of map view position
			float posX1 = patPosX - iconHalfSize;
			float posY1 = ((patPosY*-1) - iconHalfSize) + mapHeight;
			
			//making patient icon a flasing point first draw icon on with patientIconOn
			if(flash_counter<40){
				flash_counter++;
				GUI.Box(new Rect(posX1,posY1,iconSize,iconSize),string.Empty,patientIconOn);
			}else if(flash_counter<60){
				//making icon off after a second
				flash_counter++;
				GUI.Box(new Rect(posX1,posY1,iconSize,iconSize),string.Empty,IconOff);
			}else {
				flash_counter =0;
			}
			
			Is_Cylinders_Showing = false;
		}
		
		//actual player position on small map
		Rect t= new Rect(posX,posY,iconSize,iconSize);
		// The player icon is rotated to match the car's heading. The matrix is reset afterwards so
		// that the later icons and dialogs are drawn unrotated.
		GUIUtility.RotateAroundPivot(this.transform.localEulerAngles.y,t.center);
		GUI.Box(t,string.Empty,playerIcon);
		GUI.matrix= Matrix4x4.identity;
		GUI.EndGroup();



		// The dialogs are drawn outside the group, so they use full-screen coordinates.
		if(IS_PICK_PATIENT)
			showOxyginCylinderDialog();
		if(IS_HOSPITAL_REACH)
			showHospitalReachedDialog();
	}

public virtual bool showHospitalReachedDialog() {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), HospitalReachDialogTexture);
		if (GUI.Button(new Rect(Screen.width*0.74f, (Screen.height*0.85f), (Screen.width*0.25f)
		    , (Screen.height*0.15f)), string.Empty, mNextPatient)) {
			IS_HOSPITAL_REACH = false;
		}
		
		// The game stays paused while the dialog is open and resumes on the frame the button is
		// pressed.
		if(IS_HOSPITAL_REACH)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		return false;
	}

public virtual bool showOxyginCylinderDialog() {
		// The dialog appears only while the score is under 100, which means before the first
		// delivery award. Once it is dismissed, the flag keeps it hidden.
		if((PlayerCar_Script.score_counter<100)){
			if(oxygin_cylinder_flag){
				GUI.DrawTexture(AlertDialogRect, OxygenCylinderDialogTexture);
				if (GUI.Button(new Rect(Screen.width*0.45f, (Screen.height*0.71f), (Screen.width*0.1f)
				    , (Screen.height*0.1f)), string.Empty, mOkStyle)) {
					// Pressing OK resumes the game. Every frame the dialog stays open, time is
					// paused again.
					Time.timeScale = 1;
					oxygin_cylinder_flag = false;
				}else {
					Time.timeScale = 0;
					return true;
				}
			} else {
				Time.timeScale = 1;
				return false;
			}
		}
		
		return false;
	}

	/*
	 * on the first pass after a pick-up shows the oxygen cylinders, whose tag refills the oxygen
	 * when the ambulance touches one, then marks each of them on the map on every pass
	 */
public virtual void showOxyginCylinderOnMap() {
		if(!Is_Cylinders_Showing){
			foreach(GameObject oxygen_cylinder in mCylinder)
				oxygen_cylinder.SetActive(true);
			incident_cylinder = mCylinder[0].tag;
			Is_Cylinders_Showing = true;
		}
		foreach(GameObject oxygen_cylinder in mCylinder){
			float cylPosX = GetMapPos(oxygen_cylinder.transform.position.x,mapWidth,sceneWidth);
			float cylPosY = GetMapPos(oxygen_cylinder.transform.position.z,mapHeight,sceneHeight);
			GUI.Box(new Rect(cylPosX - iconHalfSize,((cylPosY*-1) - iconHalfSize) + mapHeight,iconSize,iconSize),string.Empty,cylinderIcon);
		}
	}

public virtual float GetMapPos(float pos, float mapSize, float sceneSize) {
		
		// This maps a scene coordinate to map pixels. For example, 250 × 200 / 500 = 100.
		return pos * mapSize / sceneSize;
	}
	
	public virtual void UpdateLivesSaved() {
		// The best count is kept across sessions and is only ever raised.
		if (PlayerCar_Script.lives_saved_counter > PlayerPrefs.GetInt("Maximum_Lives_Saved", 0))
		{
			PlayerPrefs.SetInt("Maximum_Lives_Saved", PlayerCar_Script.lives_saved_counter);
		}
		PlayerPrefs.SetInt("Lives_Saved", PlayerCar_Script.lives_saved_counter);
	}

	
	public virtual void UpdateMoneyEarned() {
		// The 100 awarded for this patient is added to the stored earnings.
		PlayerPrefs.SetInt("EarnedMoney", PlayerPrefs.GetInt("EarnedMoney", 0) + 100);
	}
	
}
