/*
 * Runs the pre-race countdown on this object's GUIText, timed from level load. Start finds the
 * pedals, timer and StopBox objects, enables the stop boxes and zeroes both pedal axes; when the
 * countdown runs out, Update shows the go text once, starts the Timer, sets the accelerator axis
 * to 1 and the brake to -1, disables the stop boxes and schedules hiding the text.
 */
using UnityEngine;

public class Countdown : MonoBehaviour
{
    public float count = 4;

    public string GoText = "GO !!!";

    public float disableTextTime = 2f;

    private GameObject[] stopBoxes;

    private float timeLeft;

    private bool stopTimer;

    private Transform carAcceleratorT;

    private Transform carBrakePedalT;

    private Transform timerT;

    private void Start()
    {
        this.InitGO();
        for (int i = 0; i < this.stopBoxes.Length; i++)
        {
            this.stopBoxes[i].SetActive(true);
        }
        if (this.carAcceleratorT)
        {
            this.carAcceleratorT.gameObject.GetComponent<AxisTouchButton>().axisValue = 0f;
        }
        if (this.carBrakePedalT)
        {
            this.carBrakePedalT.gameObject.GetComponent<AxisTouchButton>().axisValue = 0f;
        }
    }

    private void InitGO()
    {
        try
        {
            this.carAcceleratorT = GameObject.Find("CarAccelerator").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject CarAccelerator not found. This is NO GOOD !");
        }
        try
        {
            this.carBrakePedalT = GameObject.Find("CarBrakePedal").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject CarBrakePedal not found. This is NO GOOD !");
        }
        try
        {
            this.timerT = GameObject.Find("Timer").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject Timer not found. This is NO GOOD !");
        }
        try
        {
            // With the tag defined but no objects found this returns an empty array; an undefined
            // tag throws, which the catch only logs.
            this.stopBoxes = GameObject.FindGameObjectsWithTag("StopBox");
        }
        catch
        {
            Debug.LogWarning("GameObject StopBox not found. This is NO GOOD !");
        }
    }

    private void Update()
    {
        if (!this.stopTimer)
        {
            this.timeLeft = this.count - Time.timeSinceLevelLoad;
            // With count 4, the digits 4, 3, 2 and 1 show, since ToString rounds; switching to the
            // go text at 3.5 seconds keeps 0 from appearing.
            if (this.timeLeft > 0.5f)
            {
                this.guiText.text = this.timeLeft.ToString("0");
            }
            else
            {
                this.guiText.text = this.GoText;
                // Setting stopTimer keeps the go branch, the Timer start and the Invoke from
                // running again on later frames.
                this.stopTimer = true;
                if (this.timerT)
                {
                    this.timerT.gameObject.GetComponent<Timer>().StartTimer();
                }
                if (this.carAcceleratorT)
                {
                    this.carAcceleratorT.gameObject.GetComponent<AxisTouchButton>().axisValue = 1f;
                }
                if (this.carBrakePedalT)
                {
                    this.carBrakePedalT.gameObject.GetComponent<AxisTouchButton>().axisValue = -1f;
                }
                for (int i = 0; i < this.stopBoxes.Length; i++)
                {
                    this.stopBoxes[i].SetActive(false);
                }
                // DisableText runs once, disableTextTime seconds after the go text appears.
                base.Invoke("DisableText", this.disableTextTime);
            }
        }
    }

    private void DisableText()
    {
        this.guiText.enabled = false;
    }
}
