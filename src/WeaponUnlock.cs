using UnityEngine;

/// <summary>
/// Holds no behaviour; it adds nothing when attached.
/// </summary>
public class WeaponUnlock : MonoBehaviour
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
