/*
 * Draws a chain of cubic Bézier segments through a LineRenderer. Control points are read in groups
 * of four that share their end points, segment j starting at index 3j, so curveCount, fixed in
 * Initialize as length / 3, must be computed after the points are set. Each segment is sampled
 * segmentCount times at t = i / segmentCount, and Update redraws the whole curve every frame.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class BezierRenderer : MonoBehaviour
{
    public int segmentCount = 50;
    private Vector3[] controlPoints = new Vector3[0];
    public Vector3[] ControlPoints { get { return controlPoints; } set { controlPoints = value; } }

    public LineRenderer lineRenderer;

    private int curveCount;

    private int layerOrder = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetControlPoints(Vector3[] newControlPoints)
    {
        controlPoints = newControlPoints;
    }

    public void Initialize()
    {
        lineRenderer.sortingLayerID = layerOrder;
        curveCount = controlPoints.Length / 3;
    }

    private void Update()
    {
        DrawCurve();
    }

    public void DrawCurve()
    {
        for (int j = 0; j < curveCount; j++)
        {
            for (int i = 1; i <= segmentCount; i++)
            {
                float t = i / (float)segmentCount;
                int nodeIndex = j * 3;

                Vector3 pixel = CalculateCubicBezierPoint(t, controlPoints[nodeIndex], controlPoints[nodeIndex + 1], controlPoints[nodeIndex + 2], controlPoints[nodeIndex + 3]);
                // The count grows one position at a time, so each SetPosition index stays in
                // range; it ends at curveCount * segmentCount, 200 for 4 segments.
                lineRenderer.positionCount = j * segmentCount + i;
                lineRenderer.SetPosition((j * segmentCount) + (i - 1), pixel);

                float crossLength = 0.2f;
                controlPoints[nodeIndex].DrawCrossAtPosition(crossLength);
                controlPoints[nodeIndex + 3].DrawCrossAtPosition(crossLength);
            }
        }
    }

    /// <summary>
    /// Bernstein form; t = 0.5 gives (p0 + 3p1 + 3p2 + p3) / 8.
    /// </summary>
    private Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tSquared = t * t;
        float uSquared = u * u;
        float uCubed = uSquared * u;
        float tCubed = tSquared * t;

        return uCubed * p0 + 3 * uSquared * t * p1 + 3 * u * tSquared * p2 + tCubed * p3;
    }
}
