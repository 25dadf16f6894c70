/*
 * Switches music and stingers on the AudioSources of its own GameObject, indexed in the order
 * GetComponents returns them; it needs at least ten sources. A combination sound pauses the pair 6
 * and 9 and plays 2 or 3. Each ending stops 6 and 9, plays its own track and sets Fin.
 */
using UnityEngine;

public class AudioManagement : MonoBehaviour
{
    bool Fin;
    public AudioSource[] ASource;
    void Awake()
    {
         ASource = GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // A paused source reports not playing, so once neither stinger 2 nor 3 is playing this
        // resumes 6 and 9. Fin stops this for good.
        if (!ASource[6].isPlaying && !Fin && !ASource[3].isPlaying && !ASource[2].isPlaying)
        {
            
            ASource[6].UnPause();
            ASource[9].UnPause();
            ASource[3].Stop();
            ASource[2].Stop();
           
        }
    }
    #region FuncionesLlamadasDesdeOtroScript
    public void PlayHumor()
    {

        ASource[3].Play();
        ASource[6].Pause();
        ASource[9].Pause();
    }
    public void PlayNormal()
    {

        ASource[2].Play();
        ASource[6].Pause();
        ASource[9].Pause();
    }
    public void SatanEnd()
    {

        ASource[6].Stop();
        ASource[9].Stop();
        ASource[4].Play();
        Fin = true;
    }

    public void FortEnd()
    {
        
        ASource[6].Stop();
        ASource[9].Stop();
        ASource[5].Play();
        Fin = true;
    }
    public void WitchEnd1()
    {
        ASource[6].Stop();
        ASource[9].Stop();
        ASource[0].Play();
        Fin = true;
    }
    /// <summary>
    /// Runs after WitchEnd1, which already set Fin, so it only swaps track 0 for track 1.
    /// </summary>
    public void WitchEnd2()
    {
        ASource[0].Stop();
        ASource[1].Play();


    }
    public void PonyEnd()
    {

        ASource[6].Stop();
        ASource[9].Stop();
        ASource[7].Play();
        Fin = true;
    }
    #endregion
}
