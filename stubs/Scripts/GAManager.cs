// Stand-in for the analytics service: events are logged, nothing is sent.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Design event: " + eventName);
	}
}
