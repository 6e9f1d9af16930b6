/*
 * Keeps two child markers, DAxis and FAxis, matched to the two player units whose animation
 * controllers report position codes 2 and 3. Start caches both children. SetSide relies on that
 * cache: it projects each unit and marker onto the XZ plane and swaps the markers' local positions
 * when the unit-to-marker segments cross. Intersect does the crossing test, first rejecting by
 * bounding box and then checking signed areas from mult. In LightFight mode, Awake also records
 * this object's position and that of the scene object pos3 as base axes.
 */
using UnityEngine;

public class AxisControl : MonoSingleton<AxisControl>
{
    GameObject Axis;
    GameObject DAxis;
    GameObject FAxis;
    Vector3 orgPosD;
    Vector3 orgPosF;
    public Vector3 doubleClickFloorPos;

    [HideInInspector]
    public Vector3 baseAxis;
    [HideInInspector]
    public Vector3 MonsterBaseAxis;

    void Awake()
    {
        // Both base axes are filled only in LightFight mode and stay Vector3.zero otherwise. This
        // mode needs a scene object named pos3.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
        {
            baseAxis = transform.position;
            MonsterBaseAxis = GameObject.Find("pos3").transform.position;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (!MonoSingleton<LevelManager>.IsExist())
        {
            Destroy(gameObject);
        }
        Axis = gameObject;
        if (Axis.transform.Find("DAxis") != null)
        {
            DAxis = Axis.transform.Find("DAxis").gameObject;
            orgPosD = DAxis.transform.localPosition;
        }
        if (Axis.transform.Find("FAxis") != null)
        {
            FAxis = Axis.transform.Find("FAxis").gameObject;
            orgPosF = FAxis.transform.localPosition;
        }
    }

    public void SetSide()
    {
        AI[] ais = MonoSingleton<LevelManager>.instance.PlayerAIs;
        GameObject left = null;
        GameObject right = null;
        // When several units share a code, the last one in PlayerAIs wins. Null units and units
        // without an animation controller are skipped.
        for (int i = 0; i < ais.Length; i++)
        {
            AI ai = ais[i];
            if(ai != null)
            {
                AnimationController animationController = ai._aniCtrl;
                if(animationController != null)
                {
                    if (animationController.PositionCode == 2)
                    {
                        left = ai.GetRootGameObject();
                    }
                    if (animationController.PositionCode == 3)
                    {
                        right = ai.GetRootGameObject();
                    }
                }
            }
        }
        // The swap runs only when both codes were found, and it needs the DAxis and FAxis that
        // Start cached.
        if(left != null && right != null)
        {
            // Y is dropped so that height differences do not affect the crossing test.
            Vector3 left2D = new Vector3(left.transform.position.x, 0f, left.transform.position.z);
            Vector3 right2D = new Vector3(right.transform.position.x, 0f, right.transform.position.z);
            Vector3 Dpos = DAxis.transform.position;
            Vector3 Fpos = FAxis.transform.position;
            Vector3 Dax = new Vector3(Dpos.x, 0f, Dpos.z);
            Vector3 Fax = new Vector3(Fpos.x, 0f, Fpos.z);
            // Exchanging the endpoints of two crossing segments gives two segments that do not
            // cross, so afterwards left heads to F's old spot and right to D's.
            if(Intersect(left2D,Dax,right2D,Fax))
            {
                Vector3 tempVec = DAxis.transform.localPosition;
                DAxis.transform.localPosition = FAxis.transform.localPosition;
                FAxis.transform.localPosition = tempVec;
            }
        }

    }
    bool IsIntersect(Vector3 p1, Vector3 p2, Vector3 q1, Vector3 q2)
    {
        Vector3 v1, v2, v;
        v1 = p1 - q2;
        v2 = q1 - q2;
        v = Vector3.Cross(v1, v2);
        Vector3 v3, v4, vv;
        v3 = p1 - p2;
        v4 = q1 - p2;
        vv = Vector3.Cross(v3, v4);
        return Vector3.Dot(v, vv) < 0;
    }
    /// <summary>
    /// Gives the signed area of a-c and b-c in the XZ plane, which is the 2D cross product. Its
    /// sign tells which side of line c-a the point b lies on, and zero means the three points are
    /// collinear.
    /// </summary>
    double mult(Vector3 a, Vector3 b, Vector3 c)
    {
        return (a.x - c.x) * (b.z - c.z) - (b.x - c.x) * (a.z - c.z);
    }
    bool Intersect(Vector3 aa, Vector3 bb, Vector3 cc, Vector3 dd)
    {
        // The first four checks reject segments whose XZ bounding boxes do not overlap.
        if ((Mathf.Max(aa.x, bb.x) < Mathf.Min(cc.x, dd.x)))
        {
            return false;
        }
        if ((Mathf.Max(aa.z, bb.z) < Mathf.Min(cc.z, dd.z)))
        {
            return false;
        }
        if ((Mathf.Max(cc.x, dd.x) < Mathf.Min(aa.x, bb.x)))
        {
            return false;
        }
        if ((Mathf.Max(cc.z, dd.z) < Mathf.Min(aa.z, bb.z)))
        {
            return false;
        }
        // The product is negative when cc and dd lie strictly on the same side of line aa-bb, so
        // the segments cannot meet. A zero product, where they touch or are collinear, counts as a
        // crossing.
        if (mult(cc, bb, aa) * mult(bb, dd, aa) < 0)
        {
            return false;
        }
        // This is the same test with the roles swapped. Example: aa (0,0), bb (2,2), cc (0,2), dd
        // (2,0) give products of 16 in both checks, so the result is true.
        if (mult(aa, dd, cc) * mult(dd, bb, cc) < 0)
        {
            return false;
        }
        return true;
    }
    void OnDrawGizmosSelected()
    {
        // Gizmos are drawn only in play mode outside the MainGUI scene: a red cube marks DAxis and
        // a blue cube marks FAxis.
        if(Application.isPlaying && Application.loadedLevelName != "MainGUI")
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(DAxis.transform.position, new Vector3(1, 1, 1));

            Gizmos.color = Color.blue;
            Gizmos.DrawWireCube(FAxis.transform.position, new Vector3(1, 1, 1));
        }
    }
}
