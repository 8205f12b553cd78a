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
        transform.RotateAround(center, new Vector3(0.0f, 0.0f, 1.0f), spin_vel * Time.deltaTime);
    }
}
