/*
 * Drives this object toward the scene object named Signal at 5 units per second while facing it.
 * Once it enters a trigger tagged Signal, ReachedAtSignal is set and never cleared, so it stays
 * stopped there.
 */
using UnityEngine;

public class MoveTowardsSignal : MonoBehaviour
{

	Transform target;
	private float speed = 5.0f;
	bool ReachedAtSignal;
	// Use this for initialization
	void Start () 
	{
		// Start runs on the first enabled frame, so if this component starts disabled the target
		// is only looked up once another script enables it.
		target = GameObject.Find ("Signal").transform;

	}
	
	// Update is called once per frame
	void Update () 
	{
        if (!ReachedAtSignal)
        {
            transform.LookAt(target);
            float step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
		
	}

	void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.CompareTag ("Signal")) 
		{
			
			ReachedAtSignal = true;
			Debug.Log ("Signal");

		}
	}

}
