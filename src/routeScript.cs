/*
 * Generates a random Bézier curve inside the object's BoxCollider2D. Awake picks control points
 * within the collider bounds and turns each into a child object. It also records the curve's start
 * and a point near its end, which CreatePathsScript uses to chain routes.
 */
using System.Collections.Generic;
using UnityEngine;

public class routeScript : MonoBehaviour
{
    [SerializeField]
    private List<Transform> ctrl_pts;
    public List<Vector2> positions;
    private BoxCollider2D box_coll;

    public Vector2 initial_position;
    public Vector2 last_position;

    private void Awake()
    {
        // Integer Random.Range excludes 6, so there are two to five control points, which keeps
        // the factorials at most 4! = 24.
        int num_pts = Random.Range(2, 6);
        ctrl_pts = new List<Transform>();
        positions = new List<Vector2>();

        box_coll = transform.GetComponent<BoxCollider2D>();
        Bounds colliderBounds = box_coll.bounds;
        do
        {
            float randX = Random.Range(colliderBounds.min.x, colliderBounds.max.x);
            float randY = Random.Range(colliderBounds.min.y, colliderBounds.max.y);
            positions.Add(new Vector2(randX, randY));         
        }
        while (positions.Count < num_pts);

        for (int i = 0; i < num_pts; i++)
        {
            GameObject new_pt = new GameObject();
            new_pt.transform.parent = transform;
            new_pt.transform.position = positions[i];
            new_pt.name = i.ToString();
            ctrl_pts.Add(new_pt.transform);
        }
         // Both values are computed once here, so moving the route later leaves them unchanged
         // while Bezier itself follows the children. last_position is taken at t = 0.95, short of
         // the final control point.
         initial_position = Bezier(0.0f);
         last_position = Bezier(0.95f);
    }
     

    private void OnDrawGizmos()
    {
        for(float t = 0; t < 1; t += 0.05f)
        {
            // Draws a sphere of radius 1 every 0.05 of t, stopping just under t = 1.
            Gizmos.DrawSphere(Bezier(t), 1);
        }
    }

    private Vector3 Bezier(float t)
    {
        Vector3 bezierPoint = Vector3.zero;
        int n = ctrl_pts.Count - 1;

        for (int i = 0; i < ctrl_pts.Count; i++)
        {
            // The same Bernstein sum the ball's mover uses, reading the children's current world
            // positions.
            bezierPoint += (Fatorial(n) / (Fatorial(i) * Fatorial(n - i)))
                            * Mathf.Pow(t, i) * (Mathf.Pow(1 - t, n - i))
                            * ctrl_pts[i].position;
        }
            return bezierPoint;
    }
    private int Fatorial(int i)
    {
        if (i <= 1)
            return 1;
        else
            return i * Fatorial(i - 1);
    }
}
