
/// <summary>
/// Per-player record that GameDataManager stores. It holds identity (PlayerId, peerID, IsMaster),
/// the chosen role and car, props, race progress such as laps, ranking, distances and track area,
/// and finish state. Its defaults give the bear role and car, no props, zero progress and null
/// identity strings. GetLocalPlayerData hands out such a default when no local player is listed.
/// </summary>
public class PlayerData
{
    //运行时PlayerID
    public uint PlayerId;
    //GarvobexID
    public string peerID;

    public bool IsMaster;
    public int Ranking;
    public float SpendTime;
    public bool NormalFinish;
    public int ShowLaps;
    public ePropType selProp = ePropType.NONE;
    public ePropType altProp = ePropType.NONE;
    public float DriftValue;
    public bool IsFinish;
    public int TotalBlockNum;
    public int PreBlockNum;
    public string name;
    public RoleType role;
    public CarModeType carType;
    public int StartPositionId;

    //玩家行驶距离
    public float m_Distance;
    public int CurLaps;

    public Misc.CrossOverEdge.AreaIndex areaIndex;
    public float distanceFromBeginning;
    public float distanceInLapFromGoal;


    public PlayerData()
    {
        PlayerId = 0;
        peerID = null;

        IsMaster = false;
        Ranking = 0;
        SpendTime = 0;
        NormalFinish = false;
        ShowLaps = 0;
        selProp = ePropType.NONE;
        altProp = ePropType.NONE;
        DriftValue = 0;
        IsFinish = false;
        PreBlockNum = 0;
        name = null;
        role = RoleType.EBear;
        carType = CarModeType.CAR_BEAR;
        StartPositionId = 0;

        m_Distance = 0;
        CurLaps = 0;

        areaIndex = Misc.CrossOverEdge.AreaIndex.Left;
        distanceFromBeginning = 0.0f;
        distanceInLapFromGoal = 0.0f;
    }
}
