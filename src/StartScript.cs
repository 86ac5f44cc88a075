using UnityEngine;

public class StartScript : MonoBehaviour
{
    public GameObject[] thingsToActivate;
    // Start is called before the first frame update
    void Start()
    {
        // Objects left inactive in the scene are turned on here when the game starts.
        foreach(GameObject g in thingsToActivate)
        {
            g.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
