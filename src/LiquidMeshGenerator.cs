using UnityEngine;

/// <summary>
/// Fills the body of the liquid: a column from each point of the surface line down to the bottom.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class LiquidMeshGenerator : MonoBehaviour
{
    public float bottom = -5.0f;

    private BezierRenderer bezierRenderer;

    public void Initialize(BezierRenderer bezierRenderer)
    {
        this.bezierRenderer = bezierRenderer;
    }

    // Update is called once per frame
    void Update()
    {
        LineRenderer line = bezierRenderer.lineRenderer;
        Vector3[] vertices = new Vector3[line.positionCount * 2];
        int[] triangles = new int[(line.positionCount - 1) * 6];

        for (int i = 0; i < line.positionCount; i++)
        {
            // Even vertices lie on the surface, odd ones straight below at the bottom.
            Vector3 surface = line.GetPosition(i);
            vertices[i * 2] = surface;
            vertices[i * 2 + 1] = new Vector3(surface.x, bottom, surface.z);

            if (i > 0)
            {
                int t = (i - 1) * 6;
                int v = (i - 1) * 2;
                triangles[t] = v;
                triangles[t + 1] = v + 2;
                triangles[t + 2] = v + 1;
                triangles[t + 3] = v + 1;
                triangles[t + 4] = v + 2;
                triangles[t + 5] = v + 3;
            }
        }

        Mesh mesh = GetComponent<MeshFilter>().mesh;
        mesh.vertices = vertices;
        mesh.triangles = triangles;
    }
}
