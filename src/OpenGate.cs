/*
 * Opens and closes paired gate halves, chosen by a zero-based index, by sliding them with iTween.
 * openMyGates acts only during GAMEPLAY and only on a gate not marked in gateStatus: it moves both
 * halves by fixed offsets over 0.8 s, marks the gate, queues its index and schedules CloseMyGate
 * for 4 s later. Since Invoke passes no argument, CloseMyGate takes the oldest queued index,
 * slides that gate back over 1 s and passes the index to closingGates. GateClosed then clears the
 * gate's mark 1 s later, so a gate can open again about 5 s after its last opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenGate : MonoBehaviour {

    /// <summary>
    /// Index of the gate CloseMyGate is handling, overwritten on each call; being public, it shows
    /// in the Unity Inspector.
    /// </summary>
    public int gatePos;
    /// <summary>
    /// True from an accepted open request until its close slide ends. Its size is
    /// Constants.totalNumOfGates, while the switches handle indexes 0 to 8.
    /// </summary>
    bool [] gateStatus = new bool [Constants.totalNumOfGates];
    /// <summary>
    /// Every close comes 4 seconds after its own open and every close slide takes 1 second, so
    /// the first gate opened is the first closed and the first to end its slide.
    /// </summary>
    Queue<int> openedGates = new Queue<int>();
    /// <summary>
    /// Indexes whose close slide is running, in the order CloseMyGate started them, so each
    /// GateClosed clears the matching gate.
    /// </summary>
    Queue<int> closingGates = new Queue<int>();

	// Use this for initialization
	void Start () {
	    // Every gate starts marked closed.
	    for(int i=0;i<Constants.totalNumOfGates;i++)
        {
            gateStatus[i] = false;   
        }   
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// gateNum is zero-based, and any value outside 0 to 8 reaches default and does nothing. A
    /// request for a gate already marked open is ignored, so each open adds exactly one queued
    /// index and one scheduled close.
    /// </summary>
    public void openMyGates(int gateNum)
    { 
        Debug.LogError("openMyGates" + gateNum);
        // Outside GAMEPLAY a request is dropped, not deferred.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            // The cases share one pattern and differ only in which two halves they find by name,
            // the axis used and the distance moved.
            switch (gateNum)
            {
                // Gate 0 slides its halves 6 units apart along x: a left half at x = 100 ends at
                // 94, and the right half moves 6 the other way.
                case 0:
                    if (!gateStatus[gateNum])
                    {
                        GameObject gateLeft = GameObject.Find("Object002");
                        GameObject gateRight = GameObject.Find("Object003");
                        Vector3 finalPos = gateLeft.transform.position;
                        finalPos.x -= 6.0f;
                        // Targets are taken from the current positions; a gate stays marked open
                        // until its close slide has ended, so it starts from its resting place.
                        iTween.MoveTo(gateLeft.gameObject, finalPos, 0.8F);
                        finalPos = gateRight.transform.position;
                        finalPos.x += 6.0f;
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        openedGates.Enqueue(gateNum);
                        // The slide takes 0.8 s, so the gate stands fully open for about 3.2 s
                        // before CloseMyGate starts moving it back.
                        Invoke("CloseMyGate", 4.0f);                
                        gateStatus[gateNum] = true;                
                    }
                    break;
                // Gate 1 opens along z, with the left half moving +6 and the right half -6.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                
                       
                    }
                    break;
                // Gate 2 also uses z but the other way round: left half -6, right half +6.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                        
                        
                        
                    }
                    break;
                // Gate 3 lifts both halves 9 units up y instead of parting them.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                       
                    }
                    break;
                // Gate 4 parts its two halves 5 units along x, left -5 and right +5.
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
                        iTween.MoveTo(gateRight.gameObject, finalPos, 0.8F);
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);                       
                        
                        
                    }
                    break;
                // Gate 5 lifts both halves 10 units up y.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                        

                    }
                    break;

                // Gate 6 parts along z, left -6 and right +6.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);
                   
                      
                    }
                    break;
                // Gate 7 moves like gate 6, left -6 and right +6 on z.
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
                        openedGates.Enqueue(gateNum);
                        gateStatus[gateNum] = true;
                        Invoke("CloseMyGate", 4.0f);     
                        
                       
                    }
                    break;
                // Gate 8 lifts both halves 10 units, as gate 5 does.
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
                        openedGates.Enqueue(gateNum);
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
    /// Runs 4 seconds after an open and reverses the offsets of the gate that open scheduled it
    /// for; the gate is marked closed when its 1 second slide has ended.
    /// </summary>
    void CloseMyGate()
    {
        // Opens of gate 0 at 0 s and gate 3 at 1 s give calls here at 4 s and 5 s. Each call finds
        // its own gate at the head of openedGates.
        gatePos = openedGates.Dequeue();
        // Every queued index is still marked in gateStatus at this point, so the case below
        // schedules the GateClosed that takes it off closingGates again.
        closingGates.Enqueue(gatePos);
        Debug.LogError("Close Gates"+gatePos);
        // Each case applies the exact opposite of its open offsets, so a gate that opened from
        // rest ends back there.
        switch (gatePos)
        {
            // Gate 0 moves left +6 and right -6 on x over 1 s, so a left half at 94 returns to
            // 100.
            case 0:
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
                    // Clears the gate's mark once its 1 s slide has had time to finish.
                    Invoke("GateClosed", 1.0f);
                    
                   
                }
                break;
            // Gate 1 reverses its z offsets: left -6, right +6.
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
                    Invoke("GateClosed", 1.0f);
                    
                    
                    
                }
                break;
            // Gate 2 reverses its z offsets: left +6, right -6.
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
                    Invoke("GateClosed", 1.0f);
                    
                    
                   
                }
                break;
            // Gate 3 lowers both halves the 9 units it raised them.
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
                    Invoke("GateClosed", 1.0f);
                    

                }
                break;
            // Gate 4 reverses its x offsets: left +5, right -5.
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
                    Invoke("GateClosed", 1.0f);
                    

                }
                break;
            // Gate 5 lowers both halves 10 units.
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
                    Invoke("GateClosed", 1.0f);
                    

                }
                break;
            // Gate 6 reverses its z offsets: left +6, right -6.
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
                    Invoke("GateClosed", 1.0f);
                    
                    
                }
                break;
            // Gate 7 reverses its z offsets: left +6, right -6.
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
                    Invoke("GateClosed", 1.0f);
                    
                    
                }
                break;
            // Gate 8 lowers both halves 10 units.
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
                    Invoke("GateClosed", 1.0f);
                    
                    
                }
                break;
            default:
                break;
        }
    }

    void GateClosed()
    {
        // With the example above, gate 0's close starting at 4 s is cleared at 5 s, before gate
        // 3's, starting at 5 s, is cleared at 6 s.
        gateStatus[closingGates.Dequeue()] = false;
    }
}
