using UnityEngine;

public class Rotation : MonoBehaviour {
    public float vitesse = 5f;

	// Update is called once per frame
	void Update () {
        // Turns by vitesse degrees each frame, so the speed depends on frame rate.
        transform.Rotate(new Vector3(0, 0, vitesse));
	}
}
