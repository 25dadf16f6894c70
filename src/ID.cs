using UnityEngine;

/// <summary>
/// Registers this object into Choices on the "Caldero" object under its id, which must stay within
/// 0–25.
/// </summary>
public class ID : MonoBehaviour
{
    public int id;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Caldero").GetComponent<Choices>().AddtoList(id, gameObject);
        Debug.Log("Agregado!");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
