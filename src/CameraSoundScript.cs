/*
 * Drives this object's siren audio: while MiniMap.patient_focus_time is still ahead it stops any
 * clip and plays two loaded clips once, then loops mSiron[1]; each frame it mutes output when
 * sound is off, the game is paused or crashed, or the hospital is reached.
 */
using UnityEngine;

public class CameraSoundScript : MonoBehaviour {

    private AudioClip police_siron, police_radio2, ambulance_siron_1, ambulance_siron_2;
    public AudioClip[] mSiron;

    private bool Is_Play_Siron = true;

	// Use this for initialization
	void Start () {
	
		police_siron = (AudioClip)Resources.Load ("police_siron");
        police_radio2 = (AudioClip)Resources.Load("police_radio2");

        audio.loop = true;
        audio.volume = 1;

        if(PlayerCar_Script.IS_Sound_On)
             audio.mute = false;
        else
             audio.mute = true;
         

	}
	
	// Update is called once per frame
	void Update () {
	
		if(!PlayerCar_Script.IS_Sound_On || PlayerCar_Script.IsPaused || PlayerCar_Script.IsCrashed || MiniMap.IS_HOSPITAL_REACH){
            audio.mute = true;
        }else{
            audio.mute = false;
        }       
        

        if( MiniMap.patient_focus_time > Time.time ){

            // Is_Play_Siron starts true, so the one-shots fire on the window's first frame only;
            // clearing it lets the else branch start the loop.
            if (Is_Play_Siron){
                audio.Stop();

                audio.PlayOneShot(police_siron, 1);
                audio.PlayOneShot(police_radio2, 1);

                Is_Play_Siron = false;
            }

        }else{
           if(!Is_Play_Siron)
                playAndToggleSiron();
        }        
	}

    /// <summary>
    /// mSiron must hold at least two clips; setting the flag back stops this running on every later
    /// frame.
    /// </summary>
    public virtual void playAndToggleSiron()
    {
        audio.clip = mSiron[1];
        audio.Play();
        Is_Play_Siron = true;
    }
}
