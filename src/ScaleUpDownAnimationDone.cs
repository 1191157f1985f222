using UnityEngine;

public class ScaleUpDownAnimationDone : MonoBehaviour
{

    float scale;
    float offset = -1;
    public float intensity = 0.5f;
    /// <summary>
    /// Start is called once before the first Update after the MonoBehaviour is created.
    /// </summary>
    void Start()
    {
        scale = transform.localScale.y;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // Scale sweeps between 0.9 and 1.1, starting downward. At intensity 0.5, one sweep of 0.2
        // takes 0.4 s.
        scale += offset * intensity * Time.deltaTime;
        if (scale > 1.1f)
        {
            scale = 1.1f;
            offset = -1;
        }
        else if (scale < 0.9f)
        {
            scale = 0.9f;
            offset = 1;
        }

        // x and y are both set to the same value, which replaces any separate x scale.
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }
}
