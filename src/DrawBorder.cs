/*
 * A component class with no members, so attaching it changes nothing at run time.
 */
using UnityEngine;

public class DrawBorder : MonoBehaviour {

}
