// Stand-in for the NGUI interface library: the tweens, as src/ calls them. Begin reuses or adds the
// tween on the object, starts from the current value and clears eventReceiver and callWhenFinished;
// a zero duration applies at once. A tween moves in game time while its object is active, and when it
// ends calls callWhenFinished on eventReceiver, passing itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn
	}

	public enum Style
	{
		Once
	}

	public Method method;
	public Style style;
	public AnimationCurve animationCurve;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.enabled = true;
		return tween;
	}

	protected static T Started<T>(T tween) where T : UITweener
	{
		if (tween.duration <= 0f)
		{
			tween.Sample(1f);
			tween.enabled = false;
		}
		return tween;
	}

	public void Play(bool forward)
	{
		enabled = true;
		if (duration <= 0f)
			Update();
	}

	void Update()
	{
		factor = duration <= 0f ? 1f : factor + Engine.deltaTime / duration;
		if (factor < 1f)
		{
			Sample(factor);
			return;
		}
		Sample(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this);
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;
	float value = 1f;

	float alpha
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.alpha : value;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
				widget.alpha = value;
			this.value = value;
		}
	}

	protected override void Sample(float factor)
	{
		alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.alpha;
		tween.to = alpha;
		return Started(tween);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return Started(tween);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 position)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = position;
		return Started(tween);
	}
}

public class TweenTransform : UITweener
{
	public Transform from, to;
	Vector3 start;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from != null ? from.localPosition : start, to.localPosition, factor);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		return Begin(go, duration, null, to);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform tween = Begin<TweenTransform>(go, duration);
		tween.start = go.transform.localPosition;
		tween.from = from;
		tween.to = to;
		return Started(tween);
	}
}
