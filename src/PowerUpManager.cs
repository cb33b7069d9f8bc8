using UnityEngine;

/// <summary>
/// Has no behaviour yet; power-up actions are in PowerUps.
/// </summary>
public class PowerUpManager : MonoBehaviour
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
