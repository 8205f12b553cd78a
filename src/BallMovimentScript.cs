/*
 * Moves the ball along a chain of Bézier routes, with one coroutine run per route. Update starts
 * GoByTheRoute whenever corountineAllowed is set. The coroutine clears the flag at once, so only
 * one run is active at a time. When a run ends it appends a fresh route from GameManagerScript and
 * sets the flag again, so the ball keeps going. Routes may arrive before Start or later from
 * GameManagerScript, which is why both Start and Update can move ball_stats from LOADING to START.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallMovimentScript : MonoBehaviour
{
    [SerializeField]
    public List<Transform> routes;
    /// <summary>
    /// Index into routes of the route being followed; it only grows, and each finished run appends
    /// exactly one new route for it to reach.
    /// </summary>
    private int route_to_go;
    /// <summary>
    /// Curve parameter from 0 to 1 for the current route, reset to 0 after each run.
    /// </summary>
    private float tparam;
    private Vector2 my_pos;
    [SerializeField]
    private float speed_modifier;
    private bool corountineAllowed;
    private bool rotateAround;

    public enum BallStats { LOADING = 0, START = 1, END = 2 }
    public BallStats ball_stats = BallStats.LOADING;
    public GameManagerScript gmscript;

    private void Awake()
    {
        ball_stats = BallStats.LOADING;
    }
    // Start is called before the first frame update
    void Start()
    {
        
        
        route_to_go = 0;
        tparam = 0.0f;
        corountineAllowed = false;

        if (routes.Count>0 && ball_stats == BallStats.LOADING)
        {
            ball_stats = BallStats.START;
            corountineAllowed = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (routes.Count > 0 && ball_stats== BallStats.LOADING)
        {
            ball_stats = BallStats.START;
            corountineAllowed = true;
        }
  
        if (corountineAllowed)
            StartCoroutine(GoByTheRoute(route_to_go));
    }

    private IEnumerator GoByTheRoute(int routeNumber)
    {
        corountineAllowed = false;
       
        List<Vector2> positions = new List<Vector2>();
        // The route's child transforms are its control points; their world positions are copied
        // once, so moving the route afterwards does not change this run.
        for(int i = 0; i < routes[routeNumber].childCount; i++)
        {
            positions.Add(routes[routeNumber].GetChild(i).position);
        }

        while (tparam < 1)
        {
            // Disabling this script does not stop the coroutine, so it waits while the spin moves the ball.
            if (!enabled) { yield return new WaitForEndOfFrame(); continue; }
            tparam += Time.deltaTime * speed_modifier;
            Vector2 bezierPoint = Vector2.zero;
            int n = positions.Count - 1;
            for (int i = 0; i < positions.Count; i++)
            {
                // Bernstein form with weight C(n,i)·t^i·(1−t)^(n−i); with three points at t = 0.5
                // the weights are 1·0.25, 2·0.25 and 1·0.25, giving 0.25·P0 + 0.5·P1 + 0.25·P2.
                bezierPoint += (Fatorial(n)/(Fatorial(i)*Fatorial(n - i)))
                                *Mathf.Pow(tparam, i) * (Mathf.Pow(1-tparam, n-i))
                                * positions[i];
            }

            transform.position = bezierPoint;

            yield return new WaitForEndOfFrame();
        }

        tparam = 0;
        route_to_go += 1;
        // GetNewRoute gives back the newly created route, chained onto the end of the last one.
        routes.Add(gmscript.GetNewRoute());
        corountineAllowed = true;
     
    }

    /// <summary>
    /// Recursive factorial in which 0 and 1 both give 1, as the binomial weights need at i = 0 and
    /// i = n.
    /// </summary>
    private int Fatorial(int i)
    {
        if (i <= 1)
            return 1;
        else
            return i * Fatorial(i - 1);    
    }
    
}
