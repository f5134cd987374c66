// The messages exchanged with the game's server.

public class BallPacket
{
    /// <summary>
    /// packetType uses the same numbers as RedGiftState, 1 and 2.
    /// </summary>
    public int packetType;
    public int firstTimeFlag;
    /// <summary>
    /// Money amounts arrive as doubles, and so do the wallet figures.
    /// </summary>
    public double amount;
    public int multiple;
}

public class BallWallet
{
    public double balance;
    // what the balance still lacks of the withdrawal threshold
    public double moreXWithdrawalAmount;
}

public class WithdrawalOrder
{
    public string orderId;
    public double amount;
}

public class ScBallGetBallState
{
    public int resultCode;
    public int packetType;
    public string packetToken;
}

public class ScBall_openBallSingle
{
    /// <summary>
    /// The single and double opening replies have the same shape.
    /// </summary>
    public BallPacket packet;
    public BallWallet wallet;
}

public class ScBall_openBallMultiple
{
    public BallPacket packet;
    public BallWallet wallet;
}

public class ScBallGetMyEat
{
    public BallWallet wallet;
}

public class CsBallWithdraw
{
    /// <summary>
    /// The example run withdraws 0.5.
    /// </summary>
    public double amount;
}

public class ScBallWithdraw
{
    public BallWallet wallet;
    public WithdrawalOrder withdrawalOrder;
}

public class ScWithdrawalOrdersHistory
{
    /// <summary>
    /// A reply without orders leaves this null.
    /// </summary>
    public WithdrawalOrder[] orders;
}

public class ScSystem_VersionController
{
    public string optionId;
    public string value;
}

public class ScVersionController_item
{
    public string optionId;
    /// <summary>
    /// Entries in the all-switches reply carry two values, where the single switch reply has one.
    /// </summary>
    public string value1;
    public string value2;
}

public class ScVersionController_backType
{
    public ScVersionController_item[] items;
}
