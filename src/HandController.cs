using UnityEngine;

/// <summary>
/// Lets either hand hold one object at a time. objectInReach and ObjectAux remember the last layer-8 object
/// that entered this trigger, and objecthl/objecthr track whether each hand is holding something.
/// </summary>
public class HandController : MonoBehaviour
{
    object pickLock = new object();
    bool objectInReach;
    bool objecthl;
    bool objecthr;
    GameObject ObjectAux;

    [SerializeField] Transform rightHand;
    [SerializeField] Transform leftHand;

    void PickUpLeftObject(GameObject other)
    {
        // A hand that already has a child refuses a second object, so each hand holds at most one.
        if (leftHand.childCount < 1)
        {
            objecthl = true;
            other.transform.parent = leftHand;
            other.transform.localPosition = Vector3.zero;
            // The held object becomes kinematic with its collider off so it follows the hand and
            // stops hitting the world. It moves to layer 9, so it no longer counts as a pickable
            // layer-8 object.
            other.GetComponent<Rigidbody>().isKinematic = true;
            other.GetComponent<Collider>().enabled = false;
            other.layer = 9;
            // Clearing objectInReach means the same ObjectAux can't be grabbed by the other hand until a
            // new trigger enter sets it again.
            objectInReach = false;
        }


    }
    void PickUpRightObject(GameObject other)
    {
        if (rightHand.childCount < 1)
        {
            objecthr = true;
            other.transform.parent = rightHand;
            other.transform.localPosition = Vector3.zero;
            other.GetComponent<Rigidbody>().isKinematic = true;
            other.GetComponent<Collider>().enabled = false;
            other.layer = 9;
            objectInReach = false;
        }


    }

    void DropLeftObject()
    {
        if (leftHand.childCount > 0)
        {
            objecthl = false;
            GameObject go;
            // Only child 0 is dropped, which relies on the one-child rule in the pick-up methods.
            go = leftHand.GetChild(0).gameObject;
            go.transform.parent = null;
            go.GetComponent<Rigidbody>().isKinematic = false;
            go.GetComponent<Collider>().enabled = true;
            // Going back to layer 8 makes the dropped object pickable again through
            // OnTriggerEnter.
            go.layer = 8;
        }

    }
    void DropRightObject()
    {
        if (rightHand.childCount > 0)
        {
            objecthr = false;
            GameObject go;
            go = rightHand.GetChild(0).gameObject;
            go.transform.parent = null;
            go.GetComponent<Rigidbody>().isKinematic = false;
            go.GetComponent<Collider>().enabled = true;
            go.layer = 8;
        }
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!objecthl)
            {
                // objectInReach can be true while ObjectAux holds the last object seen, so a click picks
                // up that object even after another one entered later, unless it was destroyed.
                if (objectInReach && ObjectAux)
                {
                    PickUpLeftObject(ObjectAux);                                        
                }
            }
            else if (objecthl)
            {
                DropLeftObject();
            }


        }
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            if (!objecthr)
            {
                if (objectInReach && ObjectAux)
                {
                    print("click derecho");
                    print(ObjectAux.name);
                    PickUpRightObject(ObjectAux);
                }
            }
            else if (objecthr)
            {
                DropRightObject();
            }


        }
    }

    void OnTriggerEnter(Collider other)
    {
        
        // Only layer-8 objects are candidates. Held objects are on layer 9 and are ignored here.
        if (other.gameObject.layer == 8)
        {
            objectInReach = true;
            ObjectAux = other.gameObject;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            // Exit clears the flag but keeps ObjectAux, so the reference can go stale until the
            // next enter.
            objectInReach = false;

        }
    }
}
