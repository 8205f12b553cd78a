using UnityEngine;
using UnityEngine.UI;

public class UItimeScript : MonoBehaviour
{
    public PlayerMoveScript player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The label stays empty whenever the time left is zero or less.
        if (player.showTimeLeft() > 0.0f)
        {
            // Prints the raw float followed by "s", for example "3.5s".
            transform.GetComponent<Text>().text = player.showTimeLeft().ToString() + "s";
            return;
        }
        transform.GetComponent<Text>().text = "";

    }
}
