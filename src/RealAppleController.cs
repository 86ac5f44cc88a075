/*
 * Lets the object hang until three seconds have passed, then makes its rigidbody non-kinematic so
 * physics drops it. Four seconds after that the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RealAppleController : MonoBehaviour
{
    public string targetTag;
    GameObject targetObject;
    public string targetMessage;
    private Rigidbody2D rb;
    private bool falling = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(ExecuteAfterTime(3));
        
    }
    void Update()
    {
        // This is reapplied every frame once falling is set, and nothing switches it back.
        if (falling)
            rb.isKinematic = false;
    }
    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        falling = true;
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
}
