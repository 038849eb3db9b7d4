using UnityEngine;

/// <summary>
/// A damped spring that moves pos one step toward a target on each update call; its velocity is
/// kept between calls, so the point overshoots and settles.
/// </summary>
public class JiggleSpring
{
    public Vector3 pos;
    public float v_mass;
    public float v_gravity;
    public float v_stiffness;
    public float v_damping;

    private Vector3 velocity = Vector3.zero;

    public JiggleSpring(Vector3 pos, float mass, float gravity, float stiffness, float damping)
    {
        this.pos = pos;
        v_mass = mass;
        v_gravity = gravity;
        v_stiffness = stiffness;
        v_damping = damping;
    }

    public void update(Vector3 target)
    {
        // Pull toward the target plus the weight; damping is the share of velocity kept each step.
        Vector3 force = (target - pos) * v_stiffness + Vector3.down * v_gravity * v_mass;
        velocity = (velocity + force / v_mass) * v_damping;
        pos += velocity;
    }
}
