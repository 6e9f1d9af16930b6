/*
 * Abstract MonoBehaviour base for effect components placed on a target AI. It tracks duration from
 * the moment Start runs, the source and target AIs, and whether purification can end the effect.
 * Start subscribes to global Messenger events (BePurify, ChangeModel, RemoveAllEffect,
 * DeatroyCoinsAndEquipment) and then registers the effect in the target's currentBuffList;
 * OnDestroy unsubscribes and removes it. Gain buffs and eight specific effect kinds are kept to
 * one list entry per kind, and GetBuffIcon maps each of them to a sprite name. Subclasses supply
 * EndEffect and can use IsNeedDestroy and SetEffectPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//具体效果脚本的基类
public abstract class EffectTargetBase : MonoBehaviour {
	/// <summary>
	/// Gain buff icons are one of these prefixes plus a two-digit code; PropertyMgr.IsGainByGround
	/// decides which prefix, not the buff type itself.
	/// </summary>
	private const string buffPrefix = "Gbuff_icon_";
	private const string debuffPrefix = "Gdebuff_icon_";
	//需要多长时间
	public float needTime;
	//开始时间
	protected float beginTime;
	//效果的影响目标
	public AI targetAI;
	//施加的攻击者
	public AI fromAI;
	//是否可以被净化
	public bool IsCanBePurify;
    /// <summary>
    /// Center raises the effect by half the scaled agent height, Top by the full height, and any
    /// other value leaves it at the root position.
    /// </summary>
    public EffectBaseY effectBaseY;

    public Type currentType;

	/// <summary>
	/// beginTime is set here, not when the component is added, so duration counts from the first
	/// Start; list registration comes last because it compares end times derived from this
	/// beginTime.
	/// </summary>
	protected virtual void Start ()
    {
		beginTime = Time.time;
        Messenger<AI>.AddListener("BePurify", BePurify);
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeAiForChangeModel);
        Messenger<AI>.AddListener("RemoveAllEffect", RemoveAllEffect);
		Messenger.AddListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
		AddToBuffList();
	}

	//结束效果
	protected abstract void EndEffect();

	//把自己加到列表中，如果是debuff或者增益buff的情况下，判断是去重复还是更新剩余时间
	private void AddToBuffList()
    {
		// Nothing is recorded when the target or its data is missing; the list itself is created
		// on first use.
		if(targetAI != null && targetAI.data != null)
        {
			if(targetAI.data.currentBuffList == null)
            {
				targetAI.data.currentBuffList = new List<EffectTargetBase>();
			}
			//增益buff
			if(this is EffectGainBuff)
            {
				// A new gain buff whose gainBuffType is already listed never adds a second entry;
				// it either takes over that slot or is left out.
				EffectGainBuff gainBuff = (EffectGainBuff)this;
				for(int i = 0; i < targetAI.data.currentBuffList.Count; i++)
                {
					EffectTargetBase eb = targetAI.data.currentBuffList[i];
					if(eb is EffectGainBuff)
                    {
						EffectGainBuff currentGainBuff = eb as EffectGainBuff;
						//重置或者保留时间更长的那个
						if(currentGainBuff.gainBuffDataGroup.gainBuffType == gainBuff.gainBuffDataGroup.gainBuffType)
                        {
                                // The listed buff is replaced when its remaining seconds are below
                                // the new buff's absolute end time; for example, remaining 3
                                // against an end of 105 replaces it. In both cases the method
                                // returns, and the buff that is not listed stays alive as a
                                // component.
                                if (currentGainBuff.GetRemainTime() < this.GetEndTime())
                                {
                                    targetAI.data.currentBuffList[i] = this;
                                }
                                return;
						}
					}
				}
				targetAI.data.currentBuffList.Add(this);
			}
            else
            {
                List<Type> debuffTypeList = new List<Type>{
                    typeof(EffectAddBlood),
                    typeof(EffectFear),
                    typeof(EffectRidicule),
                    typeof(EffectParalysis),
                    typeof(EffectDefense),
                    typeof(EffectSilence),
                    typeof(EffectLandification),
                    typeof(EffectShield)
                };

				// Each of the eight kinds follows the same replace-or-keep rule, and a new effect
				// competes only with a listed effect of its own kind, matched with is, so
				// subclasses count as their base kind.
				for(int i = 0; i < targetAI.data.currentBuffList.Count; i++)
                {
					EffectTargetBase eb = targetAI.data.currentBuffList[i];
					if(eb is EffectAddBlood && this is EffectAddBlood)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
					}
					else if(eb is EffectFear && this is EffectFear)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
					}
                    else if (eb is EffectRidicule && this is EffectRidicule)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
                    else if (eb is EffectDefense && this is EffectDefense)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
                    else if (eb is EffectParalysis && this is EffectParalysis)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
                    else if (eb is EffectSilence && this is EffectSilence)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
                    else if (eb is EffectLandification && this is EffectLandification)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
                    else if (eb is EffectShield && this is EffectShield)
                    {
                        if (eb.GetRemainTime() < this.GetEndTime())
                        {
                            targetAI.data.currentBuffList[i] = this;
                        }
                        return;
                    }
				}

				// A non-gain effect outside these eight kinds never enters currentBuffList.
				if(this is EffectAddBlood 
			    	|| this is EffectFear 
			    		|| this is EffectRidicule 
			    		|| this is EffectDefense 
			    		|| this is EffectParalysis 
						|| this is EffectSilence
						|| this is EffectLandification
						|| this is EffectShield)
                {
					targetAI.data.currentBuffList.Add(this);
				}
			}
		}
	}

    /// <summary>
    /// Removing the listeners stops destroyed effects from receiving global events; only this exact
    /// instance is removed from the list, so an entry that replaced it is untouched.
    /// </summary>
    protected virtual void OnDestroy()
    {
        Messenger<AI>.RemoveListener("BePurify", BePurify);
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeAiForChangeModel);
        Messenger<AI>.RemoveListener("RemoveAllEffect", RemoveAllEffect);
        Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
        if (targetAI != null && targetAI.data.currentBuffList != null && targetAI.data.currentBuffList.Contains(this))
            targetAI.data.currentBuffList.Remove(this);
    }

    /// <summary>
    /// Ends the effect but, unlike BePurify and RemoveAllEffect, does not destroy the component.
    /// </summary>
    private void DeatroyCoinsAndEquipment()
    {
        this.EndEffect();
    }
	
	/// <summary>
	/// Example: beginTime 10 and needTime 5 return true once Time.time passes 15; a fading,
	/// missing, dead or inactive target returns true at once.
	/// </summary>
	protected virtual bool IsNeedDestroy()
    {
		//消失处隐藏模型，并退出循环
		if (targetAI != null && targetAI.IsFadeDie())
        {
			return true;
        }
		//持续时间到或者目标已失效
		if (beginTime + needTime < Time.time
		    || targetAI == null
		    || targetAI.status.hp <= 0
		    || !targetAI.gameObject.activeInHierarchy)
        {
			return true;
		}
		return false;
	}

	public void SetEffectPosition()
    {
		if(targetAI != null)
        {
            float effectHeight = 0;
            // Offset is the agent height times the animator transform's Y scale: height 2 and
            // scale 1.5 give 1.5 for Center and 3 for Top.
            if (effectBaseY == EffectBaseY.Center)
                effectHeight = targetAI._navAgent.height * targetAI._aniCtrl.transform.localScale.y / 2f;
            if (effectBaseY == EffectBaseY.Top)
                effectHeight = targetAI._navAgent.height * targetAI._aniCtrl.transform.localScale.y;
           
            transform.position = targetAI.GetRootGameObject().transform.position + new Vector3(0f, effectHeight, 0f);//必须要加上新建的遮盖高度，否则被去掉position--y
            // Uniform scale follows the target's data.scale, so effects grow with enlarged
            // targets.
            transform.localScale = new Vector3( targetAI.data.scale, targetAI.data.scale, targetAI.data.scale);
		}
	}

    /// <summary>
    /// Only effects on the purified AI that are marked IsCanBePurify end; EndEffect runs before
    /// Destroy is requested.
    /// </summary>
    protected virtual void BePurify(AI _ai)
    {
        if (_ai == targetAI)
        {
            if (IsCanBePurify)
            {
                EndEffect();
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Ends the effect whatever IsCanBePurify says, unlike BePurify.
    /// </summary>
    protected virtual void RemoveAllEffect(AI _ai)
    {
        if (_ai == targetAI)
        {
            this.EndEffect();
            // Unity's overloaded null check skips Destroy if EndEffect has already destroyed this
            // component.
            if (this != null)
            {
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// A model swap replaces the AI object, so both references move to the new AI to keep the
    /// effect attached and attributed.
    /// </summary>
    protected virtual void ChangeAiForChangeModel(AI _ai, AI _oldAi)
    {
        if (targetAI == _oldAi)
            targetAI = _ai;
        if (fromAI == _oldAi)
            fromAI = _ai;
    }

	//获取剩余时间
	public float GetRemainTime()
    {
		// Example: needTime 8, beginTime 2 and Time.time 5 give 5 seconds left; from Time.time 10
		// on the result is clamped to 0, and the Min caps it at needTime.
		float time = needTime - (Time.time - beginTime);
		time = Mathf.Min(time, needTime);
		if(time < 0f)
        {
			time = 0f;
		}
		return time;
	}

    public float GetEndTime()
    {
        // Absolute Time.time at which the duration ends, unlike the relative seconds from
        // GetRemainTime.
        return beginTime + needTime;
    }

	public string GetBuffIcon()
    {
		var icon = string.Empty;
		if(this is EffectGainBuff)
        {
			EffectGainBuff gb = (EffectGainBuff)this;
			// Codes run from 01 to 30 per gainBuffType; any unlisted type logs an error and
			// returns an empty string.
			switch(gb.gainBuffDataGroup.gainBuffType) 
            {
			case NGainBuffType.attBase: //物攻基础
				icon = "01";
				break;
			case NGainBuffType.defBase://物防基础
				icon = "02";
				break;
			case NGainBuffType.magicStr://法攻
				icon = "03";
				break;
			case NGainBuffType.wisBase://法防
				icon = "04";
				break;
			case NGainBuffType.evaBase://闪避
				icon = "05";
				break;
			case NGainBuffType.cri://暴击伤害
				icon = "06";
				break;
			case NGainBuffType.breakArm://破防
				icon = "07";
				break;
			case NGainBuffType.suckBlood://吸血
				icon = "08";
				break;
			case NGainBuffType.cureAdd://治疗加成
				icon = "09" ;
				break;
			case NGainBuffType.harmReduce://伤害减免
				icon = "10";
				break;
			case NGainBuffType.attSpe://攻速
				icon = "11";
				break;
			case NGainBuffType.spe://速度
				icon = "12";
				break;
			case NGainBuffType.hpBase://生命
				icon = "13";
				break;
			case NGainBuffType.defCri://暴击减免
				icon = "14";
				break;
			case NGainBuffType.criProp://暴击概率
				icon = "15";
				break;
			case NGainBuffType.defcriProp://暴击减免概率
				icon = "16";
				break;
			case NGainBuffType.criHurtAdd://暴击加伤
				icon = "17";
				break;
			case NGainBuffType.penetrate://穿透
				icon = "18";
				break;
			case NGainBuffType.breakArmProp://破防概率
				icon = "19";
				break;
			case NGainBuffType.penetrateProp://穿透概率
				icon = "20";
				break;
			case NGainBuffType.hit://命中
				icon = "21";
				break;
			case NGainBuffType.hitProp://命中概率
				icon = "22";
				break;
			case NGainBuffType.evaBaseProp://闪避概率
				icon = "23";
				break;
			case NGainBuffType.harmReduceProp://伤害减免概率
				icon = "24";
				break;
			case NGainBuffType.cureAddtion://治疗加成概率
				icon = "25";
				break;
			case NGainBuffType.attSpeProp://攻速概率
				icon = "26";
				break;
			case NGainBuffType.suckBloodProp://吸血概率
				icon = "27";
				break;
			case NGainBuffType.redControllTime://控制减免时间
				icon = "28";
				break;
			case NGainBuffType.redControllProp://控制减免概率
				icon = "29";
				break;
			case NGainBuffType.cureEffectAdd://治疗效果加成
				icon = "30";
				break;
			default :
				Debuger.LogError("GetBuffIcon error");
				return string.Empty;
			}
			// Example: an attSpe buff gets code 11 and becomes Gbuff_icon_11 or Gdebuff_icon_11.
			return DataSingleton<PropertyMgr>.instance.IsGainByGround(gb.gainBuffDataGroup) ? buffPrefix + icon : debuffPrefix + icon;
		}
        else if (this is EffectShield)
        {
            return "buff_icon_13";
        }
        else if (this is EffectDefense)
        {
			EffectDefense defense = (EffectDefense)this;
            // DefenseType 1 to 3 each have their own sprite; any other value leaves this branch
            // and reaches the null return at the end.
            if (defense.DefenseType == 2)
            {
                return "buff_icon_14";
            }
            else if (defense.DefenseType == 1)
            {
                return "buff_icon_15";
            }
            else if (defense.DefenseType == 3)
            {
                return "buff_icon_16";
            }
		}
        else if (this is EffectAddBlood)
        {
			var addBlood = (EffectAddBlood)this;
            // IsAddOrReduce true picks the buff sprite and false the debuff sprite.
            if (addBlood.IsAddOrReduce)
            {
                return "buff_icon_17";
            }
            else
            {
                return "debuff_icon_18";
            }
		}
        else if (this is EffectParalysis)
        {
            return "debuff_icon_13";
        }
        else if (this is EffectFear)
        {
            return "debuff_icon_14";
        }
		else if (this is EffectLandification)
		{
			return "debuff_icon_17";
		}
        else if (this is EffectRidicule)
        {
            return "debuff_icon_16";
        }
		else if (this is EffectSilence)
		{
			return "debuff_icon_20";
		}
		// Returns null here, while unknown gain types return an empty string, so callers see both.
		return null;
	}
}
