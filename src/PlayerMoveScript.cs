using UnityEngine;

public class PlayerMoveScript : MonoBehaviour
{
    [SerializeField]
    private float move_speed = 4f;
    public PlayerCollisionScript coll;



    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each axis is smoothed between -1 and 1. With both axes at 1, the step length is about
        // 1.41 times move_speed per second.
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
        transform.position += direction * move_speed * Time.deltaTime;
    }

    private void FixedUpdate()
    {
    }

    public float showTimeLeft()
    {
        // Returns 0 when not merging. UItimeScript shows nothing for 0.
        if (coll.se_unindo)
        {
            return coll.time_unindo;
        }
        return 0.0f;
    }

}
