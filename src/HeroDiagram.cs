/*
 * Draws a radar-style polygon as a fan mesh. InitMesh places one vertex per value, spaced evenly
 * around a centre vertex, with each value setting that vertex's distance from the centre.
 * RefreshDiagramByHcid reads six values and labels for a hero from the ability table, and
 * RefreshDiagram checks the array before rebuilding. While playing, Update sends the scroll view's
 * top and bottom clip edges in world space to the material's "ClipRange", so the mesh can be cut
 * off along with the list.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class HeroDiagram : MonoBehaviour {

	private MeshFilter meshFilter;
	private Mesh mesh;

	public float[] pointValues;
	public UILabel[] pointNames;
	public UIScrollView mScrollView;

	void Awake(){

		meshFilter = GetComponent<MeshFilter>();
		// Any mesh already held is destroyed before a new one is created and assigned to the
		// filter.
		if (mesh != null) {
			DestroyImmediate(mesh);
		}
		mesh = new Mesh();
		meshFilter.mesh = mesh;

		RefreshDiagram(pointValues);
	}

	void InitMesh (float[] pointValues) {
		mesh.Clear ();
		int pointNum = pointValues.Length;
		Vector3[] vertices = new Vector3[pointNum+1];
		Vector2[] uv = new Vector2[pointNum+1];
		int[] triangles = new int[pointNum * 3];
		// Vertex i is turned by -offsetAngle*i degrees about Z from straight up. With six values,
		// the vertices sit 60 degrees apart and the first points up.
		float offsetAngle = 360f/pointNum;
		for (int i = 0; i < pointNum; i++) {
			Quaternion offset = Quaternion.Euler(0, 0, -offsetAngle*i);
			Vector3 newPoint = offset * Vector3.up * pointValues[i];
			
			vertices[i] = newPoint;
			// Outer vertices share UV (0,1) and the centre uses (0,0), so texture V runs from the
			// centre out to the rim.
			uv[i] = new Vector2(0, 1);
		}
		vertices[pointNum] = Vector3.zero;
		uv[pointNum] = Vector2.zero;
		
		mesh.vertices = vertices;
		mesh.uv = uv;

		int triangleIndex = 0;
		// Triangle i joins vertex i, the next vertex and the centre, and the last triangle wraps
		// back to vertex 0. With three values this gives (0,1,3), (1,2,3) and (2,0,3).
		for (int i = 0; i < pointNum; i++) {
			if(i<pointNum-1){
				triangles[triangleIndex] = i;
				triangles[triangleIndex+1] = i+1;
				triangles[triangleIndex+2] = pointNum;
			}else{
				triangles[triangleIndex] = i;
				triangles[triangleIndex+1] = 0;
				triangles[triangleIndex+2] = pointNum;
			}
			triangleIndex+=3;
		}
		
		mesh.triangles = triangles;
		
		meshFilter.mesh = mesh;
	}

	void Update(){
		if (Application.isPlaying) {
			GetScrollViewBound ();
		}
	}

    public void RefreshDiagramByHcid(string hcid)
    {
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId.ToString());
        
        List<float> pointValuesList = new List<float>();
        for (int i = 1; i <= 6; i++)
        {
            // float.Parse throws on a non-numeric table value. pointNames must hold at least six
            // labels.
            float val = float.Parse(DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, "val" + i));
            string name = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, "valName" + i);
            
            pointValuesList.Add(val);
            pointNames[i-1].text = name;
        }
        RefreshDiagram(pointValuesList.ToArray());
    }

	private void RefreshDiagram(float[] pointValues)
	{
		// Null or empty input is logged and ignored, leaving the current mesh and pointValues
		// unchanged.
		if(pointValues==null){
			Debuger.LogError("RefreshDiagram,pointValues is null ");
			return;
		}
		if(pointValues.Length==0){
			Debuger.LogError("RefreshDiagram,pointValues length is not 0 ");
			return;
		}

		this.pointValues = pointValues;
		InitMesh(pointValues);
	}

	void OnDestroy(){
		if(mesh){
			DestroyImmediate(mesh);
		}
	}

	void GetScrollViewBound(){
		if (mScrollView == null) {
			renderer.material.SetVector ("ClipRange", new Vector4 (0, 0, 1000, -1000));
			return;
		}
		UIPanel panel = mScrollView.GetComponent<UIPanel>();
		Vector2 panelClipOffset = panel.clipOffset;
		Vector4 panelClipRegion = panel.baseClipRegion;
		// The edges are the clip centre y plus or minus half the region height (w). For example,
		// offset y 50 and height 400 give 250 and -150 before conversion to world space.
		float up = panelClipOffset.y + panelClipRegion.w/2;
		float down = panelClipOffset.y - panelClipRegion.w/2;
		// x and z come from the panel's local position, and only the y of each converted point is
		// used.
		Vector3 localUp = new Vector3(panel.transform.localPosition.x,up,panel.transform.localPosition.z);
		Vector3 localDown = new Vector3(panel.transform.localPosition.x,down,panel.transform.localPosition.z);
		Vector3 up_ = panel.transform.TransformPoint(localUp);
		Vector3 down_ = panel.transform.TransformPoint(localDown);

		renderer.material.SetVector ("ClipRange",new Vector4 (0,0,up_.y, down_.y));
		
	}

	/// <summary>
	/// In the editor, draws the same two clip edges, red for the top and blue for the bottom.
	/// </summary>
	void OnDrawGizmos(){
		if (mScrollView == null) {
			return;
		}

		UIPanel panel = mScrollView.GetComponent<UIPanel>();
		Vector2 panelClipOffset = panel.clipOffset;
		Vector4 panelClipRegion = panel.baseClipRegion;

		Gizmos.DrawRay(panel.transform.position,Vector3.right);
		float up = panelClipOffset.y + panelClipRegion.w/2;
		float down = panelClipOffset.y - panelClipRegion.w/2;
		Vector3 localUp = new Vector3(panel.transform.localPosition.x,up,panel.transform.localPosition.z);
		Vector3 localDown = new Vector3(panel.transform.localPosition.x,down,panel.transform.localPosition.z);
		Vector3 up_ = panel.transform.TransformPoint(localUp);
		Vector3 down_ = panel.transform.TransformPoint(localDown);
		


		Gizmos.color = Color.red;
		Gizmos.DrawRay(up_,Vector3.right);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(down_,Vector3.right);
	}
}
