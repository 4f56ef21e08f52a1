/*
 * Drives the object forward at 25 units per second. When it comes within a distance threshold of
 * mPlayer, it slides sideways away from the player. Start sets that threshold from the object's
 * name. Collisions and triggers are only printed.
 */
using UnityEngine;
 
public class AI_Translation : MonoBehaviour 
{
	public Transform mPlayer;
	public float distance;

	private int Position_Adjust_Timer;
	private int distance_threshold = 8;
     	
	string move;

	bool IS_Player_Back;
    
	
    public void Start()
    {
        // Either branch replaces the field's initial value of 8.
        if(transform.gameObject.name.Equals("Bus"))
            distance_threshold = 32;
        else
            distance_threshold = 12;
    }

    public void Update()
    {

        transform.Translate(Vector3.forward * Time.deltaTime * 25);//앞으로 직진 부분
        
        distance = Vector3.Distance(transform.position, mPlayer.position);

        if( distance < distance_threshold)//포지션 조정용 부분
        {
            // Time.time + 3 is truncated, so at Time.time 10.6 the timer becomes 13. It is
            // refreshed on every frame the player stays within range.
            Position_Adjust_Timer = (int)(Time.time + 3);
            if (mPlayer.position.x <= transform.position.x)
                move = "Right";
            else
                move = "Left";
        }
        else
        {
            // The truncated Time.time is never above Time.time, so adjustment stops on the first
            // frame out of range.
            Position_Adjust_Timer = (int)Time.time;
        }

       if(Position_Adjust_Timer > Time.time)//포지션조정
       {
           // The object shifts 0.15 units per frame until the sideways gap to the player reaches 8
           // units.
           if(move == "Left" && mPlayer.position.x - transform.position.x < 8)    
           {
               transform.position = new Vector3(transform.position.x - 0.15f, transform.position.y, transform.position.z);
           }
           else if (move == "Right" && transform.position.x - mPlayer.position.x < 8)
           {
               transform.position = new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z);
           }
       }
    }
   
    public void OnCollisionEnter(Collision collision)
    {
        print("Collision" + collision.transform.gameObject.name);
        if(collision.transform.gameObject.name.Equals("Ambulance3"))
        {
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        print("Trigger");
    }
}
