/*
 * Places one hero model on this statue spot and restyles it as a statue. Each call hides the
 * current model, then either reactivates a model already built for the same name from a
 * per-component pool or builds one with HeroCreator. The model is parented here with a reset
 * transform and started on a looping clip. Its skinned meshes are given one shader with the passed
 * textures, and it is moved to layer 11 and pooled. Finally it is handed, with index and data, to
 * the lobby page.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class CastellanStatueModel : MonoBehaviour
{
	/// <summary>
	/// The currently shown instance; it is also kept in modelPoolDic, so clearing this reference on
	/// a switch leaves the object alive in the pool.
	/// </summary>
	private GameObject model;
	private Animation _animation;
	private AnimationController _anCtr;
	/// <summary>
	/// Maps a model name to its built instance; entries are never removed, so each name is built at
	/// most once per component.
	/// </summary>
	private Dictionary<string, GameObject> modelPoolDic = new Dictionary<string, GameObject>();
	public GameObject guiPivot;     //造型不是一样的，需要挂载图片位置
    public GameObject infoObj;

	public void InitStatueModel(int index, string modelVal, LobbyAIData data,  Texture Node_4750, Texture Node_4916, Texture Node_2782)
	{
        // An empty name returns before the current model is hidden, so the previous statue stays
        // on screen.
        if (string.IsNullOrEmpty(modelVal))
        {
            return;
        }
		string key = modelVal;
		if (model != null)//隐藏之前的对象，如果池子里面有同模型，则不创建新的对象，使用池子里的
		{
			model.SetActive(false);
			model = null;
		}
		if (modelPoolDic.ContainsKey(key))
		{
			model = modelPoolDic[key];
			model.SetActive(true);
		}
		else
		{
			// Reached only on a pool miss; the particle stop and shadow hiding below persist on
			// the object, so a reused model skips them.
			model = HeroCreator.CreateShowHeroByModelName(key, 0, null);
			//默认没有技能，关掉技能流光
			ParticleSystem[] particals = model.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < particals.Length; i++)
			{
				particals[i].Stop();
			}
			//关掉模型自带的阴影
			Transform yyTrans = model.transform.Find("yinying");
			if (yyTrans != null)
			{
				yyTrans.gameObject.SetActive(false);
			}

			// Replaces the guiPivot reference with a new empty object 2.3 units above this
			// statue's origin; this happens only when a model is built, not when one is reused.
			guiPivot = new GameObject("guiPivot");
			guiPivot.transform.parent = transform;
			guiPivot.transform.localPosition = new Vector3(0f, 2.3f, 0f);
		}

		if (model != null)
		{
			// Reset so the model sits at this statue's origin at unit scale, wherever it was built
			// or last shown.
			model.transform.parent = transform;
			model.transform.localScale = Vector3.one;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
			DragModels dM = model.GetComponent<DragModels>();
			// Requires an AnimationController somewhere under the model; its animation drives the
			// clips below.
			_anCtr = model.transform.GetComponentInChildren<AnimationController>();
			_animation = _anCtr.animation;
				// A model with pose_1 loops it; otherwise idle is looped if present, and with
				// neither no clip is started.
				if (_animation["pose_1"] != null)
				{
					_animation["pose_1"].wrapMode = WrapMode.Loop;
					_animation["pose_2"].wrapMode = WrapMode.Once;
					_animation.Play("pose_1");
				}
				else if (_animation["idle"] != null)
				{
					_animation["idle"].wrapMode = WrapMode.Loop;
					_animation.Play("idle");
				}

			{
				//首先取得model下所有的SkinnedMeshRenderer
				SkinnedMeshRenderer[] skinnedMeshInfos = model.GetComponentsInChildren<SkinnedMeshRenderer>();
				if (skinnedMeshInfos.Length > 0) 
				{
					// Each renderer gets its own copy of its material, so its texture is kept
					// while the shading below is applied.
					Material mat = new Material(skinnedMeshInfos[0].sharedMaterial);

					// Looked up on every call; a missing shader is only logged, and the per-slot
					// loop below then skips its slots.
					Shader myShader = Shader.Find("Shader Forge/MybasicShader02");
					if(myShader == null)
					{
						Debuger.LogError("shader is null");
					}

					//遍历，给其上的所有材质赋值
					for (int j = 0; j < skinnedMeshInfos.Length; j++)
					{
						//直接为SkinnedMeshInfos材质球赋值
						if (j > 0)
						{
							// The first renderer takes the copy made before the loop; every later
							// one copies its own sharedMaterial, so no two renderers share one.
							mat = new Material(skinnedMeshInfos[j].sharedMaterial);
						}
						skinnedMeshInfos[j].sharedMaterial = mat;
						skinnedMeshInfos[j].sharedMaterial.shader = myShader;
						// Each pass reads mainTexture from the renderer's own material copy, so
						// it keeps that renderer's texture.
						skinnedMeshInfos[j].sharedMaterial.SetTexture("_node_4648", skinnedMeshInfos[j].sharedMaterial.mainTexture);
						skinnedMeshInfos[j].sharedMaterial.SetTexture("_node_4750", Node_4750);
						skinnedMeshInfos[j].sharedMaterial.SetTexture("_node_4916", Node_4916);
						skinnedMeshInfos[j].sharedMaterial.SetTexture("_node_2782", Node_2782);
						skinnedMeshInfos[j].sharedMaterial.SetFloat("_node_5116", 1f);
						skinnedMeshInfos[j].sharedMaterial.SetFloat("_node_3549", 1f);
						skinnedMeshInfos[j].sharedMaterial.SetColor("_node_5399", Color.white);
						skinnedMeshInfos[j].sharedMaterial.SetColor("_node_8602", Color.white);
						skinnedMeshInfos[j].sharedMaterial.SetColor("_node_4917", new Color(0.117647058f, 0.117647058f, 0.11760094f, 1.0f));

						// Repeats the same setup on each non-null slot of the renderer's materials
						// array, only when the shader was found.
						for (int k = 0; k < skinnedMeshInfos[j].materials.Length; k++)
						{
							if (myShader != null && skinnedMeshInfos[j].materials[k] != null)
							{
								skinnedMeshInfos[j].materials[k] = mat;
								skinnedMeshInfos[j].materials[k].shader = myShader;
								skinnedMeshInfos[j].materials[k].SetTexture("_node_4648", skinnedMeshInfos[j].materials[k].mainTexture);
								skinnedMeshInfos[j].materials[k].SetTexture("_node_4750", Node_4750);
								skinnedMeshInfos[j].materials[k].SetTexture("_node_4916", Node_4916);
								skinnedMeshInfos[j].materials[k].SetTexture("_node_2782", Node_2782);
								skinnedMeshInfos[j].materials[k].SetFloat("_node_5116", 1f);
								skinnedMeshInfos[j].materials[k].SetFloat("_node_3549", 1f);
								skinnedMeshInfos[j].materials[k].SetColor("_node_5399", Color.white);
								skinnedMeshInfos[j].materials[k].SetColor("_node_8602", Color.white);
								skinnedMeshInfos[j].materials[k].SetColor("_node_4917", new Color(0.117647058f, 0.117647058f, 0.11760094f, 1.0f));
							}
						}
					}
				}
			}
			// Only the root's layer is tested; when it differs, NGUITools.SetLayer moves the whole
			// hierarchy to layer 11.
			if (model.layer != 11)
			{
				NGUITools.SetLayer(model, 11);
			}
			// A reused model is already pooled under this key, so only a newly built one is added.
			if (!modelPoolDic.ContainsKey(key))
			{
				modelPoolDic.Add(key,model);
			}
			//显示排名，称号
			MonoSingleton<MainPageMgr>.instance.Context.pageLobby.InitCastellanStatuesInfo(index, data, this);
		}
	}
}
