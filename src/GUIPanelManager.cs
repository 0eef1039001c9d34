/*
 * Activates only panels[_panel]; an index outside the array hides every panel.
 */
using UnityEngine;

public class GUIPanelManager : MonoBehaviour
{
	public GameObject[] panels;

	public void switchPanel (int _panel)
	{
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].SetActive(i == _panel);
		}
	}
}
