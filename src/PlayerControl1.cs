/*
 * Drives the player's 2D body: Update checks for ground and records a jump request in the static
 * jump flag, and FixedUpdate reads horizontal input, pushes and caps the body, turns the sprite
 * and consumes the jump. The statics h, jump and grounded are shared, so other scripts can read or
 * clear them.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl1 : MonoBehaviour
{
    [HideInInspector]
    public bool facingRight = true;
    [System.NonSerialized]
    [HideInInspector]
    public static bool jump = false;
    public float moveForce = 365f;
    public float maxSpeed = 5f;
    public AudioClip[] jumpClips;
    public float jumpForce = 1000f;
    private Transform groundCheck;
    [System.NonSerialized]
    public static bool grounded = false;
    private Animator anim;
    [System.NonSerialized]
    public static float h = 0f;
    public bool isRunningStage = false;
    
    /// <summary>
    /// Keeps input and physics handling off for the first 3.5 seconds after the object starts.
    /// </summary>
    IEnumerator Start()
    {
        enabled = false;
        yield return new WaitForSeconds(3.5f);
        enabled = true;
    }

    void Awake()
    {
        groundCheck = transform.Find("groundCheck");
        anim = GetComponent(typeof(Animator)) as Animator;
        // h is static and outlives scene reloads, so normal stages zero it on load.
        if(!isRunningStage)
            h = 0;
    }


    void Update()
    {

        grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
        if (Input.GetButtonDown("Jump") && grounded)
        {
            jump = true;
        }
    }


    void FixedUpdate()
    {
        if(!isRunningStage)
            h = Input.GetAxis("Horizontal");
        else
            h = 1;

        anim.SetFloat("Speed", Mathf.Abs(h));

        // Force is added only while speed along the input direction is below maxSpeed: with h = 1
        // and velocity.x = 5, the test 5 < 5 fails and no push is added.
        if (h * rigidbody2D.velocity.x < maxSpeed)
            rigidbody2D.AddForce(Vector2.right * h * moveForce);

        if (Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed)
            rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);

        if (h < 0 && facingRight)
        {
            Flip();
        } else if(h > 0 && !facingRight)
        {
            Flip();
        }


        if (jump)
        {
            anim.SetTrigger("Jump");
            int clipIndex = Random.Range(0, jumpClips.Length);
            AudioSource.PlayClipAtPoint(jumpClips[clipIndex], transform.position, 0.2f);
            rigidbody2D.AddForce(new Vector2(0, jumpForce));
            jump = false;
        }

    }

    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
