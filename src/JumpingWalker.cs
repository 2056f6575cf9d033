/*
 * Runs a side-scrolling jump game in phases. The first CompletedAction moves from 0 to 1 and
 * enables the player. The next launches the first jump and enters phase 2. In phase 2, Update
 * pushes the player right while scrollRight holds and jumps on click when canJump is set.
 * Collisions forwarded from PlataArea stop or restore scrolling and jumping, and pickups raise
 * speed and jump strength. The finish calls plsc.Enhance and enters phase 3.
 */
using UnityEngine;

public class JumpingWalker : Coordinator
{
    public float speed = 2f;
    public float strength = 5f;
    public SpriteRenderer floor;
    public Sound jump;
    public Sounds notes;
    public GameObject player;

    private Rigidbody2D playerRB;
    private PlataPlayer playerPL;
    private float base_speed;
    /// <summary>
    /// 0 before start, 1 waiting for the launch, 2 running, 3 finished. The handlers and Update
    /// each check it and ignore other phases.
    /// </summary>
    private int phase = 0;
    private bool canJump = false;
    private bool scrollRight;
    public PlayScript plsc;

    void Start()
    {
        playerRB = player.GetComponent<Rigidbody2D>();
        playerPL = player.GetComponent<PlataPlayer>();
    }

    public override void CompletedAction()
    {
        if (phase == 0)
        {
            phase = 1;
            playerPL.enabled = true;
            playerPL.Act(2, true, true);
        }

        else if (phase == 1)
        {
            playerPL.enabled = false;
            playerPL.Act(1, false);
            // The launch sets vertical velocity only; Update supplies horizontal speed each frame
            // once scrollRight is true.
            playerRB.velocity = new Vector3(0, strength);
            scrollRight = true;
            canJump = false;
            jump.Play();
            phase = 2;
        }
    }

    public void CollisionStart(Collision2D what)
    {
        if (phase != 2)
        {
            return;
        }

        // Any solid contact in phase 2 re-enables jumping and switches to animation 0. Obstacle
        // and Finish tags on otherCollider also stop the scroll.
        if (what.otherCollider.CompareTag("Floor"))
        {
            // do nothing
        }
        else if (what.otherCollider.CompareTag("Obstacle") || what.otherCollider.CompareTag("Finish"))
        {
            scrollRight = false;
        }

        canJump = true;
        playerPL.Act(0);
    }

    public void CollisionStart(Collider2D who, GameObject what)
    {
        if (!(phase == 1 || phase == 2))
        {
            return;
        }

        // An inactive object is a pickup already taken, so it cannot be counted twice.
        if (!what.activeSelf)
        {
            return;
        }
        if (what.CompareTag("Obstacle"))
        {
            scrollRight = false;
            canJump = false;
        }
        else if (what.CompareTag("Pickup"))
        {
            what.SetActive(false);
            // Each pickup adds 0.001 to both base_speed and strength.
            base_speed += 0.001f;
            strength += 0.001f;
            notes.PlayRandom();
        }
        else if (what.CompareTag("Finish"))
        {
            plsc.Enhance();
            scrollRight = false;
            canJump = false;
            // Update only moves the player in phase 2, so from here on it does not move the
            // player.
            phase = 3;
        }
    }

    public void CollisionEnd(Collision2D what)
    {
        if (what == null)
        {
            return;
        }
        if (!(phase == 1 || phase == 2))
        {
            return;
        }

        if (what.otherCollider.CompareTag("Floor"))
        {
            // do nothing
        }
        else if (what.otherCollider.CompareTag("Obstacle"))
        {
            // Leaving an obstacle lets scrolling resume.
            scrollRight = true;
        }
    }

    public void CollisionEnd(Collider2D who, GameObject what)
    {
    }



    void Update()
    {
        // only move while in the right places
        if (phase == 2)
        {
            // let the varibale scroll only when moving
            if (scrollRight)
            {
                // Horizontal speed is base_speed + speed, and speed grows by 0.03 per second of
                // scrolling (0.001 × 30 per second of deltaTime). Any stop resets it to 1.5.
                playerRB.velocity = new Vector3(base_speed + speed, playerRB.velocity.y);
                speed += 0.001f * Time.deltaTime * 30;
            }
            else
            {
                speed = 1.5f;
            }

            // jump. Player collider detection is weird, so it needs to remain a global check
            if (canJump && Input.GetMouseButtonDown(0) && !Global.pause)
            {
                playerPL.Act(1, false);
                playerRB.velocity = new Vector3(0, strength);
                scrollRight = true;
                canJump = false;
                jump.Play();
            }
        }
    }
}
