/*
 * Sends a one-shot purify broadcast. When StartPurify is set and DoInjuryAI exists, BeginFunction
 * broadcasts "BePurify" for the AI under each object tagged "Player", or under each object tagged
 * "Monster" when the caster's root tag does not contain "Player".
 */
using UnityEngine;

public class Ns_Purify : MonoBehaviour {

    public bool StartPurify;
    public AI DoInjuryAI;

	public float buffTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void BeginFunction()
	{
		if (StartPurify)
		{
			
			
			GameObject[] fixAIs = null;
			if (DoInjuryAI != null)
			{
				if(DoInjuryAI.GetRootGameObject().tag.Contains("Player"))
				{
					fixAIs = GameObject.FindGameObjectsWithTag("Player");
				}
				else
				{
					fixAIs = GameObject.FindGameObjectsWithTag("Monster");
				}
				
				for (int i = 0; i < fixAIs.Length;i++)
				{
					if (fixAIs[i] != null && fixAIs[i].GetComponentInChildren<AI>() != null)
					{
						Messenger<AI>.Broadcast("BePurify", fixAIs[i].GetComponentInChildren<AI>());
					}
				}
				
				// Clearing the flag makes later calls do nothing until StartPurify is set again.
				// With no DoInjuryAI, the flag stays set.
				StartPurify = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
