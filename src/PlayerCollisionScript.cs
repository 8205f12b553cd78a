using UnityEngine;
using UnityEngine.UI;


public class PlayerCollisionScript : MonoBehaviour
{
	public bool unir = false;
    public bool se_unindo = false;
    public float time_unindo;

    public float start_time_proximidade;
    private float start_time_retorno;

	private float elapsed_time_proximidade;
	private float elapsed_time_retorno;

	// Start is called before the first frame update
	void Start()
    {
		start_time_proximidade = Time.time;
        start_time_retorno = Time.time;

        elapsed_time_proximidade = 2.5f;
        elapsed_time_retorno = 5.0f;

        time_unindo = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "body")
        {
            // Re-entering restarts the joining countdown from zero.
            start_time_proximidade = Time.time;

            // Skips Play while the clip is still sounding, so rapid re-contacts don't restart it.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();

            }
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "body")
        {
            // Holds for the first 2.5 s of contact; time_unindo counts down from 2.5 toward 0, the
            // time left before joining, and stops updating after that.
            if ((Time.time - start_time_proximidade) < elapsed_time_proximidade)
            {
                se_unindo = true;
                time_unindo = elapsed_time_proximidade - (Time.time - start_time_proximidade);
            }


            // Strict comparisons leave exactly 2.5 s matching neither branch. Once set, unir is
            // never cleared here, even after exit.
            if ((Time.time - start_time_proximidade) > elapsed_time_proximidade)
            {
                unir = true;
                se_unindo = false;
            }

        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "body")
        {

            start_time_retorno = Time.time;

            se_unindo = false;

        }

    }
}
