/*
 * A component with empty Start and Update, so attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class Testqqq : MonoBehaviour
{

    void Start()
    {
    }

    
    void Update()
    {
        
    }
}
