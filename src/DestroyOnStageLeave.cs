using UnityEngine;

public class DestroyOnStageLeave : MonoBehaviour
{
	// Destroy this object if it falls to below -6
	private void FixedUpdate()
	{
		// Checked every physics step; reaching exactly -6 also removes the object.
		if (transform.position.y <= -6f)
		{
			Destroy(gameObject);
		}
	}
}
