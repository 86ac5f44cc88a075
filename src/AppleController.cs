/*
 * Makes a falling object that, one second after it spawns, drops straight down at a fixed speed.
 * It ends its fall either when it touches an object tagged targetTag or after four seconds of
 * falling. In both cases it sends targetMessage to the WaterController object found above that
 * tagged object, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppleController : MonoBehaviour
{
    public string targetTag;
    GameObject targetObject;
    public string targetMessage;

    private Rigidbody2D rb;

    private float speed = 2f;
    private float amount = 0.1f;
    private bool shaking = false;
    private bool falling = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Walks up from the tagged object to its WaterController parent, so messages go to that
        // object.
        targetObject = GameObject.FindGameObjectWithTag(targetTag).GetComponentInParent<WaterController>().gameObject;
        StartCoroutine(ExecuteAfterTime(1));
            
    }
    void Update()
    {
        // Velocity is overwritten every frame, so gravity and collisions never change the fall of
        // 4 units per second.
        if(falling)
            rb.velocity = Vector2.down * 4;
    }
    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        shaking = false;
        falling = true;

        yield return new WaitForSeconds(4f);
        targetObject.SendMessage(targetMessage);
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == targetTag)
        {
            targetObject.SendMessage(targetMessage);
            // Stops the timer coroutine so its own SendMessage cannot also fire for this apple.
            StopAllCoroutines();
            Destroy(gameObject);
        }
        
    }
}
