using UnityEngine;

/// <summary>
/// Swaps the player and the friendly ball between their normal movement and a shared spin around
/// one point. The spin lasts elapsed_time seconds, and then the normal controls come back.
/// </summary>
public class AgentsControllScript : MonoBehaviour
{

    /// <summary>
    /// Cada um dos objetos têm um tipo de controle
    /// 
    /// O player usa o PlayerMoveScript --> que pode ser desabilitado e trocado para o SyncMoveAround
    /// A bola amiga usa o BallMovimentScript -->  que pode ser desabilitado e trocado para o SyncMoveAround
    /// 
    /// A câmera do player pode ser trocada para um ponto seguro, de forma que quando a única
    /// bola entra no modo de spin, ela é afetada e até pode ser fora a tela
    /// 
    /// Quando a união dura, a spin_vel variável em ambos SyncMoveAround são 
    /// ajustados para um valor
    /// </summary>


    public GameObject player;
    private PlayerMoveScript player_scpt;
    private SyncMoveAroundScript player_sync_scpt;

    public GameObject otherBall;
    private BallMovimentScript ball_scpt;
    private SyncMoveAroundScript ball_sync_scpt;

    public GameObject union;
    private BallMovimentScript union_scpt;

    public GameObject safeCamera;
    public GameObject playerCamera;
   
    public enum AgentsStats { NORMAL = 0, SPIN = 1 }
    public AgentsStats astats = AgentsStats.NORMAL;

    public float elapsed_time;
    public float time;

    public AudioSource audio_src;

    private void Awake()
    {
        // Set in Awake, so it replaces any value from the Inspector. Each spin lasts 11 seconds.
        elapsed_time = 11.0f;
        audio_src = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        player_scpt = player.GetComponent<PlayerMoveScript>();
        ball_scpt = otherBall.GetComponent<BallMovimentScript>();
        union_scpt = union.GetComponent<BallMovimentScript>();

        player_sync_scpt = player.GetComponent<SyncMoveAroundScript>();
        ball_sync_scpt = otherBall.GetComponent<SyncMoveAroundScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // The NORMAL check makes this setup run once per merge, even while unir stays true for the
        // whole spin.
        if (player_scpt.coll.unir && astats == AgentsStats.NORMAL)
        {
            // desativa os outros controles e ativa o do spin
            player_scpt.enabled = false;
            // The normal scripts are turned off before the spin scripts are turned on, so only one
            // script moves each transform.
            ball_scpt.enabled = false;
            player_sync_scpt.enabled = true;
            ball_sync_scpt.enabled = true;

            // coloca a camera numa posição segura
            playerCamera.transform.parent = safeCamera.transform;

            // calcula o ponto para qual todos vão girar
            Vector2 P1 = player.transform.position;
            Vector2 P2 = otherBall.transform.position;
            // Crossing the unit direction with forward gives a unit vector at right angles in the
            // XY plane. For P1=(0,0) and P2=(2,0), this is (0,-1,0), so the center is (1,-1). If
            // P1 equals P2, the direction is zero and the center is the midpoint.
            Vector3 dvector = Vector3.Cross((P2 - P1).normalized, Vector3.forward);
            Vector2 center = (P1 + P2) / 2 + new Vector2(dvector.x,dvector.y) * 1.0f;

            player_sync_scpt.center = center;
            player_sync_scpt.spin_vel = 250.0f;
            ball_sync_scpt.center = center;
            ball_sync_scpt.spin_vel = 250.0f;

            astats = AgentsStats.SPIN;

            // This marks when the spin starts. The timer below compares Time.time against it.
            time = Time.time;
            audio_src.Play();

        }
        if(astats == AgentsStats.SPIN)
        {
            // aumenta a veloc
            if (Time.time-time < elapsed_time) { 
                // The speed grows by 5 degrees per second on every frame, so faster frame rates
                // spin up faster. At 60 fps it passes 3000 before the spin ends.
                player_sync_scpt.spin_vel += 5.0f;
                ball_sync_scpt.spin_vel += 5.0f;
            }
            else
            {
                // acaba o spin e a união e reativa os controles anteriores
                audio_src.Stop();
                // unir must be cleared here. Left true, the check above would start another spin
                // on the next frame.
                player_scpt.coll.unir = false;
                player_scpt.coll.start_time_proximidade = Time.time;
                player_sync_scpt.enabled = false;
                ball_sync_scpt.enabled = false;
                player_scpt.enabled = true;
                ball_scpt.enabled = true;
                Debug.Log("Soltou");

                playerCamera.transform.parent = player.transform;
                // Z of -10 keeps the camera in front of the 2D plane it renders.
                playerCamera.transform.localPosition = new Vector3(0, 0, -10);
                astats = AgentsStats.NORMAL;
            }
        }
    }
}
