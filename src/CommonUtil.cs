/*
 * Provides static helpers shared across the game. Stage indices are encoded as theme * 10000 + 100
 * + stage, so 10101 is theme 1, stage 1, and helpers step between stages across theme borders.
 * Others parse delimited numbers, pick random values, measure and trim NGUI label text, and set
 * transforms, layers, colours, textures and tweens. SphericalVector turns normalised angles and a
 * length into a local position.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class CommonUtil
{
	public static int NumOfTheme = 6;
	public static int NumOfStagePerTheme = 15;
	/// <summary>
	/// 6 themes * 15 stages = 90.
	/// </summary>
	public static int MaxStageOffset = NumOfTheme * NumOfStagePerTheme;
	public static int BoxGoldStandardOffset = 75;
	public static int MaxCharacterCount = 50;
	public static int MaxEquipmentCount = 30;

	public static int GetNumOfStagePerTheme(int theme)
	{
		// Theme 6 has only 6 stages; every other theme has 15.
		if (theme == 6)
		{
			return 6;
		}

		return NumOfStagePerTheme;
	}

	public static int GetPrevStageIndex(int stageIndex)
	{
		// Anything at or before the first stage clamps to 10101.
		if (stageIndex <= 10101)
		{
			return 10101;
		}
		else if((stageIndex % 100) == 1)
		{
			// At stage 1 of a theme, this steps back to the last stage of the previous theme:
			// 20101 gives theme 1, so 10000 + 100 + 15 = 10115.
			int theme = (stageIndex / 10000) - 1;
			return theme * 10000 + 100 + GetNumOfStagePerTheme(theme);
		}
		else
		{
			return stageIndex - 1;
		}
	}

	public static int GetNextStageIndex(int stageIndex)
	{
		int theme = stageIndex / 10000;

		// The last stage of the last theme, 60106, returns itself.
		if (IsFinalStage(stageIndex))
		{
			return stageIndex;
		}
		else if (stageIndex == 0)
		{
			return 10101;
		}
		else if ((stageIndex % 100) != GetNumOfStagePerTheme(theme))
		{
			return stageIndex + 1;
		}
		else
		{
			if ((stageIndex / 10000) == NumOfTheme)
			{
				return stageIndex;
			}
			else
			{
				// The last stage of a theme moves to stage 1 of the next one: 10115 gives 20101.
				return (((stageIndex / 10000) + 1) * 10000) + 101;
			}
		}
	}

	public static bool IsFinalStage(int stageIndex)
	{
		int theme = stageIndex / 10000;
		// True only for stage 6 of theme 6, because theme 6 has 6 stages.
		return 	(stageIndex % 100) == GetNumOfStagePerTheme(theme) && theme == NumOfTheme;
	}

    /// <summary>
    /// Joins every digit in the string: "a12b3" gives 123. With no digits it returns -1, and
    /// int.Parse throws if the joined digits exceed int range.
    /// </summary>
    public static int GetNumberFromString(string name)
    {
        StringBuilder sb = new StringBuilder(10);
        for (int i = 0; i < name.Length; ++i)
        {
            if (name[i] >= '0' && name[i] <= '9')
            {
                sb.Append(name[i]);
            }
        }
        if (sb.Length == 0)
        {
            return -1;
        }
        return int.Parse(sb.ToString());
    }


    public static float GetRandomValue(float[] array)
    {
        if (array == null)
        {
            return 0;
        }
        else if (array.Length == 0)
        {
            return 0;
        }
        else if (array.Length == 1)
        {
            return array[0];
        }

        // array[0] and array[1] are the bounds; extra elements are ignored.
        return UnityEngine.Random.Range(array[0], array[1]);
    }

    public static int GetRandomValue(int[] array)
    {
        if (array == null)
        {
            return 0;
        }
        else if (array.Length == 0)
        {
            return 0;
        }
        else if (array.Length == 1)
        {
            return array[0];
        }

        // The int overload of Random.Range excludes its maximum, so + 1 makes array[1] reachable:
        // {2, 5} yields 2 to 5.
        return UnityEngine.Random.Range(array[0], array[1]+1);
    }

    public static int GetRandomValue(List<int>list)
    {
        // An empty list throws, since Range(0, 0) gives 0 and list[0] is out of range.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    public static float GetRandomValue(List<float> list)
    {        
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    public static int[] ParseStrToIntArray(string delimiter, string str)
    {
        return ParseStrToIntList(delimiter, str).ToArray();
    }
    public static List<int> ParseStrToIntList(string delimiter, string str)
    {
        // Empty pieces are dropped, so "1,,2" gives {1, 2}. A non-numeric piece makes Convert
        // throw FormatException.
        string[] items = str.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
        List<int> array = new List<int>();
        foreach (string item in items)
        {
            array.Add(Convert.ToInt32(item));
        } 
        return array;
    }
    public static float[] ParseStrToFloatArray(string delimiter, string str)
    {
        return ParseStrToFloatList(delimiter, str).ToArray();
    }
    public static List<float> ParseStrToFloatList(string delimiter, string str)
    {

        string[] items = str.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
        List<float> array = new List<float>();
        foreach (string item in items)
        {
            // Convert.ToSingle uses the current culture's decimal separator.
            array.Add(Convert.ToSingle(item));
        } 
        return array;
    }
   

	public static Vector2 CalculatePrintedSize(UILabel label)
	{
		return CalculatePrintedSize(label.text, label);
	}
	
	public static Vector2 CalculatePrintedSize(string str, UILabel label)
	{
        if (str.Length == 0)
        {
            return Vector2.zero;
        }

		// NGUIText measures with shared global settings, so the label's font and size must be
		// loaded into it before measuring.
		label.UpdateNGUIText();
		Vector2 sz = NGUIText.CalculatePrintedSize(str);
		// The size is scaled by the label's local scale, so it is in the parent's units rather
		// than font units.
		sz.x *= label.gameObject.transform.localScale.x;
		sz.y *= label.gameObject.transform.localScale.y;
		return sz;
	}
	
	public static string GetSlicedString(string str, UILabel label, float width)
	{
		int length = str.Length;
		
		string newStr;
		Vector2 sz;
		
		// Drops one character from the end per pass until the printed width fits. An empty prefix
		// measures zero, so the loop ends for any width of 0 or more.
		do
		{
			newStr = str.Substring(0, length);
			sz = CalculatePrintedSize(newStr, label);
			length--;
		} while(sz.x > width);
		
		return newStr;
	}
	
	public static int GetRoundOffset(int stageIndex)
	{
		// Gives the stage's position counted from 1 across themes, assuming 15 stages per theme:
		// 20103 gives 15 + 3 = 18.
		return (((stageIndex / 10000) - 1) * NumOfStagePerTheme) + (stageIndex % 100);
	}
	
	/// <summary>
	/// Recursive, so the whole child hierarchy takes the layer.
	/// </summary>
	public static void ChangeLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach(Transform tr in obj.transform)
		{
			ChangeLayer(tr.gameObject, layer);
		}
	}
	
	public static void Swap<T>(ref T a, ref T b)
	{
		T temp = b;
		b = a;
		a = temp;
	}
	
	public static void SetLocalPositionX(GameObject obj, float x)
	{
		Vector3 p = obj.transform.localPosition;
		p.x = x;
		obj.transform.localPosition = p;
	}
	
	public static void SetLocalPositionY(GameObject obj, float y)
	{
		Vector3 p = obj.transform.localPosition;
		p.y = y;
		obj.transform.localPosition = p;
	}
	
	public static void SetLocalScale(GameObject obj, float x, float y)
	{
		Vector3 s = obj.transform.localScale;
		s.x = x;
		s.y = y;
		obj.transform.localScale = s;
	}
	
	public static void SetLocalScaleX(GameObject obj, float x)
	{
		Vector3 s = obj.transform.localScale;
		s.x = x;
		obj.transform.localScale = s;
	}
	
	public static void SetLocalScaleY(GameObject obj, float y)
	{
		Vector3 s = obj.transform.localScale;
		s.y = y;
		obj.transform.localScale = s;
	}
	
	public static string EscapeUriString(string str)
	{
		//uses WWW
		return WWW.EscapeURL(str);
	}
	
	public static string CompactNickname(string nick, int len)
	{
		if (nick.Length > len)
		{
			// Cuts to len characters and adds "...": ("abcdef", 3) gives "abc...".
			return nick.Substring(0, len) + "...";
		}
		else
		{
			return nick;
		}
	}
	
	public static void SetMeshColor(GameObject obj, Color color)
	{
		// Passing true includes inactive children. Setting renderer.material gives each renderer
		// its own material instance.
		SkinnedMeshRenderer[] renderers = obj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer renderer in renderers)
		{
			renderer.material.color = color;
		}
		
		MeshRenderer[] renderers2 = obj.GetComponentsInChildren<MeshRenderer>(true);
		foreach (MeshRenderer renderer in renderers2)
		{
			renderer.material.color = color;
		}
	}

    public static void HideParticles(GameObject obj, bool bHide)
    {
        NcParticleSystem[] particles = obj.GetComponentsInChildren<NcParticleSystem>(true);
        foreach (NcParticleSystem particle in particles)
        {
            particle.gameObject.SetActive(!bHide);
        }
    }

	public static void SetTexture(UITexture texture, Texture mainTexture)
	{
		texture.mainTexture = mainTexture;
		if (null == mainTexture)
		{
			texture.alpha = 0;
		}
		else
		{
			// The widget is scaled to the texture's pixel size; a null texture is hidden through
			// alpha 0 instead.
			SetLocalScale(texture.gameObject, mainTexture.width, mainTexture.height);
			texture.alpha = 1;
		}
	}
	
	public static void SetSprite(UISprite sprite, string spriteName, float scale = 1f)
	{
		 
	}
	
	public static void AddTweenPosition(GameObject obj, Vector3 p1, Vector3 p2, float duration, float delay)
	{
		// The object is placed at p1 at once, so it does not show at its old position during the
		// delay.
		obj.transform.localPosition = p1;
		
		TweenPosition tp = obj.AddComponent<TweenPosition>();
		tp.from = p1;
		tp.to = p2;
		tp.duration = duration;
		tp.delay = delay;
	}
	
	public static void AddTweenAlpha(GameObject obj, float a1, float a2, float duration, float delay)
	{
		TweenAlpha ta = obj.AddComponent<TweenAlpha>();
		ta.from = a1;
		ta.to = a2;
		ta.duration = duration;
		ta.delay = delay;
	}
	
	public static void ClearTweens(GameObject obj)
	{
		// Only tweeners on this object are removed; children keep theirs.
		UITweener[] tweeners = obj.GetComponents<UITweener>();
		foreach (UITweener tweener in tweeners)
		{
			GameObject.Destroy(tweener);
		}
	}
	
	public static List<T> Randomize<T>(List<T> list)
	{
		List<T> randomList = new List<T>();
		
		// Drains the input list, so the caller's list is empty afterwards and the items come back
		// in the new order.
		while(list.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			randomList.Add(list[index]);
			list.RemoveAt(index);
		}
		
		return randomList;
	}
	
	public static void CheckQuit()
	{
		// check key event
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// check camera's existance
			Camera c = NGUITools.FindCameraForLayer(10);
            if (null == c)
            {
                return;
            }
            if (c.gameObject.activeSelf == false)
            {
                return;
            }
			
			// check UICamera's existance
			UICamera uiCamera = c.GetComponent<UICamera>();
			if (null == uiCamera)
			{
				return;
			}
			
			// click
			AudioManager.PlaySFX("click_01", 0f);
		}
	}

    public static bool InInLobby()
    {
        return LobbySceneBase.instance != null;
    }
}

/// <summary>
/// Zenith of -1 to 1 maps to -90 to 90 degrees of elevation, and Azimuth of -1 to 1 maps to -180 to
/// 180 degrees around y.
/// </summary>
[System.Serializable]
public struct SphericalVector
{
    public float Length;	// radius
    public float Zenith;	// inclination from "North Pole" ( -1 ~ 1 )
    public float Azimuth;	// the angle of longitude ( -1 ~ 1 )

    /// <summary>
    /// Parameters come as azimuth, zenith, length, in a different order from the fields.
    /// </summary>
    public SphericalVector(float azimuth, float zenith, float length)
    {
        Length = length;
        Zenith = zenith;
        Azimuth = azimuth;
    }

    public Vector3 Position
    {
        get { return Length * Direction; }
    }

    public Vector3 Direction
    {
        get
        {
            Vector3 ret;
            // Zenith 0 lies on the horizontal plane and Zenith 1 points straight up at (0, 1, 0).
            // Azimuth 0 points along +z and 0.5 along +x.
            float zen = Zenith * Mathf.PI / 2.0f;
            ret.y = Mathf.Sin(zen);
            float dist = Mathf.Cos(zen);
            float azi = Azimuth * Mathf.PI;
            ret.x = dist * Mathf.Sin(azi);
            ret.z = dist * Mathf.Cos(azi);
            return ret;
        }
    }

    public override string ToString()
    {
        return string.Format("Azimuth {0:0.0000} : Zenith {1:0.0000} : Length {2:0.0000}]", Azimuth, Zenith, Length);
    }
}
