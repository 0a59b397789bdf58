/*
 * onClick deactivates the assigned popup; it is hidden, not destroyed.
 */
using UnityEngine;

public class EnleverGameObject : MonoBehaviour {
public GameObject popup;

	public void onClick()
	{
		popup.SetActive(false);
	}
}
