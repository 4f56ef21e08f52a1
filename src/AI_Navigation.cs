/*
 * Drives a NavMeshAgent back and forth between its starting position and a target read from
 * MiniMap's static fields. The target is the object named HOSPITAL_gate while IS_PICK_PATIENT is
 * true, and patient_pos otherwise. Each frame the destination is set again.
 */
using UnityEngine;

public class AI_Navigation : MonoBehaviour
{
    public NavMeshAgent mAgent;
    int rand;

    Vector3 dest_pos;
    Vector3 start_pos;
    bool IS_Reached;

    public void Start()
    {
        start_pos = transform.position;
    }

    public void Update()
    {
        if (MiniMap.IS_PICK_PATIENT)
        {
            if (IS_Reached)
            {
                mAgent.destination = start_pos;
                dest_pos = start_pos;
            }
            else
            {
                mAgent.destination = GameObject.Find("HOSPITAL_gate").transform.position;
                dest_pos = GameObject.Find("HOSPITAL_gate").transform.position;
            }
        }
        else
        {
            if (IS_Reached)
            {
                mAgent.destination = start_pos;
                dest_pos = start_pos;
            }
            else
            {
                mAgent.destination = MiniMap.patient_pos;
                dest_pos = MiniMap.patient_pos;
            }
        }

        // On any frame within 20 units of dest_pos, IS_Reached flips. Reaching the target
        // therefore sends the agent toward start_pos from the next frame.
        if (Vector3.Distance(transform.position, dest_pos) < 20)
        {
            IS_Reached = !IS_Reached;
            print("reached");
        }
    }
}
