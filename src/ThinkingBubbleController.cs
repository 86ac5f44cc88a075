/*
 * Shows one entry of needs at a time, starting at index 0, and moves to the next one on each
 * NextNeed call. Each frame it eases toward a point 1.75 right of and 1.5 above the Player.
 */
using UnityEngine;

public class ThinkingBubbleController : MonoBehaviour
{
    private GameObject player;
    public GameObject[] needs;
    private int curNeed = 0;

    // Start is called before the first frame update
    void Start()
    {
        needs[curNeed].SetActive(true);

    }

    // Update is called once per frame
    void LateUpdate()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x + 1.75f, player.transform.position.y + 1.5f, transform.position.z), 6f * Time.deltaTime);
    }

    public void NextNeed()
    {
        Debug.Log("Ollaan nextneedissä ja " + curNeed);
        // Hides the current need before showing the next, so only one is visible at a time.
        needs[curNeed].gameObject.SetActive(false);
        curNeed ++;
        needs[curNeed].gameObject.SetActive(true);
    }
}
