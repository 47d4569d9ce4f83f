/*
 * Runs the race HUD. GameController calls it to show the win, lose and pause panels and to write
 * the timer, money and position text, while coroutines handle short effects. ShowTarget shows the
 * level goal for five seconds, and the two message methods place prefab copies under the messages
 * container.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GUIController : MonoBehaviour
{
	public GameObject messages;
	public GameObject winGui;
	public GameObject loseGui;
	public Text loseMsg;
	public GameObject restartBtn;
	public GameObject wrongWay;
	public GameObject pauseBtn;
	public GameObject pauseGui;
	public Text money;
	public Text time;
	public Text position;
	public Text target;
	public GameObject floatingMessages;
	public GameObject expandingMessages;

	private Color moneyColor;

	void Start()
	{
		moneyColor = money.color;
	}

	public void PlayerWin()
	{
		winGui.SetActive(true);
	}

	public void PlayerLose(string text)
	{
		loseGui.SetActive(true);
		loseMsg.text = text;
	}

	public void Pause(bool pause)
	{
		// The pause button and the pause panel are always opposite each other.
		pauseBtn.SetActive(!pause);
		pauseGui.SetActive(pause);
	}

	public void ShowTimer(string text)
	{
		time.text = text;
	}

	public void ShowMoney(string text)
	{
		money.text = text;
	}

	public void ShowPosition(string text)
	{
		position.text = text;
	}

	/// <summary>
	/// GameController.Start reaches this through SendMessage. The five-second wait runs on scaled
	/// time, so it stretches while the game is paused.
	/// </summary>
	IEnumerator ShowTarget(string text)
	{
		target.text = text;
		target.gameObject.SetActive(true);

		yield return new WaitForSeconds(5.0f);

		target.gameObject.SetActive(false);
	}

	public void ShowMoney(string message, Color clr)
	{
		money.text = message;
		// Started by name. After 1 second the coroutine puts back the color the text had at Start.
		StartCoroutine("ChangeColor", clr);
	}

	IEnumerator ChangeColor(Color clr)
	{
		money.color = clr;

		yield return new WaitForSeconds(1f);

		money.color = moneyColor;
	}

	public void ShowFloatingMessage(string msg)
	{
		GameObject message = Instantiate(floatingMessages, Vector3.zero, Quaternion.identity) as GameObject;
		// Passing false keeps the prefab's local UI layout under the container instead of its
		// world position.
		message.transform.SetParent(messages.transform, false);
		message.GetComponent<Text>().text = msg;
	}

	public void ShowExpandingMessage(string msg)
	{
		GameObject message = Instantiate(expandingMessages, Vector3.zero, Quaternion.identity) as GameObject;
		message.transform.SetParent(messages.transform, false);
		message.GetComponent<Text>().text = msg;
	}
}
