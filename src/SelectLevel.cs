using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Runs the level menu. Level 0 is always playable. Every other level unlocks once its openingLevel
/// has a saved "_completed" key, which GameController writes on a win. Pressing a level button
/// hides the menu and loads that scene by name.
/// </summary>
public class SelectLevel : MonoBehaviour
{
	[Serializable]
	public class LevelsDefs
	{
		[SerializeField] public GameObject btn;
		[SerializeField] public GameObject locker;
		[SerializeField] public string name;
		[SerializeField]public string openingLevel;
	}

	public GameObject loadingLbl;
	public GameObject selectLevelLbl;
	public GameObject buttonsPanel;
	public LevelsDefs[] level;

	void Start()
	{
		loadingLbl.SetActive(false);
		selectLevelLbl.SetActive(true);

		CheckBtnForLocking();
	}

	/// <summary>
	/// levelNum indexes level. Hiding the buttons panel stops a second press while the scene loads.
	/// </summary>
	public void OnBtnLevel(int levelNum)
	{
		loadingLbl.SetActive(true);
		selectLevelLbl.SetActive(false);
		buttonsPanel.SetActive(false);

		Application.LoadLevel(level[levelNum].name);
	}

	void CheckBtnForLocking()
	{
		level[0].btn.GetComponent<Button>().interactable = true;
		level[0].locker.SetActive(false);

		for ( int i=1; i<level.Length; i++ )
		{
			// HasKey only checks that the key exists, not its stored value.
			if ( PlayerPrefs.HasKey( level[i].openingLevel + "_completed" ) )
			{
				level[i].btn.GetComponent<Button>().interactable = true;
				level[i].locker.SetActive(false);
			}
			else
			{
				level[i].btn.GetComponent<Button>().interactable = false;
				level[i].locker.SetActive(true);
			}
		}
	}
}
