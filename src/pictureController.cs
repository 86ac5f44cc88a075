using UnityEngine;

public class pictureController : MonoBehaviour
{
    public GameObject nextGameObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any key swaps to the next object, so screens can be chained one after another.
        if(Input.anyKeyDown)
        {
            nextGameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
