using UnityEngine;

public class CameraController : MonoBehaviour
{
    private GameObject player;
    public GameObject endingScreen;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // The player is looked up each frame, so the camera follows whichever object currently
        // holds the tag.
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z), 2f * Time.deltaTime);

        // Past x 77 the ending screen is switched on and starts fading in.
        if(player.transform.position.x > 77f) 
            endingScreen.SetActive(true);
    }
}
