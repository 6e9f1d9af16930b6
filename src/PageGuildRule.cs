using UnityEngine;

/// <summary>
/// Rules page with no logic of its own; all behaviour comes from TweenPage.
/// </summary>
public class PageGuildRule : TweenPage
{

	// Use this for initialization
	void Start ()
    {
	    
	}

    // Update is called once per frame
    void Update ()
    {
	
	}

}
