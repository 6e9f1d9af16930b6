/*
 * Plays legacy Animation clips on unscaled time, so they keep moving even when Time.timeScale is
 * zero. Play resets the clock, and Update then writes that clock into the clip and samples it each
 * frame.
 */
using UnityEngine;

public class AnimationScaleZero : MonoBehaviour {

	float time=0;
	public Animation _animation;
	string currentAnimName;

	void Awake () {
		_animation=GetComponentInChildren<Animation>();
	}
	
	void Start () {
	
	}
	
	void Update () {
		if(!string.IsNullOrEmpty(currentAnimName) && _animation[currentAnimName]!=null){
			time+=Time.unscaledDeltaTime;
			// A non-looping clip ends once the elapsed time reaches its length, and then the
			// looping idle takes over.
			if(_animation[currentAnimName].wrapMode!=WrapMode.Loop && _animation[currentAnimName].length<=time){
				_animation.Stop();
				currentAnimName=null;
				PlayIdle();
			}
			else{
				_animation[currentAnimName].time=time;
				_animation.Sample();

			}
		}
	}

	public void Play(string animName){
		if(_animation[animName]!=null){
			_animation.Play(animName);
			time=0;
			currentAnimName=animName;
		}
		else{
			Debuger.LogError("动画不存在:"+animName);
		}
	}

	public void PlayIdle(){
		if(_animation["pose_1"]!=null){
			_animation["pose_1"].wrapMode=WrapMode.Loop;
			Play("pose_1");
		}
		else{
			_animation["idle"].wrapMode=WrapMode.Loop;
			Play("idle");			
		}
	}

}
