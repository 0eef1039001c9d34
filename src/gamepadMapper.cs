/*
 * Runs an interactive gamepad remapping panel. Opening it shows elements and starts the
 * configurerOnline coroutine, while Update polls joystick buttons whenever configuringKey is set.
 * A released button is written into gamepadBridge.buttonsKeyCodes at keyToConfigure and saved
 * through DataManager, and configuringKey is cleared. The coroutine then waits two seconds, moves
 * the red highlighter to the next button and sets configuringKey again. Update and the coroutine
 * pass control back and forth through that one flag.
 */
using UnityEngine;
using System.Collections;

public class gamepadMapper : MonoBehaviour
{
	public controllerGamepadBridge gamepadBridge;
	public GameObject elements;

	/// <summary>
	/// Holds the highlighter positions, one per button to configure. The index wraps, so with four
	/// entries button 3 is followed by button 0.
	/// </summary>
	public Transform[] buttonsHighligterTransform;
	public tk2dTextMesh msgMesh, btnMesh;
	public tk2dSprite highlighter;


	/// <summary>
	/// Is true while Update listens for a press, and false while the coroutine advances to the next
	/// button.
	/// </summary>
	public bool configuringKey;
	public int keyToConfigure;

	public Color redColor, greenColor;

	// Use this for initialization
	void Awake ()
	{
		// Starting closed keeps the panel hidden and no coroutine running until open is called.
		close ();
	}

	public void open ()
	{

		enable ();
	}

	public void close ()
	{

		disable ();
	}

	public void toggle ()
	{
		// The active state of elements serves as the open or closed state.
		if (elements.activeSelf)
			close ();
		else
			open ();
	}

	void enable ()
	{

		btnMesh.text = "Configuring gamepad...";
		elements.SetActive (true);
		configuringKey = true;
		// Slot 0 is listened for at once, without the coroutine moving the highlighter. The
		// coroutine is started by name so that disable can stop it with the same string.
		keyToConfigure = 0;
		StartCoroutine ("configurerOnline");
	}

	void disable ()
	{
		btnMesh.text = "Configure gamepad";
		StopCoroutine ("configurerOnline");
		configuringKey = false;
		elements.SetActive (false);
	}

	IEnumerator configurerOnline ()
	{
		while (true) {
			// Waits frame by frame until keyMapped clears the flag.
			while (configuringKey)
				yield return null;
			highlighter.color = greenColor;
			yield return new WaitForSeconds (2);

			msgMesh.text = "press the button higligted with \nred on your gamepad";
			// With three highlighter positions, after slot 2 is mapped the index becomes 3 and
			// wraps to 0.
			keyToConfigure++;
			if (keyToConfigure >= buttonsHighligterTransform.Length)
				keyToConfigure = 0;
			highlighter.transform.position = buttonsHighligterTransform [keyToConfigure].position;
			highlighter.color = redColor;
			configuringKey = true;
			// After this yield the loop checks the flag again and goes back to waiting while
			// Update listens.
			yield return null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Polls only while listening, and only for indices inside buttonsKeyCodes. A highlighter
		// slot beyond that array's length gets no mapping.
		if (configuringKey && keyToConfigure < gamepadBridge.buttonsKeyCodes.Length)
			listenToGamepad ();
	}

	void listenToGamepad ()
	{

		// Checks releases of buttons 0 to 19 in turn. keyMapped clears configuringKey, but the
		// remaining checks in this call still run, so a later button released in the same frame
		// overwrites the slot.
		if (Input.GetKeyUp (KeyCode.JoystickButton0)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton0;
			keyMapped ("JoystickButton0");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton1)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton1;	
			keyMapped ("JoystickButton1");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton2)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton2;	
			keyMapped ("JoystickButton2");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton3)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton3;	
			keyMapped ("JoystickButton3");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton4)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton4;	
			keyMapped ("JoystickButton4");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton4)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton4;	
			keyMapped ("JoystickButton4");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton5)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton5;	
			keyMapped ("JoystickButton5");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton6)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton6;	
			keyMapped ("JoystickButton6");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton7)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton7;	
			keyMapped ("JoystickButton7");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton8)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton8;	
			keyMapped ("JoystickButton8");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton9)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton9;	
			keyMapped ("JoystickButton9");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton10)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton10;	
			keyMapped ("JoystickButton10");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton11)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton11;	
			keyMapped ("JoystickButton11");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton12)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton12;	
			keyMapped ("JoystickButton12");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton13)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton13;	
			keyMapped ("JoystickButton13");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton14)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton14;	
			keyMapped ("JoystickButton14");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton15)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton15;	
			keyMapped ("JoystickButton15");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton16)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton16;	
			keyMapped ("JoystickButton16");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton17)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton17;	
			keyMapped ("JoystickButton17");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton18)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton18;	
			keyMapped ("JoystickButton18");
		}
		if (Input.GetKeyUp (KeyCode.JoystickButton19)) {
			gamepadBridge.buttonsKeyCodes [keyToConfigure] = KeyCode.JoystickButton19;	
			keyMapped ("JoystickButton19");
		}
	}

	public void keyMapped (string whoWasMapped)
	{
		// Assigns the bridge's array to the persistent data and saves it, so the mapping is kept.
		// Clearing configuringKey afterwards lets the coroutine move on.
		DataManager.persistentData.gamepadButtonsMappedKeyCodes = gamepadBridge.buttonsKeyCodes;
		DataManager.save ();
		print ("button " + keyToConfigure + " mapped to " + whoWasMapped);
		msgMesh.text = "Successfully mapped!";
		configuringKey = false;
	}
}
