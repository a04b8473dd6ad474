using UnityEngine;

public class Bodymov : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Swings between -15 and +15 degrees about local X, one full cycle every pi seconds.
        transform.localRotation = Quaternion.Euler(15 * Mathf.Sin(Time.time * 2), 0, 0);
    }
}
