using UnityEngine;

public class SDKManager : MonoBehaviour
{

	public int sdkType;

	// Start is called before the first frame update
	void Start()
    {
		InitSdk();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	public void InitSdk() {

		// Only type 0 starts ReYun; TalkingData is started for every type.
		if (sdkType == 0)
		{
			ReYunsdk.Instance.init("YOUR_REYUN_APP_KEY", "gem");
		}

		TalkingData.Instance.Init(sdkType);
	}

	
}
