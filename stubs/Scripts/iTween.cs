// Stand-in for the iTween tweening plug-in: only MoveTo, a straight move over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	/// <summary>Moves target to position over time seconds, frame by frame; a new MoveTo on the same
	/// object replaces the running one.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
		}
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
		tween.elapsed = 0;
		tween.enabled = true;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		transform.position = duration > 0 ? Vector3.Lerp(from, to, elapsed / duration) : to;
		if (elapsed >= duration)
		{
			enabled = false;
		}
	}
}
