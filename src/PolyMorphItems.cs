/*
 * Turns a matching pair on the altar into a result object. SendData sets Altar and ObjectB and
 * calls CreateObject. If the partner's name equals NumberCombination, the music on Fuente pauses,
 * a stinger plays and Polymorph creates Result one second later. Otherwise both items go back to
 * the altar.
 */
using UnityEngine;


public class PolyMorphItems : MonoBehaviour
{

    public string NumberCombination;
    public Transform Altar;
    public GameObject ObjectB;
    public GameObject Result;

    /// <summary>
    /// Fuente must have sources at indexes 2, 3, 6 and 9.
    /// </summary>
    AudioSource[] ASource;
    public GameObject Fuente;
    void Start()
    {
        ASource = Fuente.GetComponents<AudioSource>();
    }
	public void CreateObject()
    {
        
        if(NumberCombination == ObjectB.name)
        {
          
            ASource[6].Pause();
            ASource[9].Pause();
            Invoke("Polymorph", 1f);
            if (Result.name == "TazaSangre" || Result.name == "PonyCruz")
            {
                ASource[3].Play();
            }
            else
            {
                ASource[2].Play();
            }
        }
        else
        {
           
            // SendData hid both items when they entered, so they are reactivated here.
            gameObject.transform.position = Altar.position;
            ObjectB.transform.position = Altar.position;
            gameObject.SetActive(true);
            ObjectB.SetActive(true);
        }
       
    }

    void Polymorph()
    {

        GameObject aux = GameObject.Find("Caldero");
        // Blocking rules are recorded only until BlockingObject is set; after that, new results
        // change nothing.
        if (aux.GetComponent<SendData>().BlockingObject == null)
        {
            CheckBlockings(aux);
        }
        GameObject go = Instantiate(Result, Altar.position, Result.transform.rotation);

        // Renaming removes "(Clone)", so SendData and FinishRitual, which compare names, recognise
        // the result.
        go.name = Result.name;
         print("lala");
        Destroy(ObjectB);
        Destroy(gameObject);
        
    }

    void CheckBlockings(GameObject aux)
    {
        // Each slot is filled once. CopaSangre and OsoCruz each claim their own slot, while
        // PonyCruz or TazaSangre becomes BlockingObject only if the opposing slot is still empty.
        if((Result.name == "CopaSangre") && (aux.GetComponent<SendData>().BlockContrb == null))
        {
            aux.GetComponent<SendData>().BlockContrb = Result;
        }
        
        if ((Result.name == "OsoCruz") && (aux.GetComponent<SendData>().BlockContra == null))
        {
            aux.GetComponent<SendData>().BlockContra = Result;
        }

        if ((Result.name == "PonyCruz") && (aux.GetComponent<SendData>().BlockContra == null))
        {
            aux.GetComponent<SendData>().BlockingObject = Result;
        }
        
        if ((Result.name == "TazaSangre") && (aux.GetComponent<SendData>().BlockContrb == null))
        {
            aux.GetComponent<SendData>().BlockingObject = Result;
        }

    }



}
