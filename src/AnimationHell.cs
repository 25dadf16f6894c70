/*
 * Plays one of four endings by moving a camera and switching scene objects. Each public Final
 * method places the camera near its target, starts a track through AudioManagement, sets FIN and
 * stores a code in Final. Update then moves the camera a fixed step per frame for codes 1, 3 and
 * 4, and hides the target at a stop point. Code 2 has no movement: Ricky is hidden and shown again
 * two seconds later.
 */
using UnityEngine;

public class AnimationHell : MonoBehaviour
{
    public GameObject Fuente;
    public GameObject Hell;
    public GameObject Pony;
    public GameObject Ricky;
    public GameObject Witch;
    AudioManagement FuenteAux;
    public bool FIN;
    /// <summary>
    /// Code set by FinalInfierno (1), FinalFort (2), FinalWitch (3) or FinalPony (4); 0 until one
    /// of them runs.
    /// </summary>
    int Final;
    public bool auxiliar;
    bool WitchAuxiliar;
    public Camera camara;
    // Start is called before the first frame update
    void Start()
    {
        FuenteAux = Fuente.GetComponent<AudioManagement>();
      
    }

    // Update is called once per frame
    void Update()
    {
        if (FIN)
        {
            //infierno
            if (Final == 1)
            {

                // Steps are per frame and not scaled by deltaTime, so the speed follows the frame
                // rate. From 7 above Hell down to 2 below takes about 9 / 0.01 = 900 frames; after
                // that Hell is deactivated again every frame.
                if (camara.transform.position.y > Hell.transform.position.y - 2)
                {
                    camara.transform.position += Vector3.down * 0.01f;

                }
                else
                {
                    Hell.SetActive(false);
                }
            }

           //brujaVieja 
            else if (Final == 3)
            {

                // Two bands of 8.3 units each: from the start at Witch y + 10 down to y + 1.7
                // takes about 830 frames, then down to y − 6.6 takes about 830 more, where the
                // witch is hidden.
                if (camara.transform.position.y >= Witch.transform.position.y + 1.7f)
                {

                    camara.transform.position += Vector3.down * 0.01f;



                }
                else if (camara.transform.position.y <= Witch.transform.position.y + 1.7f)
                {
                    if (camara.transform.position.y > Witch.transform.position.y - 6.6f)
                    {
                        camara.transform.position += Vector3.down * 0.01f;
                        // WitchAuxiliar makes the second track start once, on the first frame in
                        // the lower band.
                        if (!WitchAuxiliar)
                        {
                            WitchAuxiliar = true;
                            FuenteAux.WitchEnd2();
                        }
                    }
                    else
                    {
                        Witch.SetActive(false);

                    }
                }

            }
            //pony
            else if (Final == 4)
            {
                // z and x move separately at 0.005 per frame. x starts 4.93 ahead and stops after
                // about 986 frames, which hides Pony. z travels 5.27 and stops after about 1054
                // frames.
                if (camara.transform.position.z > Pony.transform.position.z - 6.5f)
                {
                    camara.transform.position -= Vector3.forward * 0.005f;
                }
                    
                

                if (camara.transform.position.x > Pony.transform.position.x)
                {
                    camara.transform.position -= Vector3.right * 0.005f;
                }
                else
                {
                    Pony.SetActive(false);
                }
            }
        }
        // The flag is cleared so FinalPony runs once each time it is set from outside.
        if (auxiliar)
        {
            FinalPony();
            auxiliar = false;
        }
       
    }

    public void FinalInfierno()
    {
        camara.transform.position = Hell.transform.position + Vector3.up * 7f + Vector3.forward * (-3.25f);
        FuenteAux.SatanEnd();
        FIN = true;
        Final = 1;

    }

    public void FinalFort()
    {
        camara.transform.position = Ricky.transform.position + Vector3.forward * (-4f);
        Ricky.SetActive(false);
        FuenteAux.FortEnd();
        FIN = true;
        Final = 2;
        // FORT is called by name after two seconds and shows Ricky again.
        Invoke("FORT", 2f);
    }
    public void FinalWitch()
    {
        camara.transform.position = Witch.transform.position + Vector3.right + Vector3.up * 10 + Vector3.forward * (-3.3f);
        FuenteAux.WitchEnd1();
        FIN = true;
        Final = 3;
    }
    public void FinalPony()
    {
        camara.transform.position = Pony.transform.position + Vector3.right * 4.93f + Vector3.forward * (-1.23f);
        FuenteAux.PonyEnd();
        FIN = true;
        Final = 4;
    }

    void FORT()
    {
        Ricky.SetActive(true);
    }


}
