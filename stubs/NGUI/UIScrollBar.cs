// Stand-in for NGUI's UIScrollBar (UI plug-in), written from the project's calls.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	// Prefab key: "value", the thumb's place from 0 (start) to 1 (end).
	public float value;
}
