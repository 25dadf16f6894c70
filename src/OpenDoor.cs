using UnityEngine;

/// <summary>
/// Toggles the animator of the wardrobe the player is standing inside when E is pressed.
/// </summary>
public class OpenDoor : MonoBehaviour 
{
    bool DentroRopero;
    /// <summary>
    /// abierto is a single flag for this component, not per wardrobe, so moving between wardrobes
    /// keeps the last state.
    /// </summary>
    bool abierto;
    /// <summary>
    /// Exit also stores the object, so roperoaux always points at the last wardrobe touched.
    /// </summary>
    GameObject roperoaux;

    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Ropero")
        {
           
            DentroRopero = true;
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
           if( DentroRopero && !abierto)
            {
            // Each bool is cleared before the opposite one is set, so the animator never sees both
            // Abrir and Cerrar true at once.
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
