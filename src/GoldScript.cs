/*
 * When this object's trigger touches a "Gold"-tagged object, adds one to the shared static gold
 * total, applies milestone rewards, spawns a random effect prefab at the coin and destroys the
 * coin. Rewards fire only on exact totals, so each fires once per climb through that number.
 */
using UnityEngine;

public class GoldScript : MonoBehaviour {
    public GameObject[] prefabGolds;
    public AudioClip healthUpClip;
    public AudioClip lifeUpClip;
    private Transform pos;
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Gold")
        {
            Stats.gold++;
            pos = other.gameObject.transform;
            
            // Health is set, not added: reaching 100, 200 or 300 gold sets health to 3, 4 or 5.
            if (Stats.gold == 100)
            {
                PlayerHealth1.health = 3;
                AudioSource.PlayClipAtPoint(healthUpClip, transform.position, 0.2f);
			}
            else if (Stats.gold == 200)
            {
                PlayerHealth1.health = 4;
                AudioSource.PlayClipAtPoint(healthUpClip, transform.position, 0.2f);
			}
            else if (Stats.gold == 300)
            {
                PlayerHealth1.health = 5;
                AudioSource.PlayClipAtPoint(healthUpClip, transform.position, 0.2f);
			}
			
            if (Stats.gold == 50)
            {
                Stats.life++;
                AudioSource.PlayClipAtPoint(lifeUpClip, transform.position, 0.2f);
            }
            else if (Stats.gold == 150)
            {
                Stats.life++;
                AudioSource.PlayClipAtPoint(lifeUpClip, transform.position, 0.2f);
            }
            else if(Stats.gold == 250)
            {
                Stats.life++;
                AudioSource.PlayClipAtPoint(lifeUpClip, transform.position, 0.2f);
            }
            int prefabIndex = Random.Range(0, prefabGolds.Length);
            // The effect spawns 15 units lower in z than the coin.
            Instantiate(prefabGolds[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
            Destroy(other.gameObject);
        }
    }
}
