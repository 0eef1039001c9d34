/*
 * Swaps the editor's key list for the one saved in DataManager.persistentData when that list is
 * non-empty.
 */
using UnityEngine;

public class controllerGamepadBridge : MonoBehaviour
{
	public KeyCode[] buttonsKeyCodes;

	void Start ()
	{
		KeyCode[] saved = DataManager.persistentData.gamepadButtonsMappedKeyCodes;
		if (saved != null && saved.Length > 0)
		{
			buttonsKeyCodes = saved;
		}
	}
}
