using UnityEngine;

public class AppleSpawner : MonoBehaviour
{
    public GameObject apple;
    public float lifetime = 15f;
    // Start is called before the first frame update
    void Start()
    {
        // Spawns every seven seconds, first after seven, until disabled or destroyed.
        InvokeRepeating("AppleSpawn", 7.0f, 7.0f);
    }

    void AppleSpawn()
    {
        Instantiate(apple, new Vector3(transform.position.x + Random.Range(-0.6f, 0.6f), transform.position.y + 0.3f, 0), Quaternion.identity);
    }
}
