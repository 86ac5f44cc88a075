using UnityEngine;

public class RainSpawner : MonoBehaviour
{
    public GameObject[] initObjects;
    public GameObject rain;

    // Start is called before the first frame update
    void Start()
    {
        // Switches on the listed objects when this spawner starts.
        foreach(GameObject g in initObjects)
        {
            g.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        if(Input.anyKeyDown)
        {
            // Each key press drops one rain object at a random whole x from -10 to 9.
            Instantiate(rain, new Vector3(Random.Range(-10,10), 4.5f, 0), Quaternion.identity);
        }
    }
}
