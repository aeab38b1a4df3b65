/*
 * Destroys its own GameObject time seconds after Start runs.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	public float time = 0;

	void Start()
	{
		Destroy(this.gameObject, time);
	}
}
