/*
 * Handles the player entering and leaving this trigger. On entry this sprite turns grey, drops to
 * sorting order 0 and reveals the cave object. On exit it gets its original colour back, returns
 * to order 11 and hides the cave again.
 */
using UnityEngine;

public class CaveTransition : MonoBehaviour
{
    private Color color1;
    private Color color2 = Color.grey;
    public GameObject cave;

    // Start is called before the first frame update
    void Start()
    {
        // Captured before any change, so every exit restores the sprite's starting colour.
        color1 = GetComponent<SpriteRenderer>().color;
        cave.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GetComponent<SpriteRenderer>().sortingOrder = 0;
            GetComponent<SpriteRenderer>().color = color2;
            cave.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GetComponent<SpriteRenderer>().sortingOrder = 11;
            GetComponent<SpriteRenderer>().color = color1;
            cave.SetActive(false);
        }
    }
}
