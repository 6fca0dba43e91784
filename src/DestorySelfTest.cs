/*
 * Debug component that logs lifecycle events and, on an on-screen button press, fills the sibling
 * UIDynamic with Count items, each labelled with its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestorySelfTest : MonoBehaviour
{
	UIDynamic uIDynamic;
	public int Count = 30;
	void Awake()
	{

	}

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Start");
		uIDynamic = GetComponent<UIDynamic>();
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(100, 100, 100, 100), ""))
		{
			// On every click the item callback is assigned first and Init(Count) is called after
			// it.
			uIDynamic.UpdateItem = UpItem;
			uIDynamic.Init(Count);
		}
	}

	/// <summary>
	/// Writes the index into the first Text component found under the item.
	/// </summary>
	public void UpItem(GameObject go, int index)
	{
		go.GetComponentInChildren<Text>().text = index.ToString();
	}

	void OnEnable()
	{
		Debug.Log ("OnEnable");
	}

	void OnDisable()
	{
		Debug.Log ("OnDisable");
	}

	void OnDestroy()
	{
		Debug.Log ("OnDestroy");
	}
}
