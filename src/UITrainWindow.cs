/*
 * Drives the training tutorial's guide panels. Showing the move or shoot guide calls Stop, which
 * sets Time.timeScale to 0 and raises UIManager.Instance.IsTrainStop. Update then counts real time
 * rather than scaled time and resumes play after stopTime seconds. OnShowGuide and OnHideGuide
 * take a TrainType step. From Blood onward, showing a step hides the previous step's panel; hiding
 * Accelerate grants an acceleration, and hiding Finish clears BulletPool.dict and loads the start
 * scene. The window deactivates its own object in Start.
 */
using UnityEngine;


public class UITrainWindow : MonoBehaviour {
    [SerializeField]
    private GameObject HandGuide;
    [SerializeField]
    private GameObject MoveGuide;
    [SerializeField]
    private GameObject ShootGuide;
    [SerializeField]
    public GameObject BulletUIGuide;
    [SerializeField]
    private GameObject bloodGuide;
    [SerializeField]
    private GameObject acceleGuide;
    [SerializeField]
    private GameObject leaveAwayGuide;
    [SerializeField]
    private GameObject energyGuide;
    [SerializeField]
    private GameObject LvUpGuide;
    [SerializeField]
    private GameObject awardGuide;
    [SerializeField]
    private GameObject finishGuide;
    private float stopTimer;
    /// <summary>
    /// Length of each pause in real seconds.
    /// </summary>
    private float stopTime = 0.5f;
    // Use this for initialization
    void Start () {
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	    if (UIManager.Instance.IsTrainStop)
	    {
	        // RealTime.deltaTime keeps advancing while timeScale is 0, which is what lets the
	        // pause end. With 0.5, the flag clears on the first frame at or past half a second.
	        stopTimer += RealTime.deltaTime;
	        if (stopTimer >= stopTime)
	        {
	            Time.timeScale = 1f;
	            stopTimer = 0f;
	            UIManager.Instance.IsTrainStop = false;
	        }
	    }
	}

    private void Stop()
    {
        Time.timeScale = 0f;
        UIManager.Instance.IsTrainStop = true;
    }

    public void OnShowHandGuide()
    {
        HandGuide.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hiding the hand guide leads straight into the move guide and its pause.
    /// </summary>
    public void OnHideHandGuide()
    {
        HandGuide.gameObject.SetActive(false);
        OnShowMoveGuide();
    }

    public void OnShowMoveGuide()
    {
        MoveGuide.gameObject.SetActive(true);
        Stop();
    }

    public void OnHideMoveGuide()
    {
        MoveGuide.gameObject.SetActive(false);

    }

    public void OnShowShootGuide()
    {
        stopTime = 0.5f;
        ShootGuide.gameObject.SetActive(true);
        Stop();
    }

    public void OnHideShootGuide()
    {
        ShootGuide.gameObject.SetActive(false);
    }

    public void OnShowBulletGuide()
    {
        BulletUIGuide.gameObject.SetActive(true);
    }

    public void OnHideBulletGuide()
    {
        BulletUIGuide.gameObject.SetActive(false);
    }

    public void OnShowGuide(TrainType type)
    {
        // Types from None to AI have only empty cases, so panels start at Blood. AI3 hides the
        // blood panel rather than showing one.
        switch (type)
        {
            case TrainType.None:
                break;
            case TrainType.Move1:
                break;
            case TrainType.Move2:
                break;
            case TrainType.Move3:
                break;
            case TrainType.Shoot1:
                break;
            case TrainType.Shoot2:
                break;
            case TrainType.BulletUI:
                break;
            case TrainType.EatBullet:
                break;
            case TrainType.AI:
                break;
            case TrainType.Blood:
                bloodGuide.gameObject.SetActive(true);
                break;
            case TrainType.AI3:
                bloodGuide.gameObject.SetActive(false);
                break;
            case TrainType.Accelerate:
                acceleGuide.gameObject.SetActive(true);
                break;
            case TrainType.LeaveAway:
                acceleGuide.gameObject.SetActive(false);
                leaveAwayGuide.gameObject.SetActive(true);
                break;
            case TrainType.Energy:
                leaveAwayGuide.gameObject.SetActive(false);
                energyGuide.gameObject.SetActive(true);
                break;
            case TrainType.Lvup:
                energyGuide.gameObject.SetActive(false);
                LvUpGuide.gameObject.SetActive(true);
                break;
            case TrainType.Award:
                LvUpGuide.gameObject.SetActive(false);
                awardGuide.gameObject.SetActive(true);
                break;
            case TrainType.Finish:
                awardGuide.gameObject.SetActive(false);
                finishGuide.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnHideGuide(TrainType type)
    {
        switch (type)
        {
            case TrainType.None:
                break;
            case TrainType.Move1:
                break;
            case TrainType.Move2:
                break;
            case TrainType.Move3:
                break;
            case TrainType.Shoot1:
                break;
            case TrainType.Shoot2:
                break;
            case TrainType.BulletUI:
                break;
            case TrainType.EatBullet:
                break;
            case TrainType.AI:
                break;
            case TrainType.Blood:
                bloodGuide.gameObject.SetActive(false);
                break;
            case TrainType.AI3:
                bloodGuide.gameObject.SetActive(false);
                break;
            case TrainType.Accelerate:
                acceleGuide.gameObject.SetActive(false);
                // Dismissing the acceleration guide sets AccelNum_Cur to 5 and starts an
                // acceleration right away.
                Player.Instance.AccelNum_Cur = 5f;
                Player.Instance.playermove.GetComponent<PlayerMove>().OnAccelerate();
                break;
            case TrainType.LeaveAway:
                leaveAwayGuide.gameObject.SetActive(false);
                break;
            case TrainType.Energy:
                energyGuide.gameObject.SetActive(false);
                break;
            case TrainType.Lvup:
                LvUpGuide.gameObject.SetActive(false);
                break;
            case TrainType.Award:
                awardGuide.gameObject.SetActive(false);
                break;
            case TrainType.Finish:
                // The bullet dictionary is cleared before the scene load, as in OnExitBtnClick.
                BulletPool.dict.Clear();
                UnityEngine.SceneManagement.SceneManager.LoadScene("startScene");
                break;
            default:
                break;
        }
    }

    public void OnExitBtnClick()
    {
        BulletPool.dict.Clear();
        UnityEngine.SceneManagement.SceneManager.LoadScene("startScene");
    }

}
