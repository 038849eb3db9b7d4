using UnityEngine;

public class BlackHole : MonoBehaviour
{
	// Public fields
	public float attractionForce;

	public void SetAttractionForce(float attractionForce)
	{
		this.attractionForce = attractionForce;
	}

	private void FixedUpdate()
	{
		// Run a circle cast out from it in order to detect the player
		RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 5f, Vector2.zero);
		// Only objects tagged "Player" within radius 5 are pulled; all other hits are ignored.
		foreach (RaycastHit2D hit in hits)
		{
			if (hit.transform.tag == "Player") // If the player is detected, pull a little toward the black hole
			{
				// Points from the player to the hole and is not normalised, so the pull grows with
				// distance: four units away gives four times attractionForce.
				Vector2 dif = -(hit.transform.position - transform.position);
				hit.transform.gameObject.GetComponent<Rigidbody2D>().AddForce(dif * attractionForce);
				//Canceling out the player's gravity to make this quicker
				hit.transform.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -Physics2D.gravity);
			}
		}
	}
}
