using UnityEngine;
using UnityEngine.UI;

public class TextShow : MonoBehaviour
{
    public GameObject parentGO;
    public GameObject nextGO;
    //文字播放速度
    public float speed = 1;  
    public Text uiText;
    public Text title;
    public string words;

    private float perCharSpeed = 8;

    //开始播放之后经过的时间
    private float timer;
    private bool isPrint;

    private Animator ani;
    // Start is called before the first frame update
    void Start()
    {
        isPrint = true;
        ani = transform.parent.GetComponent<Animator>();

        if (ani != null)
        {
            transform.parent.GetComponent<Animator>().SetBool("ani", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        printText();
    }

    //播放文字
    private void printText()
    {
        try
        {
            if (isPrint)
            {
                // Shows 8 characters per second at speed 1; after 2.5 s that is 20 characters.
                // Once the count passes the length, the whole text shows and printing ends.
                uiText.text = words.Substring(0, System.Math.Min((int)(perCharSpeed * timer), words.Length));
                if ((int)(perCharSpeed * timer) > words.Length)
                {
                    printEnd();
                }
                //设置字符串当前播放时长                
                timer += Time.deltaTime * speed;
            }
        }
        catch (System.Exception)
        {
            // Reached if words or uiText is null, ending printing without showing text.
            printEnd();
        }
    }

    //播放结束
    private void printEnd()
    {
        // Cleared first so later frames stop printing and printEnd runs only once.
        isPrint = false;

        if (nextGO != null)
        {
            nextGO.SetActive(true);

            //游戏是否结束
            if (Constant.GetInstance.getFinish())
            {
                Debug.Log("游戏结束");
                Constant.GetInstance.changeState(3);
            }
            else
            {
                Debug.Log("游戏继续");
                Constant.GetInstance.changeState(4);
            }
        }

        if (parentGO != null)
        {            
            parentGO.SetActive(false);
        }

        //若是预支提示条，则结束后删除
        if (this.gameObject.name == "next(Clone)")
        {
            Destroy(this.gameObject);
            System.GC.Collect();
        }

        if (ani != null)
        {
            transform.parent.GetComponent<Animator>().SetBool("ani", false);
        }

    }

    /// <summary>
    /// Must be called right after instantiation, before Start and Update run on the next frame.
    /// </summary>
    public void init(string txt, string title, GameObject go)
    {
        this.words = "";
        this.words = txt;
        this.title.text = title;
        nextGO = go;
    }

    public void init(string txt)
    {
        this.words = "";
        this.words = txt;
    }
}
