using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows the garage UI state that GarageController decides. It swaps the select button for the buy
/// button, price and lock icon when a car is locked. It also briefly tints the money text and shows
/// the not-enough-money notice for five seconds.
/// </summary>
public class GarageGUIController : MonoBehaviour
{
	public GameObject selectBtn;
	public GameObject priceLbl;
	public GameObject buyBtn;
	public GameObject lockIcon;
	public Text money;
	public GameObject noMoney;

	private string prefacePrice = "Price: ";
	private Color moneyColor;

	void Start()
	{
		moneyColor = money.color;
	}

	public void CarLocked(bool locked)
	{
		// The select button and the buy controls are always shown as opposites.
		selectBtn.SetActive(!locked);
		priceLbl.SetActive(locked);
		buyBtn.SetActive(locked);
		lockIcon.SetActive(locked);
	}

	public void SetPrice(int price)
	{
		priceLbl.GetComponent<Text>().text = prefacePrice+price;
	}

	/// <summary>
	/// The car that is already the chosen one shows no select button.
	/// </summary>
	public void CarSelected(bool selected)
	{
		selectBtn.SetActive(!selected);
	}

	public void ShowMoney(string text)
	{
		money.text = text;
	}

	public void ShowMoney(string message, Color clr)
	{
		money.text = message;
		StartCoroutine("ChangeColor", clr);
	}
	
	IEnumerator ChangeColor(Color clr)
	{
		money.color = clr;
		
		yield return new WaitForSeconds(1f);
		
		money.color = moneyColor;
	}

	public void ShowNoMoney()
	{
		// The active check keeps repeated presses from starting overlapping coroutines while the
		// notice is already showing.
		if ( !noMoney.activeSelf )
		{
			StartCoroutine("NoMoneyCoroutine");
		}
	}

	IEnumerator NoMoneyCoroutine()
	{
		noMoney.SetActive(true);

		yield return new WaitForSeconds(5f);
		
		noMoney.SetActive(false);
	}
}
