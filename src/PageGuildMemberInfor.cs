/*
 * Declares an empty MonoBehaviour whose constructor only calls the base and whose Start and Update
 * are empty.
 */
using UnityEngine;

public class PageGuildMemberInfor : MonoBehaviour {
   public  PageGuildMemberInfor()
        : base()
    {

    }
    void Start () {
	
	}
	
	void Update () {
	    
	}
      
}
