/*
 * An empty TweenPage subclass; everything it does is inherited.
 */
using UnityEngine;

public class PageLoading : TweenPage
{

}
