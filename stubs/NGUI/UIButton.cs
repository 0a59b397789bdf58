// Stand-in for NGUI's UIButton (UI plug-in), written from the project's calls.
// A click on the button's object runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// Prefab key: "onClick", an array of {"target", "methodName"}.
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		// A call may destroy this view and its list: run a copy.
		foreach (EventDelegate del in new List<EventDelegate>(onClick))
		{
			del.Execute();
		}
	}
}
