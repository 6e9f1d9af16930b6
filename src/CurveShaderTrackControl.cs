/*
 * Each frame, pushes injuryRatio into the "_InjuryRatio" shader value of every child skinned mesh
 * material that has it.
 */
using UnityEngine;

public class CurveShaderTrackControl : MonoBehaviour {

	[HideInInspector]
	public float injuryRatio;

	private SkinnedMeshRenderer[] SkinnedMeshs;

	protected void Awake()
	{
		// Collected once here, so renderers added later are not updated.
		SkinnedMeshs = GetComponentsInChildren<SkinnedMeshRenderer> ();
	}

	void Update() {
        foreach (var skinnedMeshRenderer in SkinnedMeshs)
        {
            if (skinnedMeshRenderer.materials.Length > 0)
            {
                foreach (var mat in skinnedMeshRenderer.materials)
				{
					// Materials without this property are skipped.
					if (mat.HasProperty("_InjuryRatio"))
					{
						mat.SetFloat("_InjuryRatio", injuryRatio);    
					}
				}
            }
        }
    }
}
