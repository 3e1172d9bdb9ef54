// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android
// activity behind it, which cannot run here. The bridge prints each call that reaches the activity; the
// activity keeps the game's state, shows no ad, takes no payment and opens no page.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object target;

        internal AndroidJavaObject(object target) => this.target = target;

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
            return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
        }
    }

    // UnityPlayer's currentActivity is the stand-in activity.
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(AndroidActivity.current);
    }

    public class AndroidActivity
    {
        public static AndroidActivity current = new AndroidActivity();

        public int status;
        public int scene;
        public bool finish;
        // Only a test's own call sets these.
        public bool reward;
        public bool order;
        public bool finished;

        public void changeState(int n) => status = n;

        public int getStatus() => status;

        public void setScene(int n) => scene = n;

        public void setFinish(bool b) => finish = b;

        public bool getFinish() => finish;

        public string getChannel() => Environment.GetEnvironmentVariable("CHANNEL") ?? "none";

        public bool getReward() => reward;

        public bool getOrder() => order;

        public void pay(int n)
        {
        }

        public void gameOver()
        {
        }

        public void openInsert()
        {
        }

        public void openBanner()
        {
        }

        public void destroyBanner()
        {
        }

        public void openVideo(int n)
        {
        }

        public void moreGame() => Console.WriteLine("  the more-games page would open");

        public void clickYS() => Console.WriteLine("  the privacy policy would open");

        public void exit() => finished = true;
    }
}
