using UnityEngine;

/// <summary>
/// Levels spawing script.
/// </summary>
public class LevelSpawing : MonoBehaviour
{
		public Transform[] levelsArray = new Transform[Constants.levelsPerEpisode];
		void Start ()
		{
		// Cleared each time this level starts.
		Constants.roarCount = 0;
		Constants.hudrlParentName = null;
				LoadCurrentLevel ();
		}
		void Update ()
		{		
		
		}
		/// <summary>
		/// Loads the current level.
		/// </summary>
		void LoadCurrentLevel ()
		{
		// Saved immediately so the flag stays false after a restart.
		UserPrefs.isAttackInstructions = false;
		UserPrefs.Save();//saving for Attack instructions
		}
}
