using UnityEngine;

/// <summary>
/// Empty Start and Update; attaching this component adds no behaviour.
/// </summary>
public class BobberScript : MonoBehaviour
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
