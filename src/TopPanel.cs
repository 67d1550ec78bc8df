/*
 * Updates the in-game display from score events: score text, life icons, combo and bonus badges,
 * and a floating plus-score label. The pause button opens the pause panel and pauses play.
 * Instance lazily finds the object named "TopPanel" and is cleared on destroy. Life icons are
 * animated by comparing each new life count with the last one seen.
 */
using UnityEngine;
using UnityEngine.UI;

//战斗界面
public class TopPanel : MonoBehaviour
{

    public GameObject pausePanel;
    public Text textScore;

    public Text textLife;

    public Text textTouchResult;

    public Image[] imgLife;

    public Image imgCombo;

    public Text textCombo;

    public Image imgBonus;

    public Text textBonus;

    public Text textPlusScore;

    private static TopPanel _instance = null;

    private int lifeNum;

    private bool isShow;

    public static TopPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("TopPanel");
                if (go != null)
                {
                    _instance = go.GetComponent<TopPanel>();
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        RunScoreHelper.OnChangeLife += ChangeLife;
        RunScoreHelper.OnChangeScore += ChangeScore;
        RunScoreHelper.OnChangeSeriesTaps += ChangeSeriesTaps;
        RunScoreHelper.OnPlusScore += PlusScore;
        textTouchResult.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // lifeNum starts at the icon count, so full lives equal imgLife.Length.
        lifeNum = imgLife.Length;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Pause()
    {
        GA_Interface.Instance.DesignEvent("Button_Pause");
        pausePanel.SetActive(true);
        BeatHelper.Instance.PauseGame();
    }

    private void ChangeLife(int life, bool addLife)
    {
        // Counts outside 0 to imgLife.Length are ignored and leave lifeNum unchanged.
        if (life > imgLife.Length || life < 0)
        {
            return;
        }

        // A gain animates the icon at the old count and a loss animates the icon at the new count.
        // With 3 icons, going from 3 to 2 plays HPcut on imgLife[2], and going back to 3 plays
        // HPup on imgLife[2]. Only one icon animates per call.
        if (life > lifeNum)
        {
            imgLife[lifeNum].GetComponent<Animator>().Play("HPup");
        }
        else if (life < lifeNum)
        {
            imgLife[life].GetComponent<Animator>().Play("HPcut");
        }
        lifeNum = life;
    }

    private void ChangeScore(int score)
    {
        textScore.GetComponent<Text>().text = score.ToString();
    }

    public void TouchResult(int result)
    {
        string resultText = result.ToString();
        // Positive results get a plus sign; zero and negative values show as they are, so 5
        // becomes "+5" and -3 stays "-3".
        if (result > 0)
        {
            resultText = "+" + resultText;
        }
        textTouchResult.GetComponent<Text>().text = resultText;
    }

    //更新连击数
    private void ChangeSeriesTaps(int taps, int scale)
    {
        // isShow records whether the badges are visible, which chooses between the show and pulse
        // animations; zero taps hides both badges.
        if (taps == 0)
        {
            isShow = false;
            imgCombo.GetComponent<Animator>().Play("combohide");
            imgBonus.GetComponent<Animator>().Play("bonushide");
        }
        else
        {
            textCombo.GetComponent<Text>().text = taps.ToString();
            textBonus.GetComponent<Text>().text = scale.ToString();
            if (isShow)
            {
                imgCombo.GetComponent<Animator>().Play("combo");
                imgBonus.GetComponent<Animator>().Play("bonus");
            }
            else
            {
                isShow = true;
                imgCombo.GetComponent<Animator>().Play("comboshow");
                imgBonus.GetComponent<Animator>().Play("bonusshow");
            }
            
        }
    }

    private void PlusScore(int addScore)
    {
        textPlusScore.GetComponent<Text>().text = "+" + addScore.ToString();
        textPlusScore.GetComponent<Animator>().Play("PlusText");
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
