/*
 * Finds panels by child name or path and records the z of each panel shown through ShowPanel until
 * HidePanel removes it. GetTopPanelZ returns the largest recorded z, or 0 when none is recorded.
 * It also shows the alert label with a text, and Awake sets the static instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public UILabel alertTip;

	private Dictionary<string, int> panelZ = new Dictionary<string, int>();

	private static UIManager _instance;

	public GameObject GetPanel(string name)
	{
		Transform panel = transform.Find(name);
		return panel == null ? null : panel.gameObject;
	}

	public void ShowPanel(string name, int z)
	{
		GetPanel(name).SetActive(true);
		panelZ[name] = z;
	}

	public void HidePanel(string name)
	{
		GetPanel(name).SetActive(false);
		panelZ.Remove(name);
	}

	public int GetTopPanelZ()
	{
		return panelZ.Count == 0 ? 0 : panelZ.Values.Max();
	}

	public void showAlertTip(string text)
	{
		alertTip.text = text;
		alertTip.gameObject.SetActive(true);
	}

	void Awake()
	{
		_instance = this;
	}

	public static UIManager instance
	{
		get { return _instance; }
	}
}
