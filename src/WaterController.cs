/*
 * Raises a water level from waterMin toward waterMax. Each RaiseWater call adds fraction to the
 * target height, which is capped at waterMax. Past 20% of the range it activates nextStep. On
 * reaching waterMax it removes the RainSpawner and this component, so the level stays where it is.
 */
using UnityEngine;

public class WaterController : MonoBehaviour
{
    public float waterMin;
    public float waterMax;
    public float speed = 1.0f;
    private float startTime;
    public float fraction = 1;
    private float distCovered = 0.0f;
    private float journeyLength;
    public GameObject nextStep;

    void Start()
    {
        transform.position = new Vector2(0, waterMin);
        startTime = Time.time;
        journeyLength = waterMax - waterMin;
    }

    // Update is called once per frame
    void Update()
    {
        
        float val;
        // Caps the target: with min 0, max 10 and fraction 1, twelve raises still give 10.
        if(waterMin + distCovered > waterMax)
        {
            val = waterMax;
        }else
            val = waterMin + distCovered;


        // Lerp clamps t to the range 0 to 1, so the position eases up to the current target and
        // then stays there.
        transform.position = Vector2.Lerp(new Vector2(0, waterMin), new Vector2(0, val), (Time.time - startTime) * speed/ distCovered);


        // With min 0 and max 10, nextStep activates once y reaches 2.
        if (transform.position.y >= waterMin + (journeyLength * 0.2))
        {
            nextStep.SetActive(true);
        }
        if(Mathf.Approximately(transform.position.y, waterMax))
        {
            Destroy(GameObject.FindGameObjectWithTag("Manager").GetComponent<RainSpawner>());
            Destroy(this);
        }

    }

    public void RaiseWater()
    {
        distCovered += fraction;


    }


}
