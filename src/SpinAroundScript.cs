using UnityEngine;

public class SpinAroundScript : MonoBehaviour
{
    public GameObject center;
    public float spin_vel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // spin_vel is in degrees per second. It uses the center's current position and forward
        // axis on every frame, so the orbit follows the center if it moves.
        transform.RotateAround(center.transform.position, center.transform.forward, spin_vel * Time.deltaTime);
    }
}
