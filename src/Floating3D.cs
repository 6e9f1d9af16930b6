/*
 * Moves the object along a velocity that changes by a constant acceleration. Each frame the target
 * point advances. The transform then moves halfway toward that target, which smooths the motion.
 */
using UnityEngine;

public class Floating3D : MonoBehaviour
{
    public Vector3 PositionMult;
    public Vector3 PositionDirection;

    private Vector3 positionTemp;

    private FloatingText floatingtext;

    // Use this for initialization
    void Start()
    {
        positionTemp = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        positionTemp += (PositionDirection * Time.deltaTime);
        // The target moves with the velocity from before this frame's acceleration.
        PositionDirection += (PositionMult * Time.deltaTime);
        // The halving happens once per frame, so the smoothing depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, positionTemp, 0.5f);
    }
}
