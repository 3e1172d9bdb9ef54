/*
 * Runs a chain of text panels under the canvas named SORFCanvas. Next clones a prefab loaded in
 * Start, hides parentGO and passes the text, this object's name as the title, and nextGO to
 * TextShow, which types the text and then shows nextGO. Failed and LastWin also show their
 * try-again panel and set the finished flag through Constant. Start must run before Next, Failed
 * or LastWin, which use the prefab and panels it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonOnClick : MonoBehaviour
{
    public GameObject parentGO;
    public GameObject nextGO;

    GameObject prefab;
    GameObject failed;
    GameObject failedTryAgain;
    GameObject successTryAgain;

    TextShow script;

    private void Start()
    {
        prefab = Resources.Load("Prefabs/next") as GameObject;        
        failedTryAgain = GameObject.Find("SORFCanvas").transform.Find("failedTryAgain").gameObject;
        successTryAgain = GameObject.Find("SORFCanvas").transform.Find("successTryAgain").gameObject;
    }

    //开始
    public void startButton()
    {
        parentGO.SetActive(false);    
        nextGO.SetActive(true);
    }

    public void clickStart()
    {
        Debug.Log("开始游戏");
        Constant.GetInstance.setFinish(false);
        Constant.GetInstance.changeState(2);
    }

    //游戏开始
    public void Next(string txt)
    {        
        // The clone is named "next(Clone)", which is the name TextShow checks to destroy the panel
        // once printing ends.
        GameObject next = Instantiate(prefab, GameObject.Find("SORFCanvas").transform);

        if (parentGO != null)
        {
            parentGO.SetActive(false);
        }
        next.SetActive(true);
        script = next.GetComponent<TextShow>();
        // Each panel's title is the clicked button's object name.
        script.init(txt, this.gameObject.name, nextGO);
    }

    //失败    
    public void Failed(string txt)
    {
        Next(txt);
        failedTryAgain.SetActive(true);
        parentGO.SetActive(false);
        // nextGO shows at once here, not after printing.
        nextGO.SetActive(true);
        Debug.Log("游戏失败");
        // This is set after Next, and TextShow reads the flag only when printing ends.
        Constant.GetInstance.setFinish(true);
    }

    public void Restart()
    {
        SceneManager.LoadScene("SampleScene");
    }

    //胜利
    public void LastWin(string txt)
    {
        Next(txt);
        successTryAgain.SetActive(true);
        parentGO.SetActive(false);
        nextGO.SetActive(true);
        Debug.Log("游戏胜利");
        Constant.GetInstance.setFinish(true);
    }

    //点击后，是否显示下一个
    public void NextShow()
    {
        // Hides the clicked object itself first.
        gameObject.SetActive(false);

        if (nextGO != null)
        {
            nextGO.SetActive(true);
        }

        if (parentGO != null)
        {
            parentGO.SetActive(false);
        }
    }

    public void SuccessGameObject(GameObject next)
    {
        next.SetActive(true);
    }

    public void Yueyu3LastWin()
    {
        successTryAgain.SetActive(true);
    }

}
