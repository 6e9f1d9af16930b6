/*
 * Shows a countdown label for a battle, stepping through TimeInforList stages that each hold a
 * prefix text and a duration. Start loads the first stage, or in monster hunting without stages
 * the constant hunt battle time, and hides the object unless StartOn is set. BeginEvent stores the
 * event name and starts the count. Update counts only after the fight starts and hides the label
 * on game over. After the last stage it waits three seconds, slides the label upward and then
 * stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHowTaskTime : EventBase {
	public List<TimeTipsInformation> TimeInforList;
	/// <summary>
	/// Index of the stage being counted, advanced each time RecordTime drops below zero.
	/// </summary>
	private int CurrentLevel=0;
	public bool StartOn=false;
	/// <summary>
	/// Seconds left in the current stage.
	/// </summary>
	private float RecordTime=0;
	private UILabel showLabel=null;
	private Tools tools=null;
	/// <summary>
	/// Object that slides up at the end. It is private and only set in Start, so it is always this
	/// object.
	/// </summary>
	private GameObject RootGo=null;
	/// <summary>
	/// Set by BeginEvent. "close" skips the countdown and goes straight to the slide.
	/// </summary>
	private string EventNameT=string.Empty;
	/// <summary>
	/// Seconds since the stages ran out. MoveTime counts seconds spent sliding, which sets the
	/// upward offset.
	/// </summary>
	private float WaitTime=0;
	private float MoveTime=0;
	/// <summary>
	/// Lets the monster-hunting zero display be written only once.
	/// </summary>
	private bool HuntingB=true;
	Vector3 OldPosition=Vector3.zero;
	// Use this for initialization
	void Start () {
		showLabel=gameObject.GetComponent<UILabel>();
		if(RootGo==null)
		{
			RootGo=this.gameObject;
		}
		OldPosition=RootGo.transform.localPosition;
		tools=new Tools();
		if(showLabel!=null)
		{
			showLabel.text= string.Empty;
		}
		if(StartOn==false)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
		if(MonoSingleton<GameControl>.instance.gameType==GameType.Monster_Hunting)
		{
			if(TimeInforList==null||TimeInforList.Count==0){
				// The hunting constant is turned into a float through its string form.
				RecordTime = float.Parse(Constant.hunt_battle_time.ToString());
				showLabel.text=tools.GetTimesBySecond(RecordTime,false);
			}
			else{
			    RecordTime = TimeInforList[CurrentLevel].HoldTime;
			    showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(RecordTime,false);
			}
		}
		else
		{
			if(TimeInforList!=null && TimeInforList.Count>=1)
            {
			    RecordTime = TimeInforList[CurrentLevel].HoldTime;
			    showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(RecordTime,false);
            }
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(MonoSingleton<LevelManager>.instance.FightStart==false)
		{
			return;
		}
		if(MonoSingleton<LevelManager>.instance.IsGameOvers==true)
		{
			gameObject.SetActive(false);
			return;
		}
		// Monster hunting and guild boss keep counting while the time manager has time stopped.
		if(MonoSingleton<GameControl>.instance.gameType!=GameType.Monster_Hunting && MonoSingleton<GameControl>.instance.gameType!=GameType.GuildBoss && MonoSingleton<TimeManager>.instance.IsStopTime() == true)
		{
			return;
		}
		
		if(StartOn)
		{
			// A RecordTime of exactly 0 also falls through to the else branch.
			if(EventNameT!="close" && RecordTime!=0)
			{
				RecordTime-=Time.deltaTime;
				
			    // The text turns red under three seconds, so a 10-second stage goes red after 7
			    // seconds.
			    if(RecordTime<=3f)
                {
					showLabel.color=Color.red;
			    }
				else
				{
					showLabel.color=Color.white;
				}
				if(RecordTime>=0)
				{
					if(MonoSingleton<GameControl>.instance.gameType==GameType.Monster_Hunting)
					{
						if(TimeInforList==null || TimeInforList.Count==0){
						    showLabel.text=tools.GetTimesBySecond(RecordTime,false);
						}
						else{
					        showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(RecordTime,false);
					    }
					}
					else if(MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
					{
						if(UI_Mission.IsExist() && ActivityCondition.IsExist() && ActivityCondition.instance.IsSurvival()){
							UI_Mission.instance.AddSurvivalTime(RecordTime);
						}
						showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(RecordTime,false);
					}
					else
					{
					    //剩余时间文本
					    showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(RecordTime,false);
					}
				}
				else
				{
					if(MonoSingleton<GameControl>.instance.gameType==GameType.Monster_Hunting && HuntingB==true)
					{
						HuntingB=false;
						if(TimeInforList==null || TimeInforList.Count==0){
						    showLabel.text=tools.GetTimesBySecond(0,false);
						}
						else{
					        showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(0,false);
					    }
					}
					else if(MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
					{
						if(UI_Mission.IsExist() && ActivityCondition.IsExist() && ActivityCondition.instance.IsSurvival()){
							UI_Mission.instance.AddSurvivalTime(0);
						}
						Messenger.Broadcast("WorldBossFightTimeOver");
						StartOn = false;
					}
					else
					{
						if(MonoSingleton<GameControl>.instance.gameType==GameType.WorldBoss)
						{
							
						}
						else
						{
							if(showLabel!=null && TimeInforList.Count>CurrentLevel)
					           showLabel.text= TimeInforList[CurrentLevel].PreContent+" "+tools.GetTimesBySecond(0,false);
						}
					}
				    // After a stage ends, the next one starts with its hold time. Past the last
				    // stage RecordTime stays negative, so this branch runs every frame and
				    // CurrentLevel keeps increasing.
				    CurrentLevel++;
				    if(TimeInforList.Count>CurrentLevel)
				    {
					    RecordTime=TimeInforList[CurrentLevel].HoldTime;
				    }
				    else
				    {
					    WaitTime+=Time.deltaTime;
					    // After 3 seconds the label rises 25 units per second of MoveTime, which
					    // is 25 units at WaitTime 4. After 6 seconds StartOn turns off and the
					    // label stays where it stopped.
					    if(WaitTime>=3)
					    {
						   MoveTime+=Time.deltaTime;
						   RootGo.transform.localPosition=OldPosition+new Vector3(0,MoveTime*25,0);
					    }
					    if(WaitTime>6)
					    {
						    StartOn=false;
					    }
				    }
				}
			}
			else
			{
			    // In this branch the slide has no stop condition while StartOn stays on.
			    if(showLabel!=null)
			    showLabel.text=tools.GetTimesBySecond(RecordTime,false);
			    WaitTime+=Time.deltaTime;
			    if(WaitTime>=3)
			    {
				    MoveTime+=Time.deltaTime;
				    RootGo.transform.localPosition=OldPosition+new Vector3(0,MoveTime*25,0);
			    }
			}
		}
	}
	
	/// <summary>
	/// Any event name starts the count, and "close" selects the immediate-slide branch in Update.
	/// </summary>
	public override void BeginEvent (string eventName)
	{
		EventNameT=eventName;
		StartOn=true;
	}
}
