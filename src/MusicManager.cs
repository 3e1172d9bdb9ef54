/*
 * Sets up the main screen. Awake turns music on by default. Start shows the channel-dependent
 * buttons and sends state 1. Update syncs the volume and the on/off icons with the saved "music"
 * value every frame. setMusic only saves the value, and the next Update applies it.
 */
using UnityEngine;

//处理声音和开始按钮事件

public class MusicManager : MonoBehaviour
{
    public GameObject kf;
    public GameObject moreBtn;
    public GameObject ys;
    public GameObject music_on;
    public GameObject music_off;

    void Awake()
    {
        //0 关 1 开
        if (!PlayerPrefs.HasKey("music"))
        {
            // Music starts on at first launch.
            PlayerPrefs.SetInt("music", 1);
        }        
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("主界面");
        if (kf)
        {
            // Each check makes its own call to the Java side. kf and ys hide only when the channel
            // is exactly "none".
            kf.SetActive(Constant.GetInstance.getChannel() == "none" ? false : true);
        }

        if (ys)
        {
            ys.SetActive(Constant.GetInstance.getChannel() == "none" ? false : true);
        }

        if (moreBtn)
        {
            // Shown only for one exact channel value.
            moreBtn.SetActive(Constant.GetInstance.getChannel() == "oppo" ? true : false);
        }        

        Constant.GetInstance.changeState(1);
    }

    //点击隐私
    public void clickYS()
    {
        Constant.GetInstance.clickYS();
    }

    // Update is called once per frame
    void Update()
    {
        // Values other than 0 or 1 change nothing, so the last volume and icons remain.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            AudioListener.volume = 1;

            music_on.SetActive(true);
            music_off.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.volume = 0;

            music_on.SetActive(false);
            music_off.SetActive(true);
        }
    }

    //设置声音
    public void setMusic(int num)
    {
        // No range check is done here.
        PlayerPrefs.SetInt("music", num);        
    }

    //退出游戏
    public void exit()
    {
        Constant.instance.exit();
    }

    //更多游戏
    public void moreGame()
    {
        Constant.GetInstance.moreGame();
    }
}
