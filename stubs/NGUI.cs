// Stand-in for the NGUI interface library: only the widgets, tweens and helpers the game calls.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIGrid : MonoBehaviour
{
	private float cellWidth = 100;
	public bool repositionNow;

	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0, 0);
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
}

public class UITweener : MonoBehaviour
{
	private float duration = 1;
	private float factor;

	public void ResetToBeginning()
	{
		factor = 0;
		OnUpdate(0);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	protected virtual void OnUpdate(float factor)
	{
	}

	void Awake()
	{
		enabled = false;
	}

	protected void Update()
	{
		factor = System.Math.Min(1, factor + Time.deltaTime / duration);
		OnUpdate(factor);
		if (factor >= 1)
			enabled = false;
	}
}

/// <summary>
/// TweenScale and TweenAlpha change nothing in this stub, whereas NGUI's tweens scale the transform
/// and fade the widget's alpha.
/// </summary>
public class TweenScale : UITweener
{
}

public class TweenAlpha : UITweener
{
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		child.layer = parent.layer;
		return child;
	}

	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject.layer = layer;
			SetChildLayer(t.GetChild(i), layer);
		}
	}
}
