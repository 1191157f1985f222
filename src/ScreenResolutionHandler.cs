using UnityEngine;

public class ScreenResolutionHandler : MonoBehaviour
{
    public Transform up;
    public Transform down;
    public Transform left;
    public Transform right;

    /// <summary>
    /// Design aspect ratio that the device ratio is compared against.
    /// </summary>
    float defaultRatio = Constant.SCREEN_WIDTH/Constant.SCREEN_HEIGHT;

    /// <summary>
    /// Static, so every instance shares these values. They keep 800 x 480 unless all four walls are
    /// assigned.
    /// </summary>
    public static float screenWorldWidth = Constant.SCREEN_WIDTH;   // Screen WorldWidth
    public static float screenWorldHeight = Constant.SCREEN_HEIGHT;  // Screen WorldHeight
    

    public void Start()
    {
        float ratio = (float)Screen.width / Screen.height;
        Vector3 scale = this.transform.localScale;
        // Only x is stretched. For example, with a design ratio of 800/480 ≈ 1.667 on a 2.0
        // screen, the x scale becomes about 1.2.
        transform.localScale = new Vector3(ratio / defaultRatio, scale.y, scale.z);

        CalculateWorldDimensions();
    }

    void CalculateWorldDimensions()
    {
        // Ensure you have references to your wall GameObjects
        if (up != null && down != null && left != null && right != null)
        {
            // Calculate the distance between the right and left walls by measuring the distance between their x positions
            screenWorldWidth = Mathf.Abs(right.position.x - left.position.x);

            // Calculate the distance between the north and south walls by measuring the distance between their y positions
            screenWorldHeight = Mathf.Abs(up.position.y - down.position.y);
        }
    }
}
