/*
 * Collects two combinable items in this trigger, hides them and passes the pair on. OnTriggerEnter
 * fills ObjectA and then ObjectB, turning away any item that BlockObject rejects. Once both slots
 * are set, Update lets whichever item has PolyMorphItems run CreateObject with the other as
 * partner, then clears the slots. If neither item can handle the pair, both go back to the altar
 * half a second later.
 */
using UnityEngine;

public class SendData : MonoBehaviour
{
    public GameObject ObjectA;
    public GameObject ObjectB;
    public Transform Altar;
    public GameObject BlockContra;
    public GameObject BlockContrb;
    public GameObject BlockContrac;

    public GameObject BlockingObject;

    GameObject auxiliar;

    


    void OnTriggerEnter(Collider other)
    {
        

        if (other.tag == "Combinable")
        {
            // While both slots are full, including the half second before a restart, new items are
            // left untouched and stay visible.
            if (ObjectA != null && ObjectB != null)
            {
                return;
            }

            // A rejected item is destroyed, not returned.
            if (BlockObject(other.gameObject))
            {
                return;
            }

            if (ObjectA == null)
            {
                ObjectA = other.gameObject;
                ObjectA.SetActive(false);
            }
            else
            {
                ObjectB = other.gameObject;
                ObjectB.SetActive(false);
            }

            
        }
    }

    /// <summary>
    /// Returns true, and destroys the item, when an earlier result forbids it.
    /// </summary>
    bool BlockObject(GameObject other)
    {
                
        // After PonyCruz is the BlockingObject, a Taza or Oso that enters is destroyed; after
        // TazaSangre, a Copa or Pony is. The checks run in this order and the first match wins.
        if (BlockingObject != null)
        {
            if (BlockingObject.name == "PonyCruz")
            {
                if (other.name == "Taza" || other.name == "Oso")
                {
                    Destroy(other);
                    return true;
                }
               
            }
            else if (BlockingObject.name == "TazaSangre")
            {
                if (other.name == "Copa" || other.name == "Pony")
                {
                    Destroy(other);
                    return true;
                }
               
            }
            
        }
        // After OsoCruz, a Pony is refused; after CopaSangre, a Taza is.
        if (BlockContra != null)
        {
            if (BlockContra.name == "OsoCruz")
            {
                if (other.name == "Pony")
                {
                    print("lala");
                    Destroy(other);
                    return true;
                }
                
            }
            
        } 
        if (BlockContrb != null)
        {
            if (BlockContrb.name == "CopaSangre")
            {
                if (other.name == "Taza")
                {
                    Destroy(other);
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            
        }
            
        
        

        return false;
    }

    void RestartObjectsNoPolys()
    {
        if (ObjectA != null)
        {
            ObjectA.transform.position = Altar.position;
            ObjectA.SetActive(true);
        }
        if (ObjectB != null)
        {
            ObjectB.transform.position = Altar.position;
            ObjectB.SetActive(true);

        }
        // The slots are cleared so the same items can be placed again.
        ObjectA = null;
        ObjectB = null;
    }



    void Update()
    {
        if (ObjectA != null && ObjectB != null)
        {
            // ObjectA is tried first; if it handles the pair, the slots are cleared and the
            // ObjectB check below is skipped.
            if (ObjectA.GetComponent<PolyMorphItems>())
            {
                ObjectA.GetComponent<PolyMorphItems>().Altar = Altar;
                ObjectA.GetComponent<PolyMorphItems>().ObjectB = ObjectB;
                ObjectA.GetComponent<PolyMorphItems>().CreateObject();
                ObjectA = null;
                ObjectB = null;
            }
            if ((ObjectB != null) && ObjectB.GetComponent<PolyMorphItems>())
            {
                ObjectB.GetComponent<PolyMorphItems>().Altar = Altar;
                // The roles swap: ObjectB calls CreateObject and ObjectA becomes its partner.
                ObjectB.GetComponent<PolyMorphItems>().ObjectB = ObjectA;
                ObjectB.GetComponent<PolyMorphItems>().CreateObject();
                ObjectA = null;
                ObjectB = null;
            }
            // Only a pair that no PolyMorphItems took waits for the restart, queued once.
            if (ObjectA != null && !IsInvoking("RestartObjectsNoPolys"))
            {
                Invoke("RestartObjectsNoPolys", .5f);
            }


        }

    }

}
