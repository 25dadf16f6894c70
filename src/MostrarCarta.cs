/*
 * Each press of Q flips the assigned Carta object between hidden and shown.
 */
using UnityEngine;

public class MostrarCarta : MonoBehaviour
{

	public GameObject Carta;
    /// <summary>
    /// Starts true, so the first Q press hides Carta.
    /// </summary>
    private bool show = true;

   void Start () {		
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Q) && show == true)
		{
			Carta.SetActive(false);
			show = false;
		}
		else if (Input.GetKeyDown(KeyCode.Q) && show == false)
		{
			Carta.SetActive(true);
			show = true;
		}
		
	}
}
