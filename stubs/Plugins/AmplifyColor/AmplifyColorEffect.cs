// Stand-in for the AmplifyColor camera effect component (its colour grading has no image to work on here).
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	public AmplifyColor.Quality QualityLevel;
}
