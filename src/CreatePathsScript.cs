/*
 * Builds a random chain of Bézier route objects cloned from route_original and extends it on
 * request. Awake creates two to six clones, each first dropped at a random point within the main
 * camera's view. It then shifts every clone after the first so that its curve begins where the
 * previous one ends, and finally raises loadComplete for GameManagerScript. CreateNewPath repeats
 * the same placement and shift for a single clone appended at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatePathsScript : MonoBehaviour
{
    public List<GameObject> routes;
    [SerializeField]
    public GameObject route_original;
    /// <summary>
    /// Stays false until every route in Awake has been created and chained.
    /// </summary>
    public bool loadComplete;
    public Vector3 initial_position;
    /// <summary>
    /// Running count of clones, used to give each new clone a unique "rotas" name.
    /// </summary>
    private int n_rotas;

    private void Awake()
    {
        loadComplete = false;
        // Integer Random.Range excludes its upper bound, so this yields 2 to 6 routes.
        int n_routes = Random.Range(2, 7);
        n_rotas = 0;
        routes = new List<GameObject>();
        for (int i = 0; i < n_routes; i++)
        {
            // World-space edges of the screen, taken from the bottom-left corner and from the top
            // and right screen edges.
            float minY = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;
            float maxY = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;

            float minX = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
            float maxX = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;

            float randH = Random.Range(minY, maxY);
            float randX = Random.Range(minX, maxX);

            GameObject n_route_original = Instantiate(route_original);
            n_route_original.transform.parent = this.transform;
            n_route_original.transform.position = new Vector2(randX, randH);
            n_route_original.name = "rotas"+i;
            routes.Add(n_route_original);
            n_rotas++;
        }
        // Recorded by routeScript when the first clone was created.
        initial_position = routes[0].GetComponent<routeScript>().initial_position;


        for (int i = 1; i < routes.Count; i++)
        {
            GameObject previous = routes[i-1];
            GameObject current = routes[i];
            Vector2 previous_last_position = previous.GetComponent<routeScript>().last_position;
            Vector2 current_initial_position = current.GetComponent<routeScript>().initial_position;

            // Places current on previous, then offsets it by previous end minus current start. For
            // example, previous at (10, 0) with previous_last_position (3, 1) and
            // current_initial_position (−2, 0) puts current at (15, 1). This replaces the random
            // spot, so only the first route keeps its random placement.
            current.transform.position = previous.transform.position;
            Vector3 change_position = previous_last_position - current_initial_position;
            current.transform.position += change_position;
        }
        loadComplete = true;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject CreateNewPath()
    {
        float minY = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;
        float maxY = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;

        float minX = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        float maxX = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;

        float randH = Random.Range(minY, maxY);
        float randX = Random.Range(minX, maxX);

        GameObject n_route_original = Instantiate(route_original);
        n_route_original.transform.parent = this.transform;
        n_route_original.transform.position = new Vector2(randX, randH);
        n_route_original.name = "rotas"+n_rotas;
        routes.Add(n_route_original);
        n_rotas++;

        // Awake always leaves at least two routes, so the previous element exists.
        GameObject previous = routes[routes.Count - 2];
        GameObject current = routes[routes.Count - 1];
        Vector2 previous_last_position = previous.GetComponent<routeScript>().last_position;
        Vector2 current_initial_position = current.GetComponent<routeScript>().initial_position;

        current.transform.position = previous.transform.position;
        Vector3 change_position = previous_last_position - current_initial_position;
        current.transform.position += change_position;

        // Returns the new clone, which is already added to routes.
        return current;
    }
}
