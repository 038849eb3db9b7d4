/*
 * Animates a wavy liquid surface drawn as a chain of cubic Bézier segments. Start lays the points
 * out evenly along x, flattens their origins and handles into the control list the renderer reads,
 * and hands that list to the renderer and the mesh generator. Each frame, Update pushes points
 * away from the two players, lets a spring pull each displaced point back towards a target that
 * rises and falls with three summed sine waves, recomputes smooth handles from the neighbours, and
 * writes the results back into the same list slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BezierLiquid : MonoBehaviour
{
    public Vector3 originOffset = Vector3.zero;
    public int numBezierPoints = 5;
    public float pointSpacing = 1.0f;

    /// <summary>
    /// Handle length as a fraction of the distance to a neighbouring point.
    /// </summary>
    [Range(0f, 1f)] 
    public float bezierHandleLength = 0.5f;

    [Header("Sine A")]
    public float sineAFrequency = 1.64f;
    public float sineAAmplitude = 0.54f;
    public float sineATimeScale = 1.92f;

    [Header("Sine B")]
    public float sineBFrequency = 1.64f;
    public float sineBAmplitude = 0.54f;
    public float sineBTimeScale = 1.92f;

    [Header("Sine C")]
    public float sineCFrequency = 1.64f;
    public float sineCAmplitude = 0.54f;
    public float sineCTimeScale = 1.92f;

    public BezierRenderer bezierRenderer;
    public LiquidMeshGenerator liquidMesh;

    private Vector3 origin = Vector3.zero;

    private List<BezierPoint> bezierPoints = new List<BezierPoint>();
    private List<Vector3> controlPoints = new List<Vector3>();

    /// <summary>
    /// Start of the two-second ramp in Update during which the spring's effect fades in.
    /// </summary>
    private float gameStartTime;

    // Start is called before the first frame update
    void Start()
    {
        gameStartTime = Time.time;

        bezierPoints = new List<BezierPoint>();

        for (int i = 0; i < numBezierPoints; i++)
        {
            Vector3 newOrigin = origin + originOffset;
            newOrigin.x += pointSpacing * i;

            // Both handles start on the point itself, so the first curve is flat until Update
            // computes real handles.
            Vector3 handleA = UnityEngine.Random.insideUnitSphere * 0.0f;
            Vector3 handleB = UnityEngine.Random.insideUnitSphere * 0.0f;
            handleA.z = 0;
            handleB.z = 0;

            bezierPoints.Add(new BezierPoint(newOrigin, newOrigin + handleA, newOrigin + handleB));
        }

        controlPoints = new List<Vector3>();

        // Layout is origin and handleB for the first point, then handleA, origin and handleB for
        // each later one: 3n - 1 entries, 14 for five points. Update relies on this exact order
        // and length.
        for (int i = 0; i < bezierPoints.Count; i++)
        {
            if (i != 0)
            {
                controlPoints.Add(bezierPoints[i].handleA);
            }
            controlPoints.Add(bezierPoints[i].origin);
            controlPoints.Add(bezierPoints[i].handleB);
        }

        // The points must be set before Initialize, which derives the segment count from the array
        // length.
        bezierRenderer.SetControlPoints(controlPoints.ToArray());
        bezierRenderer.Initialize();
        bezierRenderer.DrawCurve();

        liquidMesh.Initialize(bezierRenderer);
    }

    // Update is called once per frame
    void Update()
    {
        int index = 0;

        BezierPoint pointM1 = null;
        BezierPoint pointM = null;
        BezierPoint pointP1 = null;
        

        // A distance of minus the camera's z puts the point on the z = 0 plane for a camera
        // looking along +z; z is then pinned to the liquid's plane.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, -Camera.main.transform.position.z));
        mousePos.z = originOffset.z;
        mousePos.DrawCrossAtPosition(1f);

        for (int i = 0; i < bezierPoints.Count; i++)
        {
            pointM = bezierPoints[i];
            if (i < bezierPoints.Count - 1)
            {
                pointP1 = bezierPoints[i + 1];
            }
            else
            {
                pointP1 = null;
            }

            // Calculate hovering velocity
            if (GameManager.instance != null && GameManager.instance.Player1 != null && GameManager.instance.Player2 != null)
            {
                // The velocity is replaced each frame while both players exist; otherwise the old
                // velocity only decays.
                PlayerController[] players = new PlayerController[] { GameManager.instance.Player1, GameManager.instance.Player2 };
                Vector3 totalVelocity = Vector3.zero;
                foreach (PlayerController player in players)
                {
                    // Points from the player to the point, so the push moves the point away.
                    Vector3 direction = pointM.originDynamic - player.transform.position;
                    float dist = direction.magnitude;
                    float a = -5.0f;
                    float b = -0.7f;
                    // Logistic falloff: im = exp(-5(dist - 0.7)). At 0.7 units the weight is 0.5
                    // and the push is 0.7 * 0.5 * 50 = 17.5; at 1.7 units it is about 0.0067, a
                    // push near 0.57; at distance zero the push vanishes.
                    float im = Mathf.Exp((dist + b) *a);
                    float weight =  im / (1+im);

                    direction *= weight * 50.0f;
                    totalVelocity += direction;
                    Debug.DrawRay(pointM.originDynamic, direction, Color.magenta);
                }
                pointM.velocity = totalVelocity;
            }

            pointM.originDynamic += pointM.velocity * Time.deltaTime;
            // Frame-rate independent decay of 1% per 16 ms; a 32 ms frame scales by 0.99² =
            // 0.9801.
            pointM.velocity *= Mathf.Pow(0.99f, Time.deltaTime / 0.016f);
            // The spring is placed at the displaced position each frame before being updated with
            // origin as its target.
            pointM.spring.pos = pointM.originDynamic;
            pointM.spring.update(pointM.origin);

            // t goes from 0 to 1 over the first two seconds; at one second the point sits halfway
            // between origin and the spring's result. Origin still holds last frame's target here,
            // since it is recomputed below.
            float t = (Time.time - gameStartTime) * 0.5f;
            t = Mathf.Clamp(t, 0f, 1f);
            pointM.originDynamic = Vector3.Lerp(pointM.origin, pointM.spring.pos, t);

            pointM.origin.z = originOffset.z;
            pointM.origin.x = pointSpacing * i;
            pointM.origin.x += originOffset.x;
            pointM.origin.y = originOffset.y;
            // With the default values all three waves match, so their sum is 1.62 * sin(1.92 time
            // + 1.64 i).
            pointM.origin.y += Mathf.Sin(Time.time * sineATimeScale + i * sineAFrequency) * sineAAmplitude;
            pointM.origin.y += Mathf.Sin(Time.time * sineBTimeScale + i * sineBFrequency) * sineBAmplitude;
            pointM.origin.y += Mathf.Sin(Time.time * sineCTimeScale + i * sineCFrequency) * sineCAmplitude;

            Vector3 n1 = Vector3.zero;
            Vector3 n2 = Vector3.zero;
            if (pointP1 != null)
            {
                // n1 is the scaled forward difference and n2 the backward one.
                n1 = (pointP1.originDynamic - pointM.originDynamic) * bezierHandleLength;
            }
            if (pointM1 != null)
            {
                n2 = (pointM.originDynamic - pointM1.originDynamic) * bezierHandleLength;
            }

            if (pointP1 != null && pointM1 != null)
            {
                // Inner points use the averaged tangent with mirrored handles, so adjacent
                // segments join smoothly. Neighbours at x = 0 and 2 around x = 1 with length 0.5
                // give handles at 0.5 and 1.5.
                pointM.handleB = pointM.originDynamic + (n1 + n2) * 0.5f;
                pointM.handleA = pointM.originDynamic - (n1 + n2) * 0.5f;
            }
            else if (pointP1 != null)
            {
                pointM.handleB = pointM.originDynamic + n1;
                pointM.handleA = pointM.originDynamic - n1;
            }
            else if (pointM1 != null)
            {
                pointM.handleB = pointM.originDynamic + n2;
                pointM.handleA = pointM.originDynamic - n2;
            }

            Debug.DrawLine(pointM.originDynamic, pointM.handleA, Color.green);
            Debug.DrawLine(pointM.originDynamic, pointM.handleB, Color.blue);

            pointM1 = pointM;
        }

        // Rewrites the slots in the same order as Start, so the list never grows. The last point's
        // handleB is written but falls outside every segment the renderer draws.
        for (int i = 0; i < bezierPoints.Count; i++)
        {
            if (i != 0)
            {
                controlPoints[index] = bezierPoints[i].handleA;
                index++;
            }
            controlPoints[index] = bezierPoints[i].originDynamic;
            index++;
            controlPoints[index] = bezierPoints[i].handleB;
            index++;
        }

        bezierRenderer.SetControlPoints(controlPoints.ToArray());
    }

    /// <summary>
    /// Latest pointer screen position, filled by the input callback below and read in Update.
    /// </summary>
    private Vector2 mousePosition;
    public void GetMousePosition(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
    {
        mousePosition = ctx.ReadValue<Vector2>();
    }
}

/// <summary>
/// Holds a point's rest target (origin), its displaced position (originDynamic), its two handles
/// and its push velocity.
/// </summary>
public class BezierPoint
{
    public Vector3 origin;
    public Vector3 handleA;
    public Vector3 handleB;
    public Vector3 velocity = Vector3.zero;
    public float springStiffness = 1f;
    public float springDampening;

    public Vector3 originDynamic;
    public JiggleSpring spring;

    public BezierPoint(Vector3 origin, Vector3 handleA, Vector3 handleB)
    {
        this.origin = origin;
        this.handleA = handleA;
        this.handleB = handleB;
        originDynamic = origin;

        // The spring is given no gravity.
        float mass = 4f;
        float gravity = 0f;
        float stiffness = 0.3f;
        float damping = 0.98f;

        this.spring = new JiggleSpring(origin, mass, gravity, stiffness, damping);
    }
}
