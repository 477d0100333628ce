using UnityEngine;

/// <summary>
/// A gate half; myTurn marks it to be opened.
/// </summary>
public class TranslateGates : MonoBehaviour
{
	public bool myTurn;
}
