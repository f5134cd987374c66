/*
 * Turns each call into a JSON request whose "cmd" names the operation, with the call's arguments
 * added as more fields, and passes it to GameServer.Request. When a reply string comes back,
 * LitJson parses it into the matching reply class, which is then dispatched on the context
 * dispatcher under its back event. The dispatcher is injected, so the sender has to come from the
 * context's injection binder, where GameContext binds it as a singleton; a sender created with new
 * has no dispatcher.
 */
using LitJson;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Sends each request to the server and dispatches its reply under the event UICommand listens to.
/// </summary>
public class Ball2kMessageSender
{
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    private JsonData Msg(string cmd)
    {
        JsonData msg = new JsonData();
        msg["cmd"] = cmd;
        return msg;
    }

    // a request the server does not answer dispatches nothing
    private void Send<T>(JsonData msg, string backEvent)
    {
        // The request is answered in the same call, so the reply is parsed and dispatched before
        // the method returns.
        string reply = GameServer.Request(msg.ToJson());
        if (!string.IsNullOrEmpty(reply))
        {
            // JsonMapper fills T's fields by name; a withdraw reply, for example, fills
            // ScBallWithdraw's wallet and withdrawalOrder.
            dispatcher.Dispatch(backEvent, JsonMapper.ToObject<T>(reply));
        }
    }

    public void GetRedGiftReceiveInfo(int packetType)
    {
        JsonData msg = Msg("packetInfo");
        msg["packetType"] = packetType;
        Send<ScBallGetBallState>(msg, "UIController_BackRedGiftReceiveInfo");
    }

    public void SendBall_openBallSingle(string token)
    {
        JsonData msg = Msg("openPacket");
        msg["token"] = token;
        Send<ScBall_openBallSingle>(msg, "UIController_Back_Ball_openBallSingle");
    }

    public void SendBall_openBallMultiple(string token)
    {
        JsonData msg = Msg("doublePacket");
        msg["token"] = token;
        Send<ScBall_openBallMultiple>(msg, "UIController_Back_Ball_openBallDouble");
    }

    public void CsBallGetMyEat()
    {
        Send<ScBallGetMyEat>(Msg("myEat"), "UIController_Back_BallGetMyEat");
    }

    public void Cs_Ball_Withdraw(CsBallWithdraw userinfo)
    {
        JsonData msg = Msg("withdraw");
        // amount is a double and goes out as a JSON number, such as 0.5.
        msg["amount"] = userinfo.amount;
        Send<ScBallWithdraw>(msg, "UIController_Triangle_GetNowCoinBack");
    }

    public void CsGetTriangleHistory()
    {
        Send<ScWithdrawalOrdersHistory>(Msg("history"), "UIController_Triangle_GetTriangleHistory_Back");
    }

    public void CsSystem_VersionController(string version, string optionId)
    {
        JsonData msg = Msg("switch");
        msg["version"] = version;
        msg["optionId"] = optionId;
        Send<ScSystem_VersionController>(msg, "UIController_VersionController");
    }

    public void CsVersionController_All()
    {
        Send<ScVersionController_backType>(Msg("allSwitches"), "UIController_ScVersionControler_back");
    }
}
