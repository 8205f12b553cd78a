/*
 * Waits for CreatePathsScript to finish building routes. It then, once, hands their transforms to
 * the ball and places the ball at the first route's start. Every frame it shows the compass only
 * while the ball's "Circle" sprite is off every camera, and it forwards new-route requests to
 * CreatePathsScript.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    public CreatePathsScript script_rotas;
    public BallMovimentScript ball;
    public BallMovimentScript purpleball;
    public enum GameStats {  LOADING=0, START=1, END=2}
    public GameStats game_stats = GameStats.LOADING;
    public GameObject compass;

    private void Awake()
    {
        game_stats = GameStats.LOADING;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (script_rotas.loadComplete && game_stats == GameStats.LOADING)
        {
            game_stats = GameStats.START;
            // A separate Transform list, so routes the ball appends later are not added to
            // script_rotas.routes.
            List<Transform> routes = new List<Transform>();
            foreach (GameObject go in script_rotas.routes)
                routes.Add(go.transform);
            ball.routes = routes;
            ball.transform.position = script_rotas.initial_position;
        }
        SpriteRenderer sprr = ball.transform.Find("Circle").GetComponent<SpriteRenderer>();
        // isVisible is true when any camera renders the sprite.
        if (sprr.isVisible)
        {
            compass.SetActive(false);
            return;
        }
        compass.SetActive(true);
    }

    public Transform GetNewRoute()
    {
        return script_rotas.CreateNewPath().transform;
    }
}
