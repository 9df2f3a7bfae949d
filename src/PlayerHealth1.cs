/*
 * Keeps player health in a static counter read by the heart icons and updated by gold pickups, and
 * turns enemy contact, gold and leaving a "Vide" zone into damage, rewards or death. Hits are
 * rate-limited by lastHitTime; a hit at health 0 starts Death, which takes a life and reloads this
 * level or, with no lives left, resets the stats and loads level 0.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth1 : MonoBehaviour
{
    public float repeatDamagePeriod = 1.5f;
    public int damageAmount = 1;
    public string gameOver;
    [System.NonSerialized]
    public static int health = 3;
    public GameObject[] prefabHits;
    public GameObject[] prefabGolds;
    public AudioClip[] ouchClips;
	public AudioClip[] dyingClips;
    public AudioClip healthUpClip;
    public AudioClip lifeUpClip;
    private float lastHitTime;
    private Animator anim;
    private Transform pos;
    private Transform posOther;

    void Awake()
    {
        anim = GetComponent(typeof(Animator)) as Animator;
    }

    void Start()
    {
        // Starting health comes from gold already held: 0–99 gives 2, 100–199 gives 3, 200–299
        // gives 4, 300 or more gives 5; negative gold leaves it unchanged.
        if (Stats.gold >= 0 && Stats.gold < 100)
            health = 2;
        else if (Stats.gold >= 100 && Stats.gold < 200)
            health = 3;
        else if (Stats.gold >= 200 && Stats.gold < 300)
            health = 4;
        else if (Stats.gold >= 300)
            health = 5;
    }

    void Update()
    {
        // pos is refreshed every frame and is the spawn point for hit and gold effects.
        pos = transform;
        // Clamps health to 0..5 once per frame, after any change made by the collision callbacks.
        if (health <= 0)
            health = 0;

        if(health >= 5)
		    health = 5;


    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // Ignores hits within repeatDamagePeriod seconds of the last one: with 1.5 and a hit
            // at 10.0, the next can land only after 11.5.
            if (Time.time > lastHitTime + repeatDamagePeriod)
            {
                // Health 1 drops to 0 without dying; only a further hit at 0 takes the else branch
                // and kills.
                if(health > 0)
                {
                    // Clearing the static flag drops any jump queued this frame, so the hurt
                    // player does not jump.
                    PlayerControl1.jump = false;
                    health--;
                    anim.SetTrigger("Hurted");
                    int prefabIndex = Random.Range(0, prefabHits.Length);
                    Instantiate(prefabHits[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
                    int clipIndex = Random.Range(0, ouchClips.Length);
                    AudioSource.PlayClipAtPoint(ouchClips[clipIndex], transform.position, 0.2f);
                }
                else
                {
                    int prefabIndex = Random.Range(0, prefabHits.Length);
                    Instantiate(prefabHits[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
                    int clipIndex = Random.Range(0, dyingClips.Length);
                    AudioSource.PlayClipAtPoint(dyingClips[clipIndex], transform.position, 0.2f);
                    StartCoroutine(Death());
                    // Turning off the enemy's collider stops it touching the player again during
                    // the death sequence.
                    col.gameObject.collider2D.enabled = false;
                    anim.SetTrigger("Die");

                }
                lastHitTime = Time.time;
            }

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Gold")
        {
            Stats.gold++;
            posOther = other.gameObject.transform;

            // Same milestone rules as the gold pickup script: exact totals of 100, 200 and 300 set
            // health; 50, 150 and 250 add a life.
            if (Stats.gold == 100)
            {
                health = 3;
                AudioSource.PlayClipAtPoint(healthUpClip, transform.position, 0.2f);
            }
            else if (Stats.gold == 200)
            {
                health = 4;
                AudioSource.PlayClipAtPoint(healthUpClip, transform.position, 0.2f);
            }
            else if (Stats.gold == 300)
            {
                health = 5;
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
            else if (Stats.gold == 250)
            {
                Stats.life++;
                AudioSource.PlayClipAtPoint(lifeUpClip, transform.position, 0.2f);
            }
            int prefabIndex = Random.Range(0, prefabGolds.Length);
            Instantiate(prefabGolds[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
            Destroy(other.gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Same hit logic as OnCollisionEnter2D, for enemies whose colliders are triggers, checked
        // again each physics step while they overlap.
        if (other.gameObject.tag == "Enemy" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            if (health > 0)
            {
                PlayerControl1.jump = false;
                health--;
                anim.SetTrigger("Hurted");
                int prefabIndex = Random.Range(0, prefabHits.Length);
                Instantiate(prefabHits[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
                int clipIndex = Random.Range(0, ouchClips.Length);
                AudioSource.PlayClipAtPoint(ouchClips[clipIndex], transform.position, 0.2f);
            }
            else
            {
                int prefabIndex = Random.Range(0, prefabHits.Length);
                Instantiate(prefabHits[prefabIndex], new Vector3(pos.position.x, pos.position.y, pos.position.z - 15), Quaternion.identity);
                int clipIndex = Random.Range(0, dyingClips.Length);
                AudioSource.PlayClipAtPoint(dyingClips[clipIndex], transform.position, 0.2f);
                StartCoroutine(Death());
                Collider2D[] colliders = other.gameObject.GetComponents(typeof(Collider2D)) as Collider2D[];
                for (int i = 0; i < colliders.Length; i++)
                    colliders[i].enabled = false;

                anim.SetTrigger("Die");

            }
            lastHitTime = Time.time;
        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving a "Vide" trigger counts as a fall: controls are turned off and Death runs,
        // subject to the same repeat-hit delay.
        if (other.gameObject.tag == "Vide" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            (GetComponent(typeof(PlayerControl1)) as PlayerControl1).enabled = false;
            int clipIndex = Random.Range(0, dyingClips.Length);
            AudioSource.PlayClipAtPoint(dyingClips[clipIndex], transform.position, 0.2f);
            StartCoroutine(Death());
            lastHitTime = Time.time;
        }
    }

    public IEnumerator Death()
    {
        Stats.life--;
        (GetComponent(typeof(PlayerControl1)) as PlayerControl1).enabled = false;
        // Time runs at half speed for one scaled second, about two real seconds, and is set back
        // to normal before the level changes.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(1);
        Time.timeScale = 1f;
        // With lives left the current level reloads; otherwise gold and lives reset to 0 and 3 and
        // level 0 loads.
        if (Stats.life > 0)
            Application.LoadLevel(Application.loadedLevel);
        else
        {
            Stats.gold = 0;
            Stats.life = 3;
            Application.LoadLevel(0);
        }            
    }
}
