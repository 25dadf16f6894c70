/*
 * Combines items dropped into this trigger two at a time, using the id each one carries. ID
 * components register the items in lObj through AddtoList. An item that enters is hidden and its
 * id waits in indx until a second item arrives. CheckFlags then decides which results or originals
 * reappear at the altar, plays a sound and sets flags. flags records the results already made: 11
 * or 12 together with 15 or 16 removes the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Choices : MonoBehaviour
{
    public Transform Altar;
    public GameObject Fuente;
    AudioManagement FuenteAux;
    public GameObject Hand;
    /// <summary>
    /// Indexed by item id, so every id must be below 26.
    /// </summary>
    bool[] flags = new bool[26];
    GameObject[] lObj = new GameObject[26];
    /// <summary>
    /// -1 marks an empty slot; indx holds the first item's id and indy the second's.
    /// </summary>
    int indx = -1, indy = -1;
    void Start()
    {
        FuenteAux = Fuente.GetComponent<AudioManagement>();
    }

    IEnumerator Sangrar()
    {
        Hand.SetActive(true);

        // Hand shows for two seconds; OnSangre does not wait for this.
        yield return new WaitForSeconds(2f);

        Hand.SetActive(false);
        

    }


    /// <summary>
    /// Crear reactivates a registered item and moves it to the altar; nothing new is created.
    /// </summary>
    void Crear(GameObject gobj){
        if(!gobj.activeSelf){
           gobj.SetActive(true);
        }
        gobj.transform.position = Altar.position;
        Debug.Log("Creado " + gobj.name);
    }
    void Destruir(GameObject gobj){
       gobj.SetActive(false);
       Debug.Log("Destruido " + gobj.name);
    }
    void OnTriggerEnter(Collider other){
        
         // Every collider that enters must carry an ID component, because its id is read without a
         // check.
         if(indx == -1){
            indx = other.GetComponent<ID>().id;
            Destruir(lObj[indx]);
            // Id 3 turns straight into item 4 with no partner.
            if(indx == 3){
                Crear(lObj[4]);
                indx = -1; 
                indy = -1;
            }
            // Ids 20 and above are hidden and nothing comes back.
            if(indx >= 20){
                indx = -1; 
                indy = -1;
            }
         }
         else if(indy == -1){
            indy = other.GetComponent<ID>().id;
            CheckFlags(indx, indy);
            indx = -1; 
            indy = -1;
         }
    }

  

    void OnHumorComb()
    {
        FuenteAux.PlayHumor();
       


    }


    void OnNormalComb()
    {
        FuenteAux.PlayNormal();
        
    }


    public void DesbloquearPuerta()
    {

        // UpdateFlags can call this more than once; GameObject.Find only returns an active object
        // named puerta.
        Destroy(GameObject.Find("puerta"));



     
    }


    void UpdateFlags(){
        // Flags 13 and 14 are set in CheckFlags but are not read here.
        if(flags[11] || flags[12]){
            if(flags[15] || flags[16]){
                DesbloquearPuerta();
            }
        }
    }
    void Curita(){

    }

    void OnSangre()
    {
        print("sangraaa");
        StartCoroutine("Sangrar");
        // OnSangreFin runs in the same frame, while Hand is still shown.
        OnSangreFin();


    }

    public void OnSangreFin()
    {
        // Only one of flags 15 and 16 may be set; when both are set, neither item appears.
        if (flags[15] && !flags[16])
        {
            Crear(lObj[15]);
            OnNormalComb();
            UpdateFlags();
         

        }
        if (!flags[15] && flags[16])
        {
            Crear(lObj[16]);
            OnHumorComb();
            UpdateFlags();
         

        }


    }

    void CheckFlags(int idx, int idy){
        
        Destruir(lObj[idy]);

        // The swap puts the lower id in idx, so 2 then 0 runs the same case as 0 then 2. The first
        // item is always below 20, so idx is too.
        if(idx > idy){
            int temp = idx;
            idx = idy;
            idy = temp;
        }
        if(idx == 0){
            if(idy == 2){
                Crear(lObj[11]);
                OnNormalComb();
                flags[11] = true;
                UpdateFlags();  
            }
            else if(idy == 5 && !flags[16] || idy == 6 && !flags[15]){
                Crear(lObj[idy]);
            }
            else if(idy < 20){
                Crear(lObj[idy]);
                // Once 1 and 2 have made item 12, item 0 no longer comes back; in the same way,
                // item 1 stops coming back after item 11 exists.
                if(!flags[12]){
                 Crear(lObj[idx]);
                } 
            }
            else{
                Crear(lObj[idx]);
            }
        }
        else if(idx == 1){
            if(idy == 2){
                Crear(lObj[12]);
                OnHumorComb();
                flags[12] = true;
                UpdateFlags();
            }
            else if(idy == 5 && !flags[16] || idy == 6 && !flags[15]){
                Crear(lObj[idy]);
            }
            else if(idy < 20){
                Crear(lObj[idy]);
                if(!flags[11]){
                 Crear(lObj[idx]);
                } 
            }
            else{
                Crear(lObj[idx]);
            }
            
        }
        else if(idx == 2){
            Crear(lObj[idx]);
            // Partners with id 3 or 4 do not come back here.
            if(idy == 5 && !flags[16] || (idy == 6 && !flags[15] || (idy > 6 && idy < 20))){
                Crear(lObj[idy]);
            }
        }
        else if(idx == 3){
            Destruir(lObj[3]);
            OnNormalComb();
            Crear(lObj[4]);
            // Item 3 was hidden when it entered; it is replaced by item 4, just as when it enters
            // alone.
            if(idy == 5 && !flags[16] || (idy == 6 && !flags[15] || (idy > 6 && idy < 20))){
                Crear(lObj[idy]);
            }
        }
        else if(idx == 4){
            if(idy == 5 && !flags[16] || idy == 6 && !flags[15]){
                Crear(lObj[idy]);
            }else if(idy == 11){
                Crear(lObj[13]);
                OnNormalComb();
                flags[13] = true;
                UpdateFlags();
            }else if(idy == 12){
                // After flag 16, combining 4 with 12 gives back only item 4, and item 12 stays
                // hidden.
                if(flags[16]){
                    Crear(lObj[idx]);
                }else
                {
                    Crear(lObj[14]);
                    OnNormalComb();
                    flags[14] = true;
                    UpdateFlags();
                }
            }else{
                Crear(lObj[idx]);
                if(idy < 20){
                    Crear(lObj[idy]);
                }
            }
        }
        else if(idx == 5){
            if(idy == 7){
                // The flag is set before OnSangre, so OnSangreFin sees it. Items 5 and 7 both stay
                // hidden.
                flags[15] = true;
                OnSangre();
            }
            else if (idy == 9)
            {
                // Curita has an empty body, so only the first item comes back and item 9 stays
                // hidden.
                Curita();
                Crear(lObj[idx]);
            }


            else if(idy < 20){
                Crear(lObj[idy]);
                if(!flags[16]){
                 Crear(lObj[idx]);
                }  
            }
            else{
                Crear(lObj[idx]);
            }
        }
        else if(idx == 6){
            if(idy == 7){
                flags[16] = true;
                OnSangre();
            }
            else if (idy == 9)
            {
                Curita();
                Crear(lObj[idx]);
            }
            else if(idy < 20){
                Crear(lObj[idy]);
                if(!flags[15]){
                 Crear(lObj[idx]);
                }  
            }
            else{
                Crear(lObj[idx]);
            }
        }
        else if(idx == 7){
            if(idy < 20){
                Crear(lObj[idy]);
            }
            Crear(lObj[idx]);
        }
        else if(idx >= 8 && idx < 20){
            Crear(lObj[idx]);
            if(idy < 20){
                Crear(lObj[idy]);
            }
        }
    }

    public void AddtoList(int index, GameObject gobj){
        lObj[index] = gobj;
    }
}
