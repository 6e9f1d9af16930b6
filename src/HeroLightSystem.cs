/*
 * Each frame feeds the first friendly hero's position to all shaders as a point light, with a
 * fixed range of 7 and ratio of 1.
 */
using UnityEngine;

public class HeroLightSystem : MonoBehaviour
{
    public HeroLightSystem()
    { }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        {
            //目前只有一个己方第1个英雄的点光源
            GameObject pointLight = LevelManager.instance.PosOnePlayer;
            // With no such hero the globals are not written and keep their last values.
            if (pointLight != null)
            {
                Vector3 lightPosition = pointLight.transform.position;
                Vector4 posInfo = new Vector4(lightPosition.x, lightPosition.y, lightPosition.z, 1);
                Shader.SetGlobalVector("lightPosition", posInfo);
                Shader.SetGlobalFloat("lightRange", 7f);
                Shader.SetGlobalFloat("lightRatio", 1f);
            }
        }
	}
}
