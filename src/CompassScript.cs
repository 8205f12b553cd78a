using UnityEngine;
using UnityEngine.UI;

public class CompassScript : MonoBehaviour
{
    public Transform ball;
    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 dir = player.position - ball.position;
        // The angle is in degrees, counterclockwise from world up, between -180 and 180.
        float angle = Vector2.SignedAngle(Vector2.up, dir);
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);

        Image img = GetComponent<Image>();
        // Alpha grows with distance and reaches full at 500 units. For example, a distance of 250
        // gives alpha 0.5.
        img.color = new Color(img.color.r, img.color.g, img.color.b,
            Mathf.Clamp(Vector2.Distance(player.transform.position, ball.transform.position)/500.0f,0.0f,1.0f));
        
    }
}
