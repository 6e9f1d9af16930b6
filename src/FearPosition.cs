/*
 * Computes three XZ waypoints relative to an AI's current root position, choosing one of four
 * fixed shapes by number. The height is left unchanged.
 */
using UnityEngine;

public class FearPosition {
    public Vector3 FirstPos;
    public Vector3 SecondPos;
    public Vector3 ThirdPos;
    public int RandomNumber;
    public AI TargetAnimationAI;
    void Start()
    {

    }
    void Update()
    {

    }

    /// <summary>
    /// The method uses its parameters, not the RandomNumber and TargetAnimationAI fields, and it
    /// does not write to those fields. Any number outside 0 to 3 leaves all three positions
    /// unchanged. In every case, FirstPos is the root position itself.
    /// </summary>
    public void SetPosition(int randomNumber, AI targetAnimationAI)
    {
        switch (randomNumber)
        {
            // Offsets from the start: (3, 5.4) then (6, 0), so the path arcs forward and ends 6
            // units along +X.
            case 0:
                FirstPos = targetAnimationAI.GetRootGameObject().transform.position;
                SecondPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x + 3, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 5.4f);
                ThirdPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x + 6, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z);
                break;
            // Offsets from the start: (6, 6) then (5.4, 3).
            case 1:
                FirstPos = targetAnimationAI.GetRootGameObject().transform.position;
                SecondPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x + 6, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 6);
                ThirdPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x + 5.4f, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 3);
                break;
            // Offsets from the start: (-3, 5.4) then (3, 5.4), so the path crosses in front of the
            // start along +Z.
            case 2:
                FirstPos = targetAnimationAI.GetRootGameObject().transform.position;
                SecondPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x - 3, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 5.4f);
                ThirdPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x + 3, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 5.4f);
                break;
            // Offsets from the start: (-5.4, 3) then (0, 6), so the path ends 6 units along +Z.
            case 3:
                FirstPos = targetAnimationAI.GetRootGameObject().transform.position;
                SecondPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x - 5.4f, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 3);
                ThirdPos = new Vector3(targetAnimationAI.GetRootGameObject().transform.position.x, targetAnimationAI.GetRootGameObject().transform.position.y, targetAnimationAI.GetRootGameObject().transform.position.z + 6);
                break;
        }
    }
}
