/// <summary>
/// The switches the server sends, shared by the whole game.
/// </summary>
public class GameSignalManager
{
    private static GameSignalManager _instance;

    /// <summary>
    /// Creates the single shared instance on the first call and returns that same instance
    /// afterwards, so a field set in one place is seen everywhere.
    /// </summary>
    public static GameSignalManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new GameSignalManager();
        }
        return _instance;
    }

    // 99999 until the server has sent the limit
    public int Level_Insert_Controller_Times = 99999;
    /// <summary>
    /// The give-up limit keeps the same 99999 placeholder until the server sends a value.
    /// </summary>
    public int Box_GiveUp_Controller_Times = 99999;
    public int Level_Insert_Controller_Times_Cur;

    public string Level_Insert_Controller_Times_ID = "1601";
    public string Box_GiveUp_Controller_Times_ID = "1602";
    public string InsertAd_id_level_ios = "1701";
    public string InsertAd_id_box_ios = "1702";
    public string InsertAd_id_level_android = "1703";
    public string InsertAd_id_box_android = "1704";

    /// <summary>
    /// These bools start false, so every ad and box switch stays off until something sets it.
    /// </summary>
    public bool isCanShow_Level_InsertAd_ios;
    public bool isCanShow_Level_InsertAd_android;
    public bool isCanShow_box_InsertAd_ios;
    public bool isCanShow_box_InsertAd_android;
    public bool gpv_android_box_open;
    public bool gpv_ios_box_open;
    public bool gpv_all_insert_open;
    /// <summary>
    /// Starts at 0 until set.
    /// </summary>
    public int gpv_all_insert_times;
    public bool isIosShowBox;
    public bool isSendGPV_Controller;
}
