/*
 * Each frame, turns this object to face the scene object named Door3Target and moves it straight
 * there at 1 unit per second while ReachedAtStop is false. It destroys itself on entering a
 * trigger tagged Door3Target.
 */
using UnityEngine;

public class MoveTowardsDoorThree : MonoBehaviour
{

    private Transform target;
    private float speed = 1.0f;
    private bool ReachedAtStop;

    // Use this for initialization
    void Start()
    {
        target = GameObject.Find("Door3Target").transform;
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
        // The check goes by tag, not name, so the target object needs both the name used in Start
        // and this tag.
        if (Other.gameObject.CompareTag("Door3Target"))
        {
            Destroy(gameObject);
            Debug.Log("afasfd");
        }
    }
}
