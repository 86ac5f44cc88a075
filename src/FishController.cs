/*
 * Controls the player creature, which swims or walks depending on the trigger zone it is in.
 * Eating objects tagged "Eat" raises evoStage, which drives its sprite, its speed and which
 * actions are open to it. The ThinkingBubbleController is advanced at set stages. At stage 6 the
 * branch can be picked up, which opens the cave. The held branch is shown burning while the
 * creature is inside the cave.
 */
using UnityEngine;

public class FishController : MonoBehaviour
{
    private Rigidbody2D rb;
    int evoStage = 0;
    [SerializeField]
    bool swimming = true;
    [SerializeField] 
    bool walking = true;

    public Sprite[] fishSprites;

    public GameObject thinkBubble;
    SpriteRenderer spriteRend;
    int applesEaten = 0;

    bool branchTaken = false;
    public GameObject branch;
    public GameObject branchFire;

    public GameObject caveBlocker;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRend = GetComponent<SpriteRenderer>();
        spriteRend.sprite = fishSprites[evoStage];
    }

    // Update is called once per frame
    void Update()
    {
        if (swimming)
        {
            float speed = 90 * Time.deltaTime;
            // Horizontal input turns the body at up to 90 degrees per second; the minus sign makes
            // positive input turn clockwise.
            rb.SetRotation(rb.rotation + Input.GetAxis("Horizontal") * -speed);
            // Thrust follows the facing direction: Vertical input times (evoStage + 1), rotated by
            // rb.rotation degrees. At stage 2 with full input that is 3 units per second.
            rb.velocity = new Vector2(Input.GetAxis("Vertical") * (evoStage + 1), 0).Rotate(rb.rotation);
        }
        else if (walking)
        {
            // Walking only moves from stage 4 on, and it keeps the vertical velocity so gravity
            // still acts.
            if(evoStage >= 4)
                rb.velocity = new Vector2(Input.GetAxis("Horizontal") * (evoStage + 1), rb.velocity.y);
        }
        
    }

    void LateUpdate()
    {
        if (walking)
        {
            if (rb.velocity.x > 0)
            {
                spriteRend.flipX = false;
            }
            if (rb.velocity.x < 0)
            {
                spriteRend.flipX = true;
            }
        }
        else if (swimming)
        {
            // While swimming the body rotates, so the sprite mirrors on flipY instead of flipX.
            if (rb.velocity.x > 0)
            {
                spriteRend.flipY = false;
            }
            if (rb.velocity.x < 0)
            {
                spriteRend.flipY = true;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Eat")
        {
            Destroy(collision.gameObject);
            if (evoStage <= 4)
            {
                evoStage++;
                
                // Sprites are indexed only up to stage 4, so fishSprites needs at least five
                // entries.
                if (evoStage <= 4)
                    gameObject.GetComponent<SpriteRenderer>().sprite = fishSprites[evoStage];
            }
            // The eat that reaches stage 4 counts as the first apple, so nine more eats at stage 5
            // are needed to reach 10.
            if (applesEaten < 10 && evoStage >= 4)
                applesEaten++;

            // On reaching stage 4 the creature jumps straight to stage 5 in the same collision.
            // Ten apples then move it from 5 to 6.
            if (evoStage == 4 || (applesEaten >= 10 && evoStage == 5))
            {
                thinkBubble.GetComponent<ThinkingBubbleController>().NextNeed();
                evoStage++;
            }
        }
        else if (collision.gameObject.tag == "Branch" && evoStage == 6)
        {
            // This only happens at stage 6: the branch is shown as held, the cave blocker is
            // removed and the stage becomes 7.
            branch.SetActive(true);
            Destroy(collision.gameObject);
            branchTaken = true;
            caveBlocker.SetActive(false);
            thinkBubble.GetComponent<ThinkingBubbleController>().NextNeed();
            evoStage++;
        }

        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Swimming"))
        {
            swimming = true;
            walking = false;
            // Gravity is off in water; flipX is reset because swimming mirrors on flipY.
            rb.gravityScale = 0;
            spriteRend.flipX = false;
        }
        else if (collision.CompareTag("Walking"))
        {
            swimming = false;
            walking = true;
            rb.gravityScale = 1;
        }

        // This runs for every overlapping trigger each physics step, so any non-cave trigger
        // resets the branch to its plain state.
        if (collision.CompareTag("Cave") && evoStage > 5 && branchTaken)
        {
            branch.SetActive(false);
            branchFire.SetActive(true);
        }
        else if (branchTaken)
        {
            branch.SetActive(true);
            branchFire.SetActive(false);
        }

    }
    void OnTriggerExit2D(Collider2D collision)
    {
    }

   
}
