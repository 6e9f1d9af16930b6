/*
 * Turns a dropped chest into an opened one when the level's first player comes near. Each frame,
 * the squared distance to LevelManager's PosOnePlayer is compared with DistanceToPlayer squared (4
 * gives 16). On contact the chest spawns OpenedChestGo, hands it the drop model and the player
 * through CheskDropGoods, adds one to StarCondision's picked-up count, and destroys itself.
 */
using UnityEngine;

public class DropChestController : MonoBehaviour
{
    public CheskDropModel cheskDropModel;
    private LevelManager lm;
    public GameObject OpenedChestGo;
   
    /// <summary>
    /// 角色拾取的距离
    /// </summary>
    public float DistanceToPlayer = 4;
    private bool PickChestOnce = true;
    //判断自己的角色，以区分宝箱
    private StarCondision sc;
    private void Start ()
    {
	    lm = LevelManager.instance;
        sc = StarCondision.instance;
    }
	
	private void Update ()
	{
        if (Vector3.SqrMagnitude(lm.PosOnePlayer.transform.position - gameObject.transform.position) <= DistanceToPlayer * DistanceToPlayer)
        {
            GameObject go = Instantiate(OpenedChestGo, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
            CheskDropGoods dc1 = go.GetComponent<CheskDropGoods>();
            if (dc1 == null)
            {
                dc1 = go.AddComponent<CheskDropGoods>();
            }

            // PickChestOnce keeps the count from rising more than once for this chest.
            if (PickChestOnce)
            {
                sc.PickedUpChestNumber = sc.PickedUpChestNumber + 1;
                PickChestOnce = false;
            }
            dc1.cheskDropModel = cheskDropModel;
            dc1.ReachPlayer = lm.PosOnePlayer;
            Destroy(gameObject);
        }
	}
}
