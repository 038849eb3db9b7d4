/*
 * Moves this object after targetTransform through a JiggleSpring, so it trails the target with
 * spring lag.
 */
using UnityEngine;

public class SpringyFollow : MonoBehaviour
{
    public float springMass = 1.0f,
        springGravity,
        springStiffness = 0.2f,
        springDamping = 0.7f;

    public Transform targetTransform;
    private JiggleSpring jiggle;

    // Start is called before the first frame update
    void Start()
    {
        // The spring starts from this object's current position.
        jiggle = new JiggleSpring(transform.position, springMass, springGravity, springStiffness, springDamping);
    }

    // Update is called once per frame
    void Update()
    {
        // Copying the public settings every frame lets Inspector edits take effect while the game
        // runs.
        jiggle.v_mass = springMass;
        jiggle.v_gravity = springGravity;
        jiggle.v_stiffness = springStiffness;
        jiggle.v_damping = springDamping;
        jiggle.update(targetTransform.position);

        transform.position = jiggle.pos;
    }
}
