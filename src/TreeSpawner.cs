using UnityEngine;

public class TreeSpawner : MonoBehaviour
{
    public GameObject tree;
    int maxToSpawn = 10;
    int spawned = 0;
    // Start is called before the first frame update
    void Start()
    {
        // Ten trees at most, the first after ten seconds then one every five.
        InvokeRepeating("SpawnTree", 10f, 5f);  
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SpawnTree()
    {
        // Whole x from 35 to 64 at a fixed height.
        Instantiate(tree, new Vector3(Random.Range(35,65), 6.08f, 0), Quaternion.identity);
        spawned ++;
        if(spawned >= maxToSpawn)
            CancelInvoke();
    }
}
