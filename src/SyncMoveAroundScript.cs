using UnityEngine;

public class SyncMoveAroundScript : MonoBehaviour
{
    public Vector2 center;
    public float spin_vel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The z axis keeps the orbit in the XY plane. The center is fixed until
        // AgentsControllScript sets it again.
        transform.RotateAround(center, Vector3.forward, spin_vel * Time.deltaTime);
    }
}
