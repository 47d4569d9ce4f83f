using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs so that a reward won in a race can be spent in the
/// garage. It is shown through the GUIController or GarageGUIController on the same object.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
	public Color gainColor = Color.green;
	public Color lossColor = Color.red;

	private string moneyKey = "PlayerMoney";

	void Start()
	{
		// Reaches ShowMoney(text) of whichever GUI controller this object carries.
		SendMessage("ShowMoney", GetMoney().ToString());
	}

	public int GetMoney()
	{
		return PlayerPrefs.GetInt(moneyKey, 0);
	}

	/// <summary>
	/// Saves the new sum. Unless silent, shows it in the gain colour, or the loss colour for a
	/// negative amount.
	/// </summary>
	public void AddMoney(int amount, bool silent)
	{
		int money = GetMoney() + amount;
		PlayerPrefs.SetInt(moneyKey, money);

		if ( !silent )
		{
			string text = money.ToString();
			Color clr = ( amount < 0 ) ? lossColor : gainColor;
			GUIController guiCtrl = GetComponent<GUIController>();

			if ( guiCtrl )
			{
				guiCtrl.ShowMoney(text, clr);
			}
			else
			{
				GetComponent<GarageGUIController>().ShowMoney(text, clr);
			}
		}
	}
}
