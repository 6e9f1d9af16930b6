/*
 * Turns a target into a frozen statue for a set time. Start looks up the target's nav agent and
 * animation controller, then BeginEffect swaps renderer materials, sets every animation speed to
 * zero and changes the avoidance priority. Update applies the freeze again every frame, clearing
 * the target's chase object and halting nav movement, until IsNeedDestroy reports that time is up
 * or that the target is fading out or gone. EndEffect undoes the freeze only when this is the
 * target's last landification entry, so overlapping casts share one restore. A ResistAction
 * broadcast for the same target ends the effect early.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectLandification : EffectTargetBase {

    /// <summary>
    /// Holds the nav agent's avoidance priority from before the freeze; BeginEffect saves it and
    /// EndEffect writes it back.
    /// </summary>
    private int AvoidancePriority;
    public string LandificationDieEffectName;//昏迷结束后死亡的特效
    public GameObject TargetObject;
    public Material ChangeMaterial;
    private string AnimationName = string.Empty;//动画名
    private Dictionary<int, Material[]> Materials;
    private NavMeshAgent navMeshAgent;
    private AnimationController ac;
    /// <summary>
    /// Holds the value this instance added to targetAI.LandificationBuffs, so EndEffect can take
    /// out this instance's own entry.
    /// </summary>
    private int currentBuff;
    void Awake() {
        // Subscribed in Awake and removed in OnDestroy, so the handler does not outlive this
        // object.
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
    }

    void ResistAction(AI _ai) {
        if (this.targetAI == _ai)
        {
            EndEffect();
            Destroy(this.gameObject);
        }
    }
    protected override void Start() {
        // targetAI is read before base.Start, so it must already be assigned when Start runs.
        navMeshAgent = targetAI.GetRootGameObject().GetComponent<NavMeshAgent>();
        ac = targetAI.GetRootGameObject().GetComponentInChildren<AnimationController>();
        Materials = new Dictionary<int, Material[]>();
        base.Start();
        // If the effect has already expired or has no target at Start, no freeze is applied and
        // Update tears it down.
        if (!IsNeedDestroy()) {
            BeginEffect();
        }
    }
    void BeginEffect()
    {
        targetAI.LandificationDieEffectName = LandificationDieEffectName;
        targetAI.IsNullTarget = false;
        targetAI.isLandification = true;
        // The recorded value is the list length before the add; for example, with one
        // landification active this one records 1 and the list grows to two entries.
        currentBuff = targetAI.LandificationBuffs.Count;
        targetAI.LandificationBuffs.Add(targetAI.LandificationBuffs.Count);
        // Every material slot is replaced by ChangeMaterial. Renderers with several slots get a
        // new array of the same length, so each submesh shows the statue material.
        if (ChangeMaterial) {
            foreach (SkinnedMeshRenderer childSkin in targetAI._aniCtrl.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>()) {
                if (childSkin.materials.Length > 1) {
                    Material[] materials = new Material[childSkin.materials.Length];
                    for (int i = 0; i < childSkin.materials.Length; i++) {
                        materials[i] = ChangeMaterial;
                    }
                    childSkin.materials = materials;
                    
                }
                else {
                    Material[] materials = new Material[1];
                    materials[0] = childSkin.material;
                    childSkin.material = ChangeMaterial;
                }
            }
            foreach (MeshRenderer childMesh in targetAI._aniCtrl.gameObject.GetComponentsInChildren<MeshRenderer>()) {
                if (childMesh.materials.Length > 1) {
                    Material[] materials = new Material[childMesh.materials.Length];
                    for (int i = 0; i < childMesh.materials.Length; i++) {
                        materials[i] = ChangeMaterial;
                    }
                    childMesh.materials = materials;
                }
                else {
                    Material[] materials = new Material[1];
                    materials[0] = childMesh.material;
                    childMesh.material = ChangeMaterial;
                }
            }
            
        }
        // A speed of 0 pauses each clip in place, and EndEffect resumes the clips by setting the
        // speed back to 1.
        foreach (AnimationState state in ac.gameObject.animation) {
            ac._animation[state.name].speed = 0f;
        }
        if (navMeshAgent != null)
        {
            AvoidancePriority = navMeshAgent.avoidancePriority;
            // A higher avoidance priority value means lower importance, so other agents take
            // precedence over the frozen one.
            navMeshAgent.avoidancePriority = 100;
        }
    }
    protected override void EndEffect() {
        if (targetAI) {
            // The restore runs only for the last entry. With two overlapping casts, the first one
            // to end leaves the look and the frozen animations to the second.
            if (targetAI.LandificationBuffs.Count == 1) {
                targetAI.IsNullTarget = true;
                targetAI.isLandification = false;
                targetAI.LandificationDieEffectName = string.Empty;
                // The saved TargetObject becomes the chase target again only if it still holds an
                // AI with hp above zero, because Update cleared _targetObject on every frame.
                if (TargetObject != null && TargetObject.GetComponentInChildren<AI> () != null && TargetObject.GetComponentInChildren<AI>().status.hp > 0) {
                    targetAI._targetObject = TargetObject;
                }
                if (ChangeMaterial)
                {
                    SkinnedMeshRenderer[] skinnedMeshRenderers = targetAI._aniCtrl.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                    for (int i = 0; i < skinnedMeshRenderers.Length; i++)
                    {
                        SkinnedMeshRenderer skinnedMeshRenderer = skinnedMeshRenderers[i];
                        // Renderers are matched to stored arrays by their order in
                        // GetComponentsInChildren, so the hierarchy must stay the same between
                        // freeze and restore for each renderer to get its own materials back.
                        if (targetAI.Materials.ContainsKey(i) && targetAI.Materials.ContainsValue(targetAI.Materials[i]))
                        {
                            if (skinnedMeshRenderer.materials.Length > 1)
                            {
                                skinnedMeshRenderer.materials = targetAI.Materials[i];
                            }
                            else if(targetAI.Materials[i][0] != null)
                            {
                                skinnedMeshRenderer.material = targetAI.Materials[i][0];
                            }
                            
                        }
                    }

                    MeshRenderer[] meshRenderers = targetAI._aniCtrl.gameObject.GetComponentsInChildren<MeshRenderer>();
                    for (int i = 0; i < meshRenderers.Length; i++)
                    {
                        MeshRenderer meshRenderer = meshRenderers[i];
                        if (targetAI.MeshMaterials.ContainsKey(i) && targetAI.MeshMaterials.ContainsValue(targetAI.MeshMaterials[i]))
                        {
                            if (meshRenderer.materials.Length > 1)
                            {
                                meshRenderer.materials = targetAI.MeshMaterials[i];
                            }
                            else if (targetAI.MeshMaterials[i][0] != null)
                            {
                                meshRenderer.material = targetAI.MeshMaterials[i][0];
                            }
                        }
                    }
                }
                if (navMeshAgent != null)
                {
                    navMeshAgent.avoidancePriority = AvoidancePriority;
                }
                ac = targetAI._aniCtrl;

                
                foreach (AnimationState state in ac.gameObject.animation)
                {
                    ac._animation[state.name].speed = 1;
                }
                
            }
            // Runs whether or not the restore ran, taking this instance's entry out of the list.
            targetAI.LandificationBuffs.Remove(currentBuff);
        }
    }
    void Update()
    {
        if (!IsNeedDestroy())
        {
            SetEffectPosition();
            // Cleared on every frame so the frozen unit keeps no chase target while the effect
            // lasts.
            if (targetAI._targetObject != null)
            {
                targetAI._targetObject = null;
            }
    
            // Animation speed and flags are set again on every frame because the target's own
            // logic may change them during the freeze.
            ac = targetAI._aniCtrl;
            foreach (AnimationState state in ac.gameObject.animation)
            {
                ac._animation[state.name].speed = 0f;
            }
           
            targetAI.IsNullTarget = false;
            targetAI.isLandification = true;
            if (navMeshAgent != null)
            {
                // Stops the agent from moving or turning the transform; the else branch turns both
                // back on before calling EndEffect.
                navMeshAgent.updatePosition = false;
                navMeshAgent.updateRotation = false;
            }
        }
        else
        {
            if (navMeshAgent != null)
            {
                navMeshAgent.updatePosition = true;
                navMeshAgent.updateRotation = true;
            }
            EndEffect();
            Destroy(this.gameObject);
        }

        if (targetAI != null && targetAI.status.hp <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    protected override bool IsNeedDestroy() {
        if (targetAI != null && targetAI.IsFadeDie()) {
            return true;
        }
        // The effect expires once Time.time passes beginTime + needTime; for example, begun at 10
        // s with needTime 3, it ends on the first frame after 13 s.
        if (beginTime + needTime < Time.time || targetAI == null) {
            return true;
        }
        return false;
    }
}
