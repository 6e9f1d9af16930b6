using System;

[Serializable]
public class GainBuffDataGroup : ICloneable {
	
	public string name;
    public NGainBuffType gainBuffType; //1 物攻基础 2 物防基础 3法攻 4法防 5闪避 6暴击伤害 7破防 8吸血 9治疗加成 10伤害减免 11 攻速 12速度 13生命 18穿透 21, 命中
	public bool toEnemy;			//对敌人产生影响
	/// <summary>
	/// Seconds the attribute change lasts.
	/// </summary>
	public float time;          //改变持续时间
	/// <summary>
	/// Defaults to 1, so the buff always applies unless lowered.
	/// </summary>
	public float Probability = 1;    //成功的概率
	/// <summary>
	/// Defaults to 1.
	/// </summary>
	public float value = 1;      //改变的值
	public UnityEngine.GameObject effect;      
	public string effectName;
	public EffectBaseY effectBaseY;
	public float effectTime;
	//用于编辑器只
	[UnityEngine.HideInInspector]
	public int setPro;

	public object Clone()
	{
		return MemberwiseClone();
	}
}
