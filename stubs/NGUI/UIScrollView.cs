// Stand-in for NGUI's UIScrollView (UI plug-in), written from the project's calls.
// Nothing scrolls here by dragging; ResetPosition puts the view back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	private Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}
