/*
 * Runs the pre-match intro: a short ready countdown, then after timeToToggleTutorial seconds it
 * hides the intro screens, shows the match HUD and sets GlobalConstant.isGameStarted, which lets
 * GameManager's timer start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    [Header("References")]
    public GameObject rankPannel;
    public GameObject killBar;
    public GameObject timeBar;
    public GameObject tutorial;

    public GameObject readyBG;
    public Text readyText;
    public float timeToToggleTutorial;
    float readytTimer = 2f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Toggletutorial());
    }

    // Update is called once per frame
    void Update()
    {
        // Starting from 2, Floor shows "1" for about a second, and the text switches to "Go" once
        // the timer reaches 1.
        if (readytTimer > 1)
        {
            readytTimer -= Time.deltaTime;
            readyText.text = Mathf.Floor(readytTimer).ToString();
        }else if (readytTimer <= 1)
        {
            readyText.text = "Go";
        }
    }

    IEnumerator Toggletutorial()
    {
        yield return new WaitForSeconds(timeToToggleTutorial);
        readyBG.SetActive(false);
		tutorial.SetActive (false);
		rankPannel.SetActive (true);
		timeBar.SetActive (true);
		killBar.SetActive (true);
		GlobalConstant.isGameStarted = true;
    }
}
