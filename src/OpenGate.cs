using UnityEngine;

/// <summary>
/// Slides gate halves open when a pedestrian nears and closes them 4 seconds later; gateStatus
/// stops a gate from being opened or closed twice.
/// </summary>
public class OpenGate : MonoBehaviour {

    public int gatePos;
    /// <summary>
    /// One entry per gate, indexed 0 to 8; gate numbers outside that range fall into the default
    /// case and do nothing.
    /// </summary>
    bool [] gateStatus = new bool [9];

	// Use this for initialization
	void Start () {
	    for(int i=0;i<9;i++)
        {
            gateStatus[i] = false;   
        }   
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Only opens during gameplay. Each case moves a named pair of scene objects apart by a fixed
    /// distance, and CloseMyGate must move them back by the same distance on the same axis.
    /// </summary>
    public void openMyGates(int gateNum)
    { 
        Debug.LogError("openMyGates" + gateNum);
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            // Gates slide sideways on x or z or rise on y depending on their model, so every case
            // has its own offsets; when changing one, change the matching case in CloseMyGate too.
            switch (gateNum)
            {
                case 0:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object002");
                        GameObject gateRight = GameObject.Find("Object003");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.x -= 6.0f;
                        // Targets are taken from the current positions, so if a gate opens while a
                        // close tween is still running, its halves end up away from their resting
                        // place.
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.x += 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        // Only one gate number is remembered. If a second gate opens within 4
                        // seconds, both pending closes act on the later gate and the earlier gate
                        // stays open.
                        gatePos = gateNum;
                        // The flag is set after this call, but Invoke is deferred, so the order
                        // does not matter here.
                        Invoke("CloseMyGate", 4.0f);                
                        gateStatus[gateNum] = true;                
                    }
                    break;
                case 1:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object015");
                        GameObject gateRight = GameObject.Find("Object016");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.z += 6.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.z -= 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                
                       
                    }
                    break;
                case 2:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object014");
                        GameObject gateRight = GameObject.Find("Object013");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.z -= 6.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.z += 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                        
                        
                        
                    }
                    break;
                case 3:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object017");
                        GameObject gateRight = GameObject.Find("Object018");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.y += 9.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.y += 9.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                       
                    }
                    break;
                case 4:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("gate");
                        GameObject gateRight = GameObject.Find("gate_01");
                        Debug.LogError("Gate num 04");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.x -= 5.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.x += 5.0f;
                        // The right half tweens in 0.08 seconds, not 0.8 like the left, so the two
                        // halves move at different speeds.
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.08F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                       
                        
                        
                    }
                    break;
                case 5:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object021");
                        GameObject gateRight = GameObject.Find("Object022");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.y += 10.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.y += 10.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                        

                    }
                    break;

                case 6:
                    if (!gateStatus[gateNum])
                    {
                        Debug.LogError("Gate No: " + gateNum + " open Now");
                        GameObject gateLeft = GameObject.Find("Object010");
                        GameObject gateRight = GameObject.Find("Object009");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.z -= 6.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.z += 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                   
                      
                    }
                    break;
                case 7:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object008");
                        GameObject gateRight = GameObject.Find("Object007");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.z -= 6.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.z += 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);     
                        
                       
                    }
                    break;
                case 8:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object005");
                        GameObject gateRight = GameObject.Find("Object006");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.y += 10.0f;
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8f);
                        finalPos = gateRight.transform.position;
                        finalPos.y += 10.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        gatePos = gateNum;
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                        
                       
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Runs 4 seconds after an open and reverses the offsets of the gate stored in gatePos. The
    /// gateStatus check keeps a second scheduled close from moving the same gate further.
    /// </summary>
    void CloseMyGate()
    {
        Debug.LogError("Close Gates"+gatePos);
        switch (gatePos)
        {
            case 0:
                // Closing takes 1 second, slightly longer than the 0.8 second open.
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object002");
                    GameObject gateRight = GameObject.Find("Object003");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.x += 6.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.x -= 6.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                   
                }
                break;
            case 1:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object015");
                    GameObject gateRight = GameObject.Find("Object016");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.z -= 6.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.z += 6.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                    
                    
                }
                break;
            case 2:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object014");
                    GameObject gateRight = GameObject.Find("Object013");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.z += 6.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.z -=6.0F;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                    
                   
                }
                break;
            case 3:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object017");
                    GameObject gateRight = GameObject.Find("Object018");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.y -= 9.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.y -= 9.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    

                }
                break;
            case 4:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("gate");
                    GameObject gateRight = GameObject.Find("gate_01");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.x += 5.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.x -= 5.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    

                }
                break;
            case 5:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object021");
                    GameObject gateRight = GameObject.Find("Object022");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.y -= 10.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0f);
                    finalPos = gateRight.transform.position;
                    finalPos.y -= 10.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    

                }
                break;
            case 6:
                if (gateStatus[gatePos])
                {
                    Debug.LogError("Gate No: " + gatePos + " close Now");
                    GameObject gateLeft = GameObject.Find("Object010");
                    GameObject gateRight = GameObject.Find("Object009");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.z += 6.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.z -= 6.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                    
                }
                break;
            case 7:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object008");
                    GameObject gateRight = GameObject.Find("Object007");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.z += 6.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.z -= 6.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                    
                }
                break;
            case 8:
                if (gateStatus[gatePos])
                {
                    GameObject gateLeft = GameObject.Find("Object005");
                    GameObject gateRight = GameObject.Find("Object006");
                    Vector3 finalPos = gateLeft.transform.position;
                    finalPos.y -= 10.0f;
                    iTween.MoveTo(gateLeft.gameObject, finalPos, 1.0F);
                    finalPos = gateRight.transform.position;
                    finalPos.y -= 10.0f;
                    iTween.MoveTo(gateRight.gameObject, finalPos, 1.0F);
                    gateStatus[gatePos] = false;
                    
                    
                }
                break;
            default:
                break;
        }
    }
}
