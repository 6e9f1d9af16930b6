/*
 * Lists seven alignment choices: None, four corners, and the middle of the top and bottom edges.
 */
using UnityEngine;

namespace Rader {
	public enum Alignment {
		None, 
		LeftTop, 
		RightTop, 
		LeftBot, 
		RightBot, 
		MiddleTop, 
		MiddleBot
	}
}
