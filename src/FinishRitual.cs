/*
 * Counts ritual objects dropped into this trigger toward four endings and starts one when its
 * counter reaches four. Each object tagged FinalObject adds one to every ending its name belongs
 * to, then it is destroyed. CheckFinish tests the counters after each drop and also every frame.
 * An ending turns off pj's Camera, turns on cameraFinish and calls the matching AnimationHell
 * method.
 */
using UnityEngine;

public class FinishRitual : MonoBehaviour
{
    public int finishRichard;
    public int ViejaPeluda;
    public int FinalBueno;
    public int FinalPony;
    public GameObject pj;
    public GameObject cameraFinish;

    private void ShowMesh(string m_name)
    {
        GameObject.Find(m_name).SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "FinalObject")
        {
            // Example: OsoCruzAguja, CopaSangre, Crayon and Ketchup bring FinalBueno to 4, while
            // finishRichard, ViejaPeluda and FinalPony each reach 3. A repeated name counts again.
            // An object with an unknown name is destroyed and counts for nothing.
            if (other.name == "OsoCruzAguja")
            {
                FinalBueno++;
                finishRichard++;
                ViejaPeluda++;
            }
            else if (other.name == "PonyCruzAguja")
            {
                FinalPony++;
            }
            else if (other.name == "TazaSangre")
            {
                finishRichard++;
            }
            else if (other.name == "CopaSangre")
            {
                ViejaPeluda++;
                FinalBueno++;
                FinalPony++;
            }
            else if (other.name == "Cera")
            {
                ViejaPeluda++;
            }
            else if (other.name == "Crayon")
            {
                finishRichard++;
                FinalBueno++;
                FinalPony++;
            }
            else if (other.name == "Ketchup")
            {
                finishRichard++;
                FinalBueno++;
                ViejaPeluda++;
                FinalPony++;
            }

            Destroy(other.gameObject);
            CheckFinish();
        }
    }
    void Update()
    {
        CheckFinish();
    }
    void CheckFinish()
    {
        // Once an ending has started, no other starts.
        if (pj.GetComponent<AnimationHell>().FIN)
        {
            return;
        }
        // The test is for exactly 4, and this order picks the ending if several counters are 4 at
        // once. After FIN, counters can pass 4 and never match.
        if (FinalBueno == 4)
        {
            OnSatanEnd();
            FinalBueno = 0;
        }
        else if (finishRichard == 4)
        {
            OnRickyEnd();
            finishRichard = 0; 
        }
        else if (FinalPony == 4)
        {
            OnPonyEnd();
            FinalPony = 0;
        }
        else if (ViejaPeluda == 4)
        {
            OnViejaEnd();
            ViejaPeluda = 0;
        }
    }
  
    public void OnSatanEnd()
    {
        Debug.Log("FinalSatan");
        pj.GetComponent<Camera>().enabled = false;
        cameraFinish.SetActive(true);
        pj.GetComponent<AnimationHell>().FinalInfierno();



    }

    public void OnRickyEnd()
    {
        Debug.Log("FinalRicky");
        pj.GetComponent<Camera>().enabled = false;
        cameraFinish.SetActive(true);
        pj.GetComponent<AnimationHell>().FinalFort();




    }

    public void OnPonyEnd()
    {
        Debug.Log("FinalPony");
        pj.GetComponent<Camera>().enabled = false;
        cameraFinish.SetActive(true);
        pj.GetComponent<AnimationHell>().FinalPony();
        
    }

    public void OnViejaEnd()
    {
        Debug.Log("FinalVieja");
        pj.GetComponent<Camera>().enabled = false;
        cameraFinish.SetActive(true);
        pj.GetComponent<AnimationHell>().FinalWitch();
    }
}
