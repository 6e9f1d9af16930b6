/*
 * Attaches one stat modifier from gainBuffDataGroup to targetAI for the group's time and removes
 * it when the effect ends. Start registers the value under a new GUID, and EndEffect removes that
 * same entry, with isEnd making the removal happen once. targetAI and gainBuffDataGroup must be
 * set before Start runs.
 */
using UnityEngine;
using System;

public class EffectGainBuff : EffectTargetBase
{
    public GainBuffDataGroup gainBuffDataGroup;  // 持有修改目标属性的Group
    private float TempTime;
    bool isEnd;
    GainValueStruction Gvs = new GainValueStruction();
    protected override void Start()
    {
        base.Start();
        needTime = gainBuffDataGroup.time; // 持续时间为配置时间
		effectBaseY = gainBuffDataGroup.effectBaseY;
		Gvs.IDs = System.Guid.NewGuid().ToString();
        Gvs.GainValue = gainBuffDataGroup.value;
        targetAI.AddGainValue(gainBuffDataGroup.gainBuffType, Gvs, this.gameObject);// 加目标添加属性
        if (DataSingleton<PropertyMgr>.instance.IsGainByGround(gainBuffDataGroup))
        {
            IsCanBePurify = false;
        }
        else
        {
            IsCanBePurify = true;
        }
    }

    private void Awake()
    {
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }

    protected override void OnDestroy()
    {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
    }

    private void ResistAction(AI _ai)
    {
        if (targetAI == _ai)
        {
            // The buff type is converted to ActionBuffType by name, so both enums need a member
            // with the same name. On a ResistAction for the target, a check returning false
            // removes values below 1 and keeps the others.
            if (!LevelManager.instance.IsResistAction(targetAI, (ActionBuffType)((int)System.Enum.Parse(typeof(ActionBuffType), gainBuffDataGroup.gainBuffType.ToString()))))
            {
                if(gainBuffDataGroup.value < 1)
                {
                    EndEffect();
                    Destroy(this.gameObject);	// 结束销毁自己
                }	
            }
        }
    }

    private void Update()
    {
        if (IsNeedDestroy())
        {
            EndEffect();	// 结束剩余的操作
            // Update keeps calling EndEffect, which returns at once after isEnd is set, until
            // effectTime seconds pass.
            if (gainBuffDataGroup.effectTime == 0)
            {
                Destroy(this.gameObject);	// 结束销毁自己
            }
            TempTime += Time.deltaTime;
            if (TempTime >= gainBuffDataGroup.effectTime)
            {
                Destroy(this.gameObject);	// 结束销毁自己
            }
        }
        SetEffectPosition();
    }

    protected override void EndEffect()
    {
        if (isEnd) { return; }
        if (targetAI != null)
        {
            targetAI.RemoveGainValue(gainBuffDataGroup.gainBuffType, Gvs);  // 移除控制修改目标属性
            isEnd = true;
        }
    }
}
