using UnityEngine;

public class AdPayCallback : MonoBehaviour {

	public delegate void PaySuccessCallBack();
	private PaySuccessCallBack callback;

	private static AdPayCallback mInstance;
	public static AdPayCallback  Instance {
				get{
						return mInstance;
				}
	}
		
	public bool isPayCancelFullAd = false;
	void Awake(){
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void handleResult(string result){
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if(!string.IsNullOrEmpty(result)){
			string[] callArray = result.Split(',');
			if(callArray[0].Equals("1"))
			{
				Debug.Log("+++AdPayCallback payid : " + callArray[1]);
				Debug.Log("+++AdPayCallback payStr : " + callArray[2]);
				CheckADFree(int.Parse(callArray[0]));
			
				if(callback != null)
				{
					callback();
					callback = null;
				}
			}
		}
	}

	public void SetCallback(PaySuccessCallBack action){
		this.callback = action;
	}

	public void CheckADFree(int payID){
		PlayerPrefs.SetInt ("NoAds", payID);
	}
}
