/*
 * Keeps this object trailing the camera's x position plus offsetX. Once the gap passes 6 units it
 * walks toward that x at 6 units per second, broadcasting RunToLeft or RunToRight each frame and
 * StopRun once within 0.5 units. Only the x coordinate ever changes.
 */
using UnityEngine;

public class LobbyHeroMove : MonoBehaviour {
    public float offsetX;
    private float posX;
    public Transform moveCamera;
    private bool needMove = false;
    private Transform myTransform;
    private float posVec;
    // Use this for initialization

    void Awake()
    {
        myTransform = transform;
    }
    void Start()
    {
        // Starts exactly at the target x, so nothing moves until the camera drifts more than 6
        // units.
        posX = moveCamera.transform.position.x + offsetX;
        lastTargetX = posX;
        Vector3 tempPos = myTransform.position;
        tempPos.x = posX;
        myTransform.position = tempPos;
    }
    float lastTargetX;
    // Update is called once per frame
    void Update()
    {
        float targetX = moveCamera.transform.position.x + offsetX;
        // Starting at a gap over 6 but stopping under 0.5 means small camera moves never start a
        // walk.
        if(Mathf.Abs(moveCamera.transform.position.x+offsetX- myTransform.position.x)>6)
        {
            lastTargetX = targetX;
            needMove = true;
        }
        if(needMove)
        {
             if (Mathf.Abs(myTransform.position.x - targetX) < 0.5f)
             {       
                 needMove = false;
                 Messenger<GameObject>.Broadcast("StopRun", gameObject);
             }
             else
             {
                 if (targetX < myTransform.position.x)
                 {
                     Messenger<GameObject>.Broadcast("RunToLeft", gameObject);
                 }
                 else
                 {
                     Messenger<GameObject>.Broadcast("RunToRight", gameObject);
                 }
                 float idx = -1;
                 if(targetX>myTransform.position.x)
                 {
                     idx = 1;
                 }
                 // Moves 6 units per second toward the target, e.g. 0.1 units per frame at 60 fps.
                 myTransform.Translate(Time.deltaTime *idx * 6, 0, 0, Space.World);
               
                 float checkIdx=-1;
                 if (targetX > myTransform.position.x)
                 {
                     checkIdx = 1;
                 }
                 //超出
                 if (idx != checkIdx)
                 {
                     // If the step carried the object past the target, the direction flips and it
                     // is snapped onto it: with the target at 10 and the object at 9.95, a 0.1
                     // step reaches 10.05 and is set back to 10.
                     Vector3 tempPos = myTransform.position;
                     tempPos.x = targetX;
                     myTransform.position = tempPos;
                 }
             }
        }
    }
}
