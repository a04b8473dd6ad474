using UnityEngine;

public class moveAway : MonoBehaviour
{

    public Transform target;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(transform.position, target.position);
        // Between 8 and 9 units neither branch runs, so the object holds still there.
        if (distance < 8)
            transform.position = Vector3.MoveTowards(transform.position, target.position, (-1 * speed * Time.deltaTime));
        else if (distance > 9)
            transform.position = Vector3.MoveTowards(transform.position, target.position + new Vector3(0, 1, 0), 2.5f * Time.deltaTime);
    }
}
