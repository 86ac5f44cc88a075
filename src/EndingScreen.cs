using UnityEngine;

public class EndingScreen : MonoBehaviour
{
    SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Adds 0.002 alpha per physics step, so about 500 steps reach full opacity.
    /// </summary>
    void FixedUpdate()
    {
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, sr.color.a + 0.002f);
    }
}
