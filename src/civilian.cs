/*
 * Makes a bystander react to the player's distance. Within 20 units it sets the Animator's inRange
 * flag and starts a coroutine that keeps requesting the help sound; beyond that it clears both. A
 * contact with a Player-tagged object clears inRange and, 0.3 s later, spawns BloodCrush, blasts
 * the body and destroys it.
 */
using UnityEngine;
using System.Collections;

public class civilian : MonoBehaviour {
    bool keepPlaying;
    bool callforsound;
	// Use this for initialization
	void Start ()
	{
	    keepPlaying = false;
        callforsound = false;
		GetComponent<Animator>().SetBool("inRange",false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    calculateDistance();    
	}


    void calculateDistance()
    {
        float distFromPlayer = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position);
        if (distFromPlayer < 20.0f)
        {
            if (!keepPlaying)
            {
                keepPlaying = true;
            }
            // callforsound lets only one coroutine start per entry into range; it is reset on
            // leaving.
            if (!callforsound)
            {
                StartCoroutine(playHelpSound(8.0f));
                callforsound = true;
            }
            GetComponent<Animator>().SetBool("inRange", true);

        }
        else if (distFromPlayer >= 20.0f)
        {
            if (keepPlaying)
            {
                keepPlaying = false;
            }

            if (callforsound)
            {
                callforsound = false;
            }

            {
                GetComponent<Animator>().SetBool("inRange", false);
            }
        }
    }


	private void OnCollisionEnter (Collision collision)
	{
		
		if (collision.gameObject.tag == "Player") {
		   
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
	        }
			GetComponent<Animator>().SetBool ("inRange", false);
			
			Invoke ("kill",0.3f);
		}
		
	}
	
	void kill ()
	{
		// The effect is spawned here, 0.3 s after the contact, at the body's position at that
		// moment.
		Instantiate(Resources.Load("BloodCrush"),gameObject.transform.position,gameObject.transform.rotation);
		Vector3 explosionPos = transform.position;
		rigidbody.AddExplosionForce (400, explosionPos, 200, 0.5F);
		Destroy (gameObject, 1.5f);
		
	}

    IEnumerator playHelpSound(float waittime)
    {   
       // Requests HELPSOUND at once, then once every waittime seconds. When keepPlaying turns
       // false, the loop ends at its next check after the current wait.
       while (keepPlaying) 
       {
		   SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HELPSOUND);
		   yield return new WaitForSeconds(waittime);
       }
    }
}
