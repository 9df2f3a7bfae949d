/*
 * Shows the second heart, hidden at start until static health first reaches 2; after that it shows
 * the full sprite at 2 or more and the empty one below.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coeur2 : MonoBehaviour {
    public Sprite coeur;
    public Sprite coeurVide;
    private Image image;


    // Use this for initialization
    void Start()
    {
        image = gameObject.GetComponent(typeof(Image)) as Image;
        image.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerHealth1.health >= 2)
        {
            image.sprite = coeur;
            image.enabled = true;
        }
		else
			image.sprite = coeurVide;		

    }
}
