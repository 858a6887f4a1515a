using UnityEngine;


/// <summary>
/// Behaviour without any logic.
/// </summary>
public class RocketBehavior : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
