using UnityEngine;
using System;
using System.Collections;


public class AdVedioCallBack : MonoBehaviour{

    public delegate void VideoRewardCallBack();
    private VideoRewardCallBack callback;
    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance{
        get{ return mInstance;}
        set{mInstance = value;}
    }

    void Awake() {

        Debug.Log("+++AdVedioCallBack Awake: ");
        if(mInstance == null) mInstance = this;


        DontDestroyOnLoad(gameObject);
        PlayerPrefs.SetInt("ratedGame",1);
    }

    // android call this function to callback
    public void handleResult(string result) {
        Debug.Log("+++AdVedioCallBack handleResult: "+ result);
        if(!string.IsNullOrEmpty(result) && int.Parse(result) == 1){
            Debug.Log("+++AdVedioCallBack");
            if (callback != null) {
                callback ();
            }
        }
    }

    public void SetCallback(VideoRewardCallBack action)
    {
        this.callback = action;
    }
    // -------download app code------

    // 显示延迟广告
    IEnumerator IEShowDelay (string adNumber)
    {
        float wait = 0;
        Debug.Log("+++ IEnumerator IEShowDelay()");
        
        if (adNumber == "11") {
            wait = 0;
        } else {
            wait = 0f;
        }
        float s = Time.realtimeSinceStartup+wait;
        while(Time.realtimeSinceStartup < s) {
            yield return 0;
        }
        Evledex4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after "+wait+" seconds");
    }
    
    
    // 开启协程 显示延迟全屏广告
    public void ShowDelayFullScreen(string adNumber)
    {
        Debug.Log("In FullAd Method!!!!!!!");
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine ("IEShowDelay", adNumber);
    }
    
    //终止延迟广告
    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine ("IEShowDelay");
    }

    public int nowTimeHour;

    public void LateUpdate()
    {
        //旧版下载编码
        if(Evledex4Unity.Instance.CheckInVideoIconArea())
        if(Evledex4Unity.Instance.showIconName == "goldCoin_icon500" || Evledex4Unity.Instance.showIconName == "goldCoin_icon700")
        {
            if(canShowVideoIcon && canShowVideoIcon2){
                Evledex4Unity.Instance.ShowVideoAd("23");
            }
            else if(!canShowVideoIcon)
            {
                Evledex4Unity.Instance.Toast("Please Wait Two minute");
            }
            else if(!canShowVideoIcon2)
            {
                Evledex4Unity.Instance.Toast("Please Try Later");
            }
        }

        //新版编码修改
        if(Evledex4Unity.Instance.CheckInVideoIconArea())
        if(Evledex4Unity.Instance.showIconName == "gem_icon2")
        {
            int x = System.DateTime.Now.Day-  PlayerPrefs.GetInt("DelayTime");

            Debug.Log("getgemvideocount"+GetGemVideoCount);

            if(Instance.GetGemVideoCount < 10){

                if(Instance.GetGemVideoCount == 9){PlayerPrefs.SetInt("DelayTime",System.DateTime.Now.Day);}
                Evledex4Unity.Instance.ShowVideoAd("24");
                return;
            }
            else
            {
                if(x != 0){Instance.GetGemVideoCount = 0;}
                Evledex4Unity.Instance.Toast("Please Wait 24 Hours");
            }
        }

        if(Evledex4Unity.Instance.CheckInVideoIconArea())
        if(Evledex4Unity.Instance.showIconName == "gem_icon")
        {
            int x = System.DateTime.Now.Day-  PlayerPrefs.GetInt("DelayTime");

            Debug.Log("getgemvideocount"+GetGemVideoCount);

            if(Instance.GetGemVideoCount < 10){

                if(Instance.GetGemVideoCount == 9){PlayerPrefs.SetInt("DelayTime",System.DateTime.Now.Day);}
                Evledex4Unity.Instance.ShowVideoAd("24");
            }
            else
            {
                if(x != 0){Instance.GetGemVideoCount = 0;}
                Evledex4Unity.Instance.Toast("Please Wait 24 Hours");
            }
        }


    }

    //isShowFreeGold
    public bool canShowVideoIcon = true;
    public bool canShowVideoIcon2 = true;

    public int GetGemVideoCount{
        get{return PlayerPrefs.GetInt("getGemVideoCount",0);}
        set{ PlayerPrefs.SetInt("getGemVideoCount",value);}
    }

    public int GetGemCD{
        get{return PlayerPrefs.GetInt("getGemCD",0);}
        set{ PlayerPrefs.SetInt("getGemCD",value);}
    }

    public IEnumerator ShowDelayRewardGold(){
        AdVedioCallBack.Instance.canShowVideoIcon = false;
        yield return new WaitForSeconds(120);
        AdVedioCallBack.Instance.canShowVideoIcon = true;
    }

    public void StartShowDelay()
    {
        StartCoroutine(ShowDelayRewardGold());
    }

    // -------virsion 2.0 code------
    public enum IconType
    {
        goldCoin,
        doubleFreeze,
        gem,
        levelUpOne = 4,
        gem2 = 3
    }

    //延迟显示视频按钮，并开始倒计时关闭按钮
    public void ShowDelayIcon(IconType type){

        StartCoroutine("IEShowDelayIcon",type);
    }
    //终止显示视频按钮
    public void CancelShowDelayIcon(){
        StopCoroutine("IEShowDelayIcon");
    }

    IEnumerator IEShowDelayIcon(IconType type){
        yield return null;//等下一帧

        switch(type){
        case IconType.goldCoin:
            if(PlayerPrefs.GetInt("playerwave") < 20)
                Evledex4Unity.Instance.ShowVideoIcon("goldCoin_icon500(not open)","21",96,1,300,128,false);
            else
                Evledex4Unity.Instance.ShowVideoIcon("goldCoin_icon700(not open)","21",96,1,300,138,false);
            break;
        case IconType.doubleFreeze:
            Evledex4Unity.Instance.ShowVideoIcon("doubleFreeze_icon(not open)","21",50,50,300,200,false);
            break;
        case IconType.gem:
            Evledex4Unity.Instance.ShowVideoIcon("gem_icon(not open)","21",75,6,200,100,false);
            break;
        case IconType.gem2:
            Evledex4Unity.Instance.ShowVideoIcon("gem_icon2(not open)","21",85,50,300,200,false);
            break;
        case IconType.levelUpOne:
            Evledex4Unity.Instance.ShowVideoIcon("levelUpOne_icon(not open)","21",50,50,300,200,false);
            break;
        }
    }
    public int hero01{
        get{return PlayerPrefs.GetInt("FREEHERO_HERO01", 0);}
        set{ PlayerPrefs.SetInt("FREEHERO_HERO01", value);}
    }

    public int hero02{
        get{return PlayerPrefs.GetInt("FREEHERO_HERO02", 0);}
        set{ PlayerPrefs.SetInt("FREEHERO_HERO02", value);}
    }

    public void ShowGetHeroIcon()
    {
        int width = 500;
        int height = 400;
        if(hero01 < 5)
        {
            Evledex4Unity.Instance.ShowVideoPop("hero01_pop"+hero01,"26",50,50,width,height);
        }
        else if(hero02 < 10)
        {
            Evledex4Unity.Instance.ShowVideoPop("hero02_pop"+hero02,"26",50,50,width,height);
        }
    }
}
