using UnityEngine;
using System;

public class Evledex4Unity {

    //Evledex SDK UnityAndriodAPI Classname
    private readonly string AdndroidAdPackageName = "com.sdkUnity.UnityApiAbuse";
    
    //Evledex SDK pay API Classname
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "pay.unity.UnityPayAbuse";

    private static Evledex4Unity mInstance;
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;

    bool isShowVideoIcon = false;
    public string showIconName;
    public bool isFirstShowOff;

    public static Evledex4Unity Instance {
        get {
            if (mInstance == null) {
                mInstance = new Evledex4Unity ();
                mInstance.Init ();
            }
            return mInstance;
        }
    }
    
    //初始化
    void Init(){
        Debug.Log("init");
        if(mAndroidAdClass == null){
            mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
        }
        Debug.Log("andriodpackage Init Compelet!!!!!!!!!!");

        if(mAndroidPayClass == null){
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }
        Debug.Log("andriodpaypackage Init Compelet!!!!!!!!!!");

        if(mActivity == null){
            using (AndroidJavaClass androidJC = new AndroidJavaClass(UnityPlayerName))
            {
                 mActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        Debug.Log("unity Init Compelet!!!!!!!!!!");

        if(mAndroidAdClass != null && mActivity != null)
        mAndroidAdClass.CallStatic("init",mActivity);
        Debug.Log("andriodinit Init Compelet!!!!!!!!!!");

        if(mAndroidPayClass != null && mActivity != null)
        mAndroidPayClass.CallStatic("onCreate",mActivity);
        Debug.Log("andriodoncreate Init Compelet!!!!!!!!!!");
        // 广告回调初始化
        GameObject go = new GameObject();
        go.name = "AdVedioCallBack";
        SetHandleName(go.name);
        AdVedioCallBack.Instance = go.AddComponent<AdVedioCallBack>();

        // 支付回调初始化
        GameObject payGo = new GameObject();
        payGo.name = "PayCallback";
        if(mAndroidPayClass != null)
        mAndroidPayClass.CallStatic("setHandleName",payGo.name);
        Debug.Log("andriodsethandlename Init Compelet!!!!!!!!!!");
        payGo.AddComponent<AdPayCallback>();
        Debug.Log("Init Compelet!!!!!!!!!!");
    }

    void SetHandleName(string name){
        mAndroidAdClass.CallStatic("setHandleName",mActivity,name);
    }
    //banner广告
    public void ShowBanner(string position){
        if (PlayerPrefs.GetInt("NoAds", 0) == 0)
            Debug.Log("+++ ShowBanner: " + position);
    }
    //关闭banner广告
    public void CloseBanner(){
        Debug.Log("+++ CloseBanner: ");
    }
    //全屏广告
    public void ShowFullScreenAd(string type){
        if (PlayerPrefs.GetInt("NoAds", 0) == 0) {
            Debug.Log ("+++ ShowFullScreenAd: " + type);
            mAndroidAdClass.CallStatic ("showFullAd", mActivity, type);
        }
    }
    
    //激励视频广告
    public void ShowVideoAd(string type){
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo",mActivity,type);
    }
    
    //更多游戏
    public void MoreGame(){
        Debug.Log("+++ MoreGame: ");
    }
    
    //退出游戏弹窗
    public void ExitGame(){
        if(mAndroidAdClass!=null){
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog",mActivity,"Are you sure exit game?");
        }
    }
    
    //弹出气泡框(Windows打印)
    public void Toast(string msg){
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog",msg);
    }
    
    //分享
    public void ShareFB(){
        Debug.Log("+++ ShareFB");
        mAndroidAdClass.CallStatic("shareFb",mActivity);
    }
    public static void Log(object msg){
        Debug.Log(msg);
    }

    public void LogComponentsName(GameObject go){
        Component[] components = go.GetComponents<Component>();
        string str = "+++ GameObject " + go.name + " has components as follow: ";
        foreach (Component c in components)
        {
            str += "\n" + c.GetType().ToString();
        }
        Debug.Log(str);
        
        
    }

    public void LogGOsChildsName(GameObject go){
        Transform[] childTrans = go.GetComponentsInChildren<Transform>();
        string str = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (var item in childTrans)
        {
            str += "\n" + item.name;
        }
        Debug.Log (str);
    }
    
    // 支付
    public void Pay(int payid){
        if(mAndroidPayClass!=null){
            Debug.Log("+++ pay id: "+payid);
            mAndroidPayClass.CallStatic("doCharge",payid);
        }
    }
    
    public void Pay(int payid, string payStr){
        if(mAndroidPayClass!=null){
            Debug.Log("+++ pay id: "+payid);
            Debug.Log("+++ pay Str: " + payStr);
            
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }
    
    // 显示视频按钮
    public void ShowVideoIcon(){
        const string imgName = "doublereward_icon";
        const string position = "14";
        ShowVideoIcon(imgName, position, 0, 0, 0, 0, true);
    }
    
    // 显示视频图标
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log("+++ ShowVideoIcon(): " + imgName);
        isShowVideoIcon = true;
        showIconName = imgName;
        //imgName("doublereward_icon") position("14")
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    // 显示大图弹窗
    public void ShowVideoPop(string imgName, string position, int x, int y, int w, int h)
    {
        Debug.Log("+++ ShowVideoPop(): " + imgName);
		mAndroidAdClass.CallStatic("showLargeIcon", imgName, position, x, y, w, h);
	}
    
    // 显示大图
    public void ShowLargeIcon(string imgName, string position, int x, int y, int w, int h)
    {
        Debug.Log("+++ ShowLargeIcon(): " + imgName);
        mAndroidAdClass.CallStatic("showLargeIcon", imgName, position, x, y, w, h);
    }
    
    // 隐藏大图
    public void HiddenLargeIcon()
    {
        Debug.Log ("+++ HiddenLargeIcon(): ");
        mAndroidAdClass.CallStatic("hiddenLargeIcon");
    }
    
    // 隐藏视频按钮
    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        AdVedioCallBack.Instance.CancelShowDelayIcon();
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public bool IsBoundNewDay()
    {
        //判断是否新的一天
        return Instance.GetFakeServerTime() - PlayerPrefs.GetInt("LastBonusTimeTicks", 0) > 24 * 3600;
    }
    
    public long GetFakeServerTime ()
    {
        System.DateTime time =new DateTime(1970,1,1);
        return (DateTime.Now-time).Ticks/10000000;
    }
    public void SetBonusDay()
    {
        //记录每天领取活动奖励
        PlayerPrefs.SetInt("LastBonusTimeTicks", (int)(Instance.GetFakeServerTime()));     
    }
    
    //检查是否点击了视频按钮区域
    public bool CheckInVideoIconArea()
    {
        if(!isShowVideoIcon) return false;
        if(Input.touchCount > 0){
             if (Input.GetTouch (0).phase == TouchPhase.Began) {
                float tx = Input.GetTouch (0).position.x;
                float ty = Input.GetTouch (0).position.y;
                 //检查点击区域
                 bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick",tx,ty);
                  Debug.Log("+++ CheckInVideoIconArea : x: "+tx+" y: "+ty +"flag: "+flag);
                return flag;
            }
        }
        return false;
    }
    
    //游戏加载时回调及游戏主界面回调方法，打个日志
    //在开始游戏的场景或加载场景时调用
    public void SendGameLoadCallBack(){
        Debug.Log("sendGameLoadCallBack");
        mAndroidAdClass.CallStatic("sendGameLoadCallBack");
    }
    //在游戏主界面调用
    public void SendGameMenuCallBack(){
        Debug.Log("sendGameMenuCallBack");
        mAndroidAdClass.CallStatic("sendGameMenuCallBack");
    }
    
    public void getReferenceName(){
        System.Reflection.MethodBase currentMethodBase = new System.Diagnostics.StackTrace().GetFrame(2).GetMethod();  
        string currentMethodName = currentMethodBase.ReflectedType.Name;  

        Debug.Log("+++ ClassName:" + currentMethodName + "\nMethodName:" + currentMethodBase.Name);  
    }

    //获取当前波次应该的金币数
    public int GetNowWaveCoins(int wave){
        Debug.Log("+++ GetNowWaveCoins : "+wave);
        int coins = 500;//20波前的

        if(wave <= 20){
            return coins;
        }else{
            coins += (((wave - 20)/10) + 1) * 200;
            return coins;
        }
    }

}
