/*
 * A residue blob that sticks to the first layer-3 object it hits, becoming a trigger parented to
 * it, and destroys itself once decayTime seconds of physics steps have passed, counted from its
 * first step.
 */
using UnityEngine;

public class ResidueLogic : MonoBehaviour
{
    public float stickAmount;
    public float decayTime;
    private float timer;
    private bool effects;

    private Rigidbody2D rigidbody;
    private CircleCollider2D cc;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        cc = GetComponent<CircleCollider2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            rigidbody.isKinematic = true;
            cc.isTrigger = true;
            effects = true;
            transform.SetParent(collision.transform);
            transform.tag = "Residue";

            cc.isTrigger = true;
            // With the Rigidbody2D removed, the collider simply moves with its new parent.
            Destroy(this.rigidbody);
        }
    }

    private void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        if (timer >= decayTime)
        {
            Destroy(gameObject);
        }
    }
}
