/*
 * Each frame, turns this object to face the scene object named Door1Target and moves it straight
 * there at 1 unit per second while ReachedAtStop is false. It destroys itself on entering a
 * trigger tagged Door1Target.
 */
using UnityEngine;

public class MoveTowardsDoorOne : MonoBehaviour
{

    private Transform target;
    private float speed = 1.0f;
    private bool ReachedAtStop;

    // Use this for initialization
    void Start()
    {
        // Find matches by object name, so an active object named Door1Target must exist when Start
        // runs.
        target = GameObject.Find("Door1Target").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!ReachedAtStop)
        {
            transform.LookAt(target);
            float step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }

  
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.CompareTag("Door1Target"))
        {
            Destroy(gameObject);
        }
    }
}
