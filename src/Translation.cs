/*
 * Moves the object right at vitesse units per second and wraps it back past a limit set by its
 * tag: "Spécifique" jumps from x 350 to -50, "TravelUp" from 30 to -20; other tags never wrap.
 */
using UnityEngine;

public class Translation : MonoBehaviour {
    public float vitesse = 5f;

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + Vector3.right * vitesse * Time.deltaTime;

        if (gameObject.tag == "Spécifique")
        {
            if (transform.position.x >= 350)
            {
                Vector3 dernierepos = transform.position;
                dernierepos.x = -50;
                transform.position = dernierepos;
            }
        }
        else if (gameObject.tag == "TravelUp")
        {
            if (transform.position.x >= 30)
            {
                Vector3 dernierepos = transform.position;
                dernierepos.x = -20;
                transform.position = dernierepos;
            }
        }
    }
}
