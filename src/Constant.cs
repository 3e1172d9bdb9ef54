/*
 * Bridges game code to the Android activity. Most methods fetch the current activity through
 * getAndroidJo and call the Java method of the same name. Some getters also keep the result in a
 * public field. GetInstance creates one shared instance on first use. The win or lose flag is kept
 * on the Java side: ButtonOnClick sets it and TextShow reads it to choose a state code.
 */
using UnityEngine;
using UnityEngine.UI;

public class Constant : MonoBehaviour
{
    public static Constant instance;

    //游戏流程状态管理
    public int nStatus;

    public static Constant GetInstance
    {
        get
        {
            if ((object)instance == null)
            {
                Debug.Log("Constant instance");
                // Creating a MonoBehaviour with new leaves it unattached to any GameObject, so it
                // only serves as a holder for these bridge calls; Unity's == counts it as null.
                instance = new Constant();
            }
            return instance;
        }
    }
    private void Awake()
    {
    }

    //--------------------原生方法接口--------------------    
    public bool bReward = true;
    public bool bOrder = true;
    public string sChannel = "none";

    //安卓调用方法初始化
    public AndroidJavaObject getAndroidJo()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Looked up again on every call, since nothing is cached.
        return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 当前游戏状态
    /// </summary>
    public int getStatus()
    {
        // nStatus keeps the last value read.
        nStatus = getAndroidJo().Call<int>("getStatus");
        return nStatus;
    }

    //当前是否曝光购买
    public bool getReward()
    {
        bReward = getAndroidJo().Call<bool>("getReward");
        return bReward;
    }

    public bool getOrder()
    {
        bOrder = getAndroidJo().Call<bool>("getOrder");
        return bOrder;
    }
    

    //当前渠道
    public string getChannel()
    {
        sChannel = getAndroidJo().Call<string>("getChannel");
        return sChannel;
    }

    //原生空方法调用
    public void androidJni(string name)
    {
        // Only for Java methods that take no arguments.
        getAndroidJo().Call(name);
    }

    //供客户端显示插页广告（原生）接口
    public void openInsert()
    {
        androidJni("openInsert");
    }

    //打开Banner广告（原生）
    public void openBanner()
    {
        androidJni("openBanner");
    }

    //消除Banner广告（原生）
    public void destroyBanner()
    {
        androidJni("destroyBanner");
    }
    
    //打开视频广告（原生）
    public void openVideo(int num)
    {
        // The number goes to Java unchanged.
        getAndroidJo().Call("openVideo", num);
    }
    
    //退出游戏（原生）
    public void exit()
    {
        androidJni("exit");        
    }
    
    //计费（原生）
    public void pay(int num)
    {
        getAndroidJo().Call("pay", num);
    }    

    //游戏结束计费
    public void gameOver()
    { 
        getAndroidJo().Call("gameOver");
    }

    //当前游戏场景
    public void changeState(int num)
    {   
        Debug.Log("changeState" + num);
        // Codes sent from the shown code: 1 at the main screen, 2 when play starts, 3 when a
        // finished game's text ends, and 4 when play continues.
        getAndroidJo().Call("changeState", num);
    }

    //切图方法

    //场景切换
    public void setScene(int num)
    {
        getAndroidJo().Call("setScene", num);
    }

    //更多游戏
    public void moreGame()
    {
        androidJni("moreGame");
    }

    //隐私协议
    public void clickYS()
    {
        androidJni("clickYS");
    }    

    //获得游戏胜负情况
    public bool getFinish()
    {
        // Unlike the other getters, the result is not kept in a field.
        return getAndroidJo().Call<bool>("getFinish");
    }

    //设定游戏胜负情况
    public void setFinish(bool b)
    {
        getAndroidJo().Call("setFinish", b);
    }

}
