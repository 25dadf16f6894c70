/*
 * Replaces some items dropped on this trigger, spawning new ones at the Altar of the SendData on
 * the same object. That SendData must exist by Start.
 */
using UnityEngine;

public class LonelyObjects : MonoBehaviour
{

    GameObject Altar;
    public GameObject AgujaQuemada;
    public GameObject Mano;
    // Start is called before the first frame update
    void Start()
    {
        Altar = GetComponent<SendData>().Altar.gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Aguja")
            {
            Destroy(other.gameObject);

            // Renaming removes the "(Clone)" suffix, so name checks elsewhere match.
            Instantiate(AgujaQuemada, Altar.transform.position, Altar.transform.rotation).name = "AgujaQuemada";
            print("dada");

        }
        
        // The Curita object itself stays where it is.
        if (other.name == "Curita")
        {
            Instantiate(Mano, Altar.transform.position, Altar.transform.rotation);
        }


    }
}
