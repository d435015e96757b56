using UnityEngine;

public class Gunrotate : MonoBehaviour
{
    public float speed = 0.2F;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is added every frame with no deltaTime, so the spin speed depends on the
        // frame rate.
        transform.Rotate(0, speed, 0);
    }
}
