/*
 * Lets the player spin a model by dragging it and plays its attack animation on release. On press,
 * a ray from MainCamer picks the object under the pointer. While the button is held, that object
 * turns about its own y axis by ten times the horizontal mouse delta each frame. On the release
 * frame, a picked object with an Animation plays "attack" once. On every other frame, each
 * Player-tagged object not playing attack is put back on a looping "idle".
 */
using UnityEngine;

public class DrageRotation : MonoBehaviour
{
    private GameObject go;
    public Camera MainCamer;
    public Camera UICamer;
    private GameObject UIplan;
    private float numb;
    void Update()
    {
        float Horizontal = Input.GetAxis("Mouse X");

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray;
            RaycastHit hit;
            ray = MainCamer.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                go = hit.collider.gameObject;
            }
            else
            {
                // Clearing go means a press on empty space rotates nothing and triggers no attack.
                go = null;
            }
        }
        if (Input.GetMouseButton(0) && go != null)
        {
            go.transform.Rotate(new Vector3(0, -Input.GetAxis("Mouse X"), 0) * 10);

        }
        if (Input.GetMouseButtonUp(0) && go != null && go.GetComponentInChildren<Animation>() != null)
        {
            Animation anim = go.GetComponentInChildren<Animation>();
            AnimationState state = anim["attack"];
            state.wrapMode = WrapMode.Once;
            anim.Play("attack");
            numb = 0;
        }
        else
        {
            GameObject[] MonsterGos = GameObject.FindGameObjectsWithTag("Player");
            for (int i = 0; i < MonsterGos.Length; i++)
            {
                if (!MonsterGos[i].GetComponentInChildren<Animation>().animation.IsPlaying("attack"))
                {
                    Animation anim = MonsterGos[i].GetComponentInChildren<Animation>();
                    AnimationState state = anim["idle"];
                    state.wrapMode = WrapMode.Loop;
                    anim.Play("idle");
                }
            }

        }


    }
    void PlayAnimations()
    {

        UIAtlas InventoryIcons_Bottom = Resources.Load("UI/icon_xiaomei02", typeof(UIAtlas)) as UIAtlas;
    }


}
