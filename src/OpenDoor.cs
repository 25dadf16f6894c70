/*
 * Opens and closes a wardrobe with the E key while the player is inside the trigger of an object
 * named Ropero. It does this by setting the Animator bools Abrir and Cerrar to opposite values.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour 
{
    bool DentroRopero;
    /// <summary>
    /// abierto is read from the wardrobe's animator at each press, so each wardrobe keeps its own state.
    /// </summary>
    bool abierto;
    GameObject roperoaux;

    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Ropero")
        {
           
            DentroRopero = true;
            // roperoaux keeps the last wardrobe touched; after leaving it, DentroRopero is false
            // and E has no effect.
            roperoaux = other.gameObject;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Ropero")
        {
           
            DentroRopero = false;
            roperoaux = other.gameObject;
        }
    }


    void Update()
    {
       
    if (Input.GetKeyDown(KeyCode.E))
        {
           if (DentroRopero) abierto = roperoaux.GetComponent<Animator>().GetBool("Abrir");
           if( DentroRopero && !abierto)
            {
            // Cerrar is cleared before Abrir is set, so only Abrir ends up true.
            roperoaux.GetComponent<Animator>().SetBool("Cerrar", false);
            roperoaux.GetComponent<Animator>().SetBool("Abrir", true);
                abierto = true;
            }
            else if(DentroRopero && abierto)
            {
                roperoaux.GetComponent<Animator>().SetBool("Abrir", false);
                roperoaux.GetComponent<Animator>().SetBool("Cerrar", true);
                abierto = false;
            }

        }


    }
}
