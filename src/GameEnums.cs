/*
 * Game-wide enums. They include many enums named with Key whose members count up from 0 in steps
 * of one, plus state, type and mode enums for sockets, skills, tutorials, stores, teaching steps
 * and chat. System is imported for the Serializable attribute on two of the skill enums. Every
 * value is explicit, so a stored or transmitted number maps back to the same member only while
 * that value stays unchanged. Several enums share member names under different numbers, so
 * converting between them has to go by name rather than by a cast.
 */
using System;

/// <summary>
/// Square is 0, so an unassigned field of this type reads as Square.
/// </summary>
public enum PvpShapeModel
{
    Square = 0,
    Round = 1,
}

/// <summary>
/// Values run from 0 to 6. Casting an int outside that range compiles and runs but names no member,
/// so Enum.IsDefined is the check to use for such input.
/// </summary>
public enum PvpUserKey
{
    rank = 0,
    rankId = 1,
    gname = 2,
    lootProtoss = 3,
    nickname = 4,
    head = 5,
    pvpSword = 6,
}

/// <summary>
/// hpBase through wisBase hold 2 to 6, the same numbers those names have in TeachSceneKey. uid
/// comes last here at 7.
/// </summary>
public enum PvpUserRolesKey
{
    cid = 0,
    id = 1,
    hpBase = 2,
    attBase = 3,
    defBase = 4,
    magicStr = 5,
    wisBase = 6,
    uid = 7,
}

/// <summary>
/// cid, lv, enabled and type are each two above the same name in UserTalentKey. For example, lv is
/// 3 here and 1 there, so a cast between the two picks the wrong member.
/// </summary>
public enum PvpUserTalentKey
{
    id = 0,
    uid = 1,
    cid = 2,
    lv = 3,
    enabled = 4,
    type = 5,
}

public enum RaffleItemKey
{
    id = 0,
    bags = 1,
    item = 2,
    rate = 3,
}

/// <summary>
/// The numbered runs are contiguous, so gift n is 10 + n and bags n is 13 + n. For example, bags1
/// is 14 and bags4 is 17.
/// </summary>
public enum RaffleKey
{
    id = 0,
    name = 1,
    title = 2,
    icon1 = 3,
    icon2 = 4,
    previewicon = 5,
    previewicon1 = 6,
    free = 7,
    hint1 = 8,
    hint2 = 9,
    price = 10,
    gift1 = 11,
    gift2 = 12,
    gift3 = 13,
    bags1 = 14,
    bags2 = 15,
    bags3 = 16,
    bags4 = 17,
}

public enum RafflePointterTerRewardsKey
{
    id = 0,
    point = 1,
    rewards1 = 2,
}

public enum RankRewardKey
{
    rank = 0,
    gold = 1,
    diam = 2,
    coin = 3,
    firstReachRewards = 4,
    rankName = 5,
    robotName = 6,
}

public enum RedBagRwewardKey
{
    id = 0,
    type = 1,
    rankLow = 2,
    rankHigh = 3,
    prize = 4,
}

/// <summary>
/// done is 0, so a zero-initialized field or array element reads as done until another state is
/// assigned.
/// </summary>
public enum RequestPackState
{
    done = 0,
    handle = 1,
    inQueue = 2,
    fail = 3,
}

public enum ResFindKey
{
    id = 0,
    cost = 1,
    reward = 2,
    maxnumber = 3,
    icon = 4,
    note = 5,
}

public enum ResourcesKey
{
    id = 0,
    name = 1,
    icon = 2,
    userField = 3,
    describe = 4,
    dropguide = 5,
}

/// <summary>
/// Each six-slot group is contiguous: pName n is 13 + n, pointPro n is 19 + n and pIcon n is 25 +
/// n, so pIcon4 is 29. skill1 to skill6 run from 53 to 58, but skill0 is 61 at the end, not 52,
/// which is harmSkillRatio.
/// </summary>
public enum RoleKey
{
    id = 0,
    heroId = 1,
    name = 2,
    sex = 3,
    model = 4,
    icon = 5,
    career = 6,
    camp = 7,
    star = 8,
    quality = 9,
    nextId = 10,
    nextLv = 11,
    nextItem = 12,
    nextGold = 13,
    pName1 = 14,
    pName2 = 15,
    pName3 = 16,
    pName4 = 17,
    pName5 = 18,
    pName6 = 19,
    pointPro1 = 20,
    pointPro2 = 21,
    pointPro3 = 22,
    pointPro4 = 23,
    pointPro5 = 24,
    pointPro6 = 25,
    pIcon1 = 26,
    pIcon2 = 27,
    pIcon3 = 28,
    pIcon4 = 29,
    pIcon5 = 30,
    pIcon6 = 31,
    hpBase = 32,
    penetrate = 33,
    defCri = 34,
    hit = 35,
    harmReduceProp = 36,
    cureAddtion = 37,
    attSpeProp = 38,
    suckBloodProp = 39,
    attBase = 40,
    defBase = 41,
    wisBase = 42,
    evaBase = 43,
    cri = 44,
    magicStr = 45,
    breakArm = 46,
    harmReduce = 47,
    suckBlood = 48,
    cureAdd = 49,
    attSpe = 50,
    spe = 51,
    harmSkillRatio = 52,
    skill1 = 53,
    skill2 = 54,
    skill3 = 55,
    skill4 = 56,
    skill5 = 57,
    skill6 = 58,
    attWeight = 59,
    weight = 60,
    skill0 = 61,
}

/// <summary>
/// These share names with RoleKey but not numbers. heroId is 2 here and 1 in RoleKey, and career is
/// 3 here against 6, so values do not carry across by a cast.
/// </summary>
public enum RoleNoOpenKey
{
    id = 0,
    name = 1,
    heroId = 2,
    career = 3,
    camp = 4,
    star = 5,
    quality = 6,
}

public enum RoleStarKey
{
    id = 0,
    stone = 1,
    money = 2,
    returnStone = 3,
    levelAdd = 4,
    heroquality = 5,
}

/// <summary>
/// star n equals n and reward n is 3 + n, so reward2 is 5.
/// </summary>
public enum SceneRewardKey
{
    id = 0,
    star1 = 1,
    star2 = 2,
    star3 = 3,
    reward1 = 4,
    reward2 = 5,
    reward3 = 6,
}

/// <summary>
/// There are 46 members, 0 to 45. dropItem n is 18 + n (dropItem1 is 19 and dropItem6 is 24), and
/// taskName n is 33 + n.
/// </summary>
public enum SceneTypeKey
{
    id = 0,
    firstPassDrop = 1,
    terrain = 2,
    scenetype = 3,
    chapter = 4,
    chapter1 = 5,
    chapterName = 6,
    checkpoint = 7,
    prepoint = 8,
    name = 9,
    image = 10,
    firstPassStone = 11,
    descript = 12,
    replay = 13,
    isStar = 14,
    reqlv = 15,
    times = 16,
    magicstone = 17,
    dropGold = 18,
    dropItem1 = 19,
    dropItem2 = 20,
    dropItem3 = 21,
    dropItem4 = 22,
    dropItem5 = 23,
    dropItem6 = 24,
    userExp = 25,
    heroExp = 26,
    cost = 27,
    xunluId = 28,
    buxunluId = 29,
    bossId = 30,
    jingyingId = 31,
    xiaoguaiId = 32,
    jiguanId = 33,
    taskName1 = 34,
    taskName2 = 35,
    taskName3 = 36,
    GameFail = 37,
    fightVal = 38,
    winTeachId = 39,
    loseTeachId = 40,
    startFightIcon = 41,
    type = 42,
    uiStoryData = 43,
    cameraAnData = 44,
    arrow = 45,
}

public enum ServerWelfareKey
{
    id = 0,
    totalpoints = 1,
    personalPoints = 2,
    prize = 3,
}

/// <summary>
/// Starts at 1, so default(ServiceState), the value of any unassigned field, is 0 and matches no
/// member. Enum.IsDefined returns false for it.
/// </summary>
public enum ServiceState
{
    green = 1,
    yellow = 2,
    red = 3,
    maintain = 4,
    close = 5,
}

public enum SevenPrizeKey
{
    id = 0,
    dayTime = 1,
    tab = 2,
    name = 3,
    descript = 4,
    type = 5,
    number = 6,
    reward = 7,
    dropguide = 8,
    oldprize = 9,
}

public enum SignIn30DayKey
{
    id = 0,
    reward = 1,
    doubleVip = 2,
    hero30Reward = 3,
}

/// <summary>
/// day n is n + 1, so day7 is 8 and prefab follows at 9.
/// </summary>
public enum SignInKey
{
    id = 0,
    name = 1,
    day1 = 2,
    day2 = 3,
    day3 = 4,
    day4 = 5,
    day5 = 6,
    day6 = 7,
    day7 = 8,
    prefab = 9,
}

public enum SignType
{
    SignNpc = 0,
    SignPlayer = 1,
    SignBoss = 2,
    SignHinder = 3,
}

public enum SignalType
{
    Effect = 0,
    Skill = 1,
    Sound = 2,
}

/// <summary>
/// attrDes n is 2 + n and attr n is 6 + n, so attr4 is 10.
/// </summary>
public enum SkillAttriKey
{
    id = 0,
    name = 1,
    fieldName = 2,
    attrDes1 = 3,
    attrDes2 = 4,
    attrDes3 = 5,
    attrDes4 = 6,
    attr1 = 7,
    attr2 = 8,
    attr3 = 9,
    attr4 = 10,
}

/// <summary>
/// None is 3, the last member, so the default 0 is IsPhsicalAttack rather than None.
/// </summary>
public enum SkillDamageTypes
{
    IsPhsicalAttack = 0,
    IsMagicAttack = 1,
    IsAssist = 2,
    None = 3,
}

/// <summary>
/// There are 39 members, 0 to 38. s1Attr n is 21 + n and s2Attr n is 27 + n, so s2Attr1 is 28.
/// </summary>
public enum SkillDataKey
{
    id = 0,
    name = 1,
    limitLv = 2,
    heroPerLv = 3,
    costGoldRule = 4,
    icon = 5,
    descrip = 6,
    shortDescrip = 7,
    upLevelDescrip = 8,
    type = 9,
    hitDamageType = 10,
    magicDamage = 11,
    magicWeight = 12,
    maxSkillConsume = 13,
    ReleaseSkillGetPower = 14,
    range = 15,
    multiTargetRange = 16,
    startCoolTime = 17,
    coolTime = 18,
    sProb = 19,
    s1Id = 20,
    s1Prob = 21,
    s1Attr1 = 22,
    s1Attr2 = 23,
    s1Attr3 = 24,
    s1Attr4 = 25,
    s2Id = 26,
    s2Prob = 27,
    s2Attr1 = 28,
    s2Attr2 = 29,
    s2Attr3 = 30,
    s2Attr4 = 31,
    attrType = 32,
    attrBase = 33,
    attrRise = 34,
    attrType1 = 35,
    attrBase1 = 36,
    attrRise1 = 37,
    aniName = 38,
}

/// <summary>
/// Reuses a subset of the SkillDataKey names renumbered from 0, plus three passive-trigger members
/// at 22 to 24. magicDamage is 0 here but 11 in SkillDataKey, and casting 11 into this enum gives
/// s1Attr3.
/// </summary>
public enum SkillDataSoulKey
{
    magicDamage = 0,
    magicWeight = 1,
    maxSkillConsume = 2,
    range = 3,
    multiTargetRange = 4,
    coolTime = 5,
    sProb = 6,
    s1Id = 7,
    s1Prob = 8,
    s1Attr1 = 9,
    s1Attr2 = 10,
    s1Attr3 = 11,
    s1Attr4 = 12,
    s2Id = 13,
    s2Prob = 14,
    s2Attr1 = 15,
    s2Attr2 = 16,
    s2Attr3 = 17,
    s2Attr4 = 18,
    attrType = 19,
    attrBase = 20,
    attrRise = 21,
    passiveTriggerType = 22,
    passiveTriggerCondition = 23,
    passiveTriggerProbability = 24,
}

/// <summary>
/// This enum and SkillTypes both carry Serializable. A serializer that writes enums by number
/// stores 0 to 3, so renumbering members changes the meaning of data already written.
/// </summary>
[Serializable]
public enum SkillFindTargetType
{
    None = 0,
    HpLeast = 1,
    Farthest = 2,
    Random = 3,
}

[Serializable]
public enum SkillTypes
{
    Common = 0,
    Projectile = 1,
    FixedPoint = 2,
    NewProjectile = 3,
}

public enum SocketBindingState
{
    none = 0,
    waiting = 1,
    success = 2,
}

/// <summary>
/// connecting is 0, so an unassigned state reads as connecting, not offline.
/// </summary>
public enum SocketState
{
    connecting = 0,
    connected = 1,
    offline = 2,
}

public enum StaffLevelUpKey
{
    id = 0,
    lv = 1,
    rewards = 2,
}

public enum StarPropertyName
{
    ConditionID = 0,
    ConditionType = 1,
    ConnditionName = 2,
    LevelNumber = 3,
    MonsterName = 4,
    MonsterNumber = 5,
    MaxTime = 6,
    TargetName = 7,
    LiveHeroNumber = 8,
    ReachObject = 9,
    HeroName = 10,
    Position = 11,
    TaskName1 = 12,
    TaskName2 = 13,
    RoleDieInformation = 14,
    HeroBloodValue = 15,
    PickUpGoodNumber = 16,
}

public enum StoreKey
{
    id = 0,
    block = 1,
    dataTable = 2,
    item = 3,
    sale = 4,
    lverq = 5,
    rate = 6,
    priceoff = 7,
}

public enum StoreType
{
    Mystical = 0,
    PVP = 1,
    Society = 2,
    Hunter = 3,
    GodPvp = 4,
    VIPMall = 5,
    Diamond = 6,
}

/// <summary>
/// For n from 1 to 5, property n is 2n and property n_id is 2n + 1, so property3 is 6 and
/// property3_id is 7. property_suit n is 10 + n and stuffs n is 15 + n.
/// </summary>
public enum SuitKey
{
    id = 0,
    name = 1,
    property1 = 2,
    property1_id = 3,
    property2 = 4,
    property2_id = 5,
    property3 = 6,
    property3_id = 7,
    property4 = 8,
    property4_id = 9,
    property5 = 10,
    property5_id = 11,
    property_suit2 = 12,
    property_suit3 = 13,
    property_suit4 = 14,
    property_suit5 = 15,
    stuffs1 = 16,
    stuffs2 = 17,
    stuffs3 = 18,
    stuffs4 = 19,
    stuffs5 = 20,
}

public enum SummonerSkillType
{
    treatment = 0,
    inspire = 1,
    guard = 2,
    lightning = 3,
    duwu = 4,
    frozen = 5,
}

/// <summary>
/// Every member after NONE is a distinct power of two from 1 to 16384, so steps can be combined
/// with | and tested with &amp;. STAGE | EQUIP is 1 | 32 = 33, and (33 &amp; 32) != 0 shows EQUIP
/// is set. There is no Flags attribute, so ToString on such a combination returns "33", not the
/// names.
/// </summary>
public enum TUTORIAL_STEP
{
    NONE = 0,
    STAGE = 1,
    DUNGEON = 2,
    MANAGE = 4,
    FRIEND = 8,
    COMPOSE = 16,
    EQUIP = 32,
    SUMMON = 64,
    KEY = 128,
    GAMEMODE = 256,
    PVP = 512,
    SURVIVOR = 1024,
    AUTOPLAY = 2048,
    TAG = 4096,
    MAKEFRIEND = 8192,
    BOSS = 16384,
}

public enum TalentAwakeSecondKey
{
    id = 0,
    name = 1,
    descrip = 2,
    career = 3,
    skill1 = 4,
    skill2 = 5,
    maxLv = 6,
    consume = 7,
    head = 8,
    image = 9,
    model = 10,
}

public enum TalentKey
{
    id = 0,
    image = 1,
    name = 2,
    type = 3,
    rise = 4,
    risetype = 5,
    profNeed = 6,
    campNeed = 7,
    belongCamp = 8,
    preId = 9,
    maxLv = 10,
    upLvNeed = 11,
    describe = 12,
    shortDescribe = 13,
    upLevelDescrip = 14,
}

public enum TalentSkillKey
{
    id = 0,
    cid = 1,
    skillId = 2,
    skillLv = 3,
    needHeroId = 4,
    consume = 5,
}

/// <summary>
/// none is 0 and so the default, and the members run without gaps up to 21.
/// </summary>
public enum TalentType
{
    none = 0,
    cdReduce = 1,
    goldAdd = 2,
    slay = 3,
    explose = 4,
    changeModel = 5,
    greenSkill = 6,
    oppDamage = 7,
    shield = 8,
    hpRecovery = 9,
    criAdd = 10,
    teamPAttack = 11,
    teamMAttack = 12,
    teamShareDamage = 13,
    teamHpAdd = 14,
    teamBQFT = 15,
    teamWSXJ = 16,
    teamZHSL = 17,
    teamBXFF = 18,
    teamJTBF = 19,
    wind = 20,
    AddChangeModelTime = 21,
}

public enum TargetType
{
    OnlyToSelf = 0,
    Friend = 1,
}

public enum TaskPositionModel
{
    FirstPositon = 0,
    SecondPosition = 1,
    ThirdPositon = 2,
}

/// <summary>
/// Starts at 1, so the default value 0 names no member.
/// </summary>
public enum TaskType
{
    Activity = 1,
    DailyTask = 2,
    Achieve = 3,
}

public enum TeachButtonKey
{
    id = 0,
    descript = 1,
    fingerPosition = 2,
    angle = 3,
    tipPosition = 4,
    hasMask = 5,
    navigatePage = 6,
    isShowRing = 7,
}

public enum TeachHandMoveDirector
{
    left = 0,
    right = 1,
    up = 2,
    down = 3,
}

public enum TeachKey
{
    id = 0,
    nextBigId = 1,
    nextId = 2,
    type = 3,
    typeID = 4,
    rewards = 5,
    autoNextStep = 6,
    isSave = 7,
    needPic = 8,
    tips = 9,
    tipSize = 10,
    angle = 11,
    tipPosition = 12,
    isNotForce = 13,
    pageOpenEvent = 14,
    isCanInterrupt = 15,
    descript = 16,
}

public enum TeachSceneKey
{
    id = 0,
    hcid = 1,
    hpBase = 2,
    attBase = 3,
    defBase = 4,
    magicStr = 5,
    wisBase = 6,
    skillLv = 7,
    maxConsume = 8,
    skillLevels = 9,
    heroLv = 10,
    skillCd1 = 11,
    skillCd2 = 12,
    awakeCd = 13,
    Fightvalue = 14,
    PlayerMaxMagicPower = 15,
}

/// <summary>
/// open is 0 and none is 1, so an unassigned value reads as open, not none.
/// </summary>
public enum TeachStepState
{
    open = 0,
    none = 1,
}

/// <summary>
/// Starts at 1, so default(TeachType) is 0 and matches no member.
/// </summary>
public enum TeachType
{
    InGame = 1,
    UIStory = 2,
    Button = 3,
    Texture = 4,
    OnlyTip = 5,
}

public enum TeamBuyKey
{
    id = 0,
    name = 1,
    buydiam = 2,
    rewards = 3,
    numprize = 4,
}

public enum TeamRecommendKey
{
    teamid = 0,
    teamname = 1,
    teamposition = 2,
    teamintroduce = 3,
    teamhero = 4,
    pictureID = 5,
}

public enum TimeLuckyRewardKey
{
    id = 0,
    rank = 1,
    rewards = 2,
    rewards1 = 3,
}

public enum TitleKey
{
    id = 0,
    name = 1,
    type = 2,
    icon = 3,
    resource = 4,
    obtainType = 5,
    obtainParam = 6,
    valideType = 7,
    desc = 8,
    visible = 9,
    obtainTitles = 10,
    wearTitleId = 11,
    guide = 12,
}

/// <summary>
/// Starts at 1, so the default 0 is not a defined title type.
/// </summary>
public enum TitleType
{
    ChallengeTitle = 1,
    Active = 2,
    Else = 3,
}

/// <summary>
/// Each Pre state is one below its main state (PreBringIn 0 before BringIn 1, PreBringOut 2 before
/// BringOut 3). None is 4, so the default is PreBringIn, not None.
/// </summary>
public enum TweenPageBringState
{
    PreBringIn = 0,
    BringIn = 1,
    PreBringOut = 2,
    BringOut = 3,
    None = 4,
}

public enum TypeGuildHeadKey
{
    id = 0,
    image = 1,
}

/// <summary>
/// crystalMonsterID n is 8 + n, so crystalMonsterID1 is 9 and crystalMonsterID5 is 13.
/// </summary>
public enum TypeGuildKey
{
    id = 0,
    demand = 1,
    unlockModule = 2,
    maxnum = 3,
    everyday = 4,
    maxmember = 5,
    block = 6,
    storeReset = 7,
    pray = 8,
    crystalMonsterID1 = 9,
    crystalMonsterID2 = 10,
    crystalMonsterID3 = 11,
    crystalMonsterID4 = 12,
    crystalMonsterID5 = 13,
    PArmyMonsterID = 14,
    MArmyMonsterID = 15,
    towerMonsterID = 16,
}

/// <summary>
/// target n is 2n + 9 and reward n is 2n + 10, so target1 is 11, reward1 is 12, target4 is 17 and
/// reward4 is 18.
/// </summary>
public enum TypeGuildfbKey
{
    id = 0,
    terrain = 1,
    name = 2,
    bossId = 3,
    duration = 4,
    image = 5,
    guildlv = 6,
    reqlv = 7,
    enterNum = 8,
    resetNum = 9,
    resetCost = 10,
    target1 = 11,
    reward1 = 12,
    target2 = 13,
    reward2 = 14,
    target3 = 15,
    reward3 = 16,
    target4 = 17,
    reward4 = 18,
    KillRewards = 19,
}

public enum TypeGuildqfKey
{
    id = 0,
    type = 1,
    image = 2,
    sale = 3,
    output1 = 4,
    output2 = 5,
    progress = 6,
}

public enum UIStoryKey
{
    id = 0,
    UIStoryid = 1,
    Order = 2,
    HeroModel = 3,
    ModelSize = 4,
    LeftOrRight = 5,
    AnimateName = 6,
    HeroName = 7,
    TalkContent = 8,
}

public enum UnitType
{
    Hero = 0,
    Monster = 1,
    Boss = 2,
    ShowHero = 3,
}

public enum UserChatKey
{
    channel = 0,
    talker = 1,
    talkerName = 2,
    talkerHead = 3,
    msg = 4,
    target = 5,
    recharge = 6,
    sayTime = 7,
    exp = 8,
    voiceTime = 9,
    textType = 10,
    allianceType = 11,
    chatType = 12,
    strongHoldId = 13,
    index = 14,
    reciverId = 15,
    reciverName = 16,
    reciverIcon = 17,
    reciverLevel = 18,
    isCheck = 19,
}

public enum UserCkpotKey
{
    id = 0,
    uid = 1,
    ckid = 2,
    count = 3,
    star = 4,
    passed = 5,
    resetCount = 6,
    rewards = 7,
}

public enum UserCkstarRewardKey
{
    id = 0,
    uid = 1,
    chapter = 2,
    idx1 = 3,
    idx2 = 4,
    idx3 = 5,
}

public enum UserDailyTaskKey
{
    id = 0,
    uid = 1,
    task = 2,
    type = 3,
    progress = 4,
    stamp = 5,
    state = 6,
    submitTime = 7,
}

public enum UserEquipKey
{
    id = 0,
    uid = 1,
    cid = 2,
    rid = 3,
    exp = 4,
    pos = 5,
    soul = 6,
    suit = 7,
    star = 8,
    lossAddRate = 9,
}

public enum UserFriendKey
{
    id = 0,
    uid = 1,
    head = 2,
    logintime = 3,
    logintime1 = 4,
    recharge = 5,
    nickname = 6,
    exp = 7,
    rank = 8,
    curSword = 9,
    title = 10,
    userTitle = 11,
    guildName = 12,
    heroList = 13,
    openFight = 14,
    online = 15,
    team = 16,
    givePower = 17,
    recedPower = 18,
}

public enum UserHeroSkinKey
{
    id = 0,
    uid = 1,
    cid = 2,
    ownTime = 3,
}

public enum UserHuntKey
{
    uid = 0,
    bossId = 1,
    bossHpRate = 2,
    floor = 3,
    bosses = 4,
    resetCount = 5,
    monsterStars = 6,
}

public enum UserIAPKey
{
    cid = 0,
    effictive = 1,
    lastBuyDate = 2,
    buyCount = 3,
    expiryDate = 4,
}

/// <summary>
/// 79 keys, 0 to 78; appending at the end keeps existing keys stable, inserting does not.
/// </summary>
public enum UserKey
{
    uid = 0,
    devicetype = 1,
    nickname = 2,
    head = 3,
    gold = 4,
    diam = 5,
    online = 6,
    logintime = 7,
    onlinecount = 8,
    res = 9,
    spar = 10,
    exp = 11,
    power = 12,
    powtims = 13,
    pvpcount = 14,
    pvptims = 15,
    regtime = 16,
    coin = 17,
    battleCoin = 18,
    ComucopiaKey = 19,
    maxrank = 20,
    rankrewards = 21,
    pvpcd = 22,
    skillpots = 23,
    skillpotcd = 24,
    modifyNameCount = 25,
    talpot = 26,
    refreshStoreCount = 27,
    activity = 28,
    relicKey = 29,
    relicResetCount = 30,
    recharge = 31,
    buyPowerCount = 32,
    buyGoldCount = 33,
    huntCoin = 34,
    refreshGuildStoreCount = 35,
    refreshHuntStoreCount = 36,
    refreshAreanStoreCount = 37,
    guildCoin = 38,
    recedPowerCount = 39,
    guildName = 40,
    titleId = 41,
    /// <summary>
    /// pvpCorpsBox n is 41 + n and protossCorpsBox n is 57 + n, so each numbered run stays
    /// contiguous.
    /// </summary>
    pvpCorpsBox1 = 42,
    pvpCorpsBox2 = 43,
    pvpCorpsBox3 = 44,
    pvpSuperiseCorpsBox1 = 45,
    pvpSuperiseCorpsBox2 = 46,
    buypvpCount = 47,
    isBuyGrowupFund = 48,
    step = 49,
    baseProtoss = 50,
    lootProtoss = 51,
    protossLootCount = 52,
    protossLootStamp = 53,
    protossBrushStamp = 54,
    lootRevengeCount = 55,
    buyProtossLootCount = 56,
    buyLootRevengeCount = 57,
    protossCorpsBox1 = 58,
    protossCorpsBox2 = 59,
    protossCorpsBox3 = 60,
    buySkillPointCount = 61,
    buyVipPackageState = 62,
    lastFetchTime = 63,
    fetchDays = 64,
    xlRewdPot = 65,
    battleCount = 66,
    buyBattleCount = 67,
    magicka = 68,
    glamour = 69,
    elixir = 70,
    idcard = 71,
    hunshiExchangeNum = 72,
    worldFightFirstOpenTime = 73,
    equipAdvanceFailureRate = 74,
    exchangeCoin = 75,
    roles = 76,
    role = 77,
    skinTransfDiam = 78,
}

public enum UserMidasKey
{
    uid = 0,
    prop = 1,
    num = 2,
    grids = 3,
    stop = 4,
    target = 5,
    state = 6,
    ulv = 7,
    sword = 8,
    oppon = 9,
    boss = 10,
    chest = 11,
}

/// <summary>
/// defpos through robPos fill 9 to 18 in one block, with huntHpRate and huntEp at 12 and 13 inside
/// it, while pos stands apart at 5.
/// </summary>
public enum UserRolesKey
{
    id = 0,
    uid = 1,
    cid = 2,
    exp = 3,
    starlv = 4,
    pos = 5,
    skills = 6,
    node = 7,
    proexp = 8,
    defpos = 9,
    relicPos = 10,
    huntPos = 11,
    huntHpRate = 12,
    huntEp = 13,
    guildPos = 14,
    protossPos = 15,
    hugemoneyPos = 16,
    activityPos = 17,
    robPos = 18,
    skinId = 19,
    sword = 20,
    washAtt = 21,
    washTempAtt = 22,
    washLimits = 23,
    washTempLimits = 24,
    lv = 25,
    star = 26,
}

public enum UserTalentKey
{
    cid = 0,
    lv = 1,
    enabled = 2,
    type = 3,
}

/// <summary>
/// Some names match UserKey under other numbers: buyBattleCount is 11 here and 67 there.
/// </summary>
public enum VipKey
{
    id = 0,
    rmb = 1,
    powerLimit = 2,
    storeLimit = 3,
    vipBox = 4,
    clickGoldLimit = 5,
    clickGoldCri = 6,
    jyMission = 7,
    relicLimit = 8,
    pvpBuyLimit = 9,
    buyLootCount = 10,
    buyBattleCount = 11,
    buyRevengeCount = 12,
    pvpCdOpen = 13,
    buySkillLimit = 14,
    keepSoul = 15,
    extraBackpack = 16,
    pvpCD = 17,
    vipReward = 18,
    vipPackage = 19,
    vipPackagePrice = 20,
    descript = 21,
    convertStoneTime = 22,
    huntLimit = 23,
    equipStarUpRate = 24,
    equipStarDownRate = 25,
    guildBlessCount = 26,
    equipStarAutoUp = 27,
}

public enum WorldBossItemKey
{
    id = 0,
    uid = 1,
    gid = 2,
    head = 3,
    nickname = 4,
    guildname = 5,
    exp = 6,
    point = 7,
    num = 8,
    sword = 9,
    version = 10,
}

public enum WorldBossRewardKey
{
    id = 0,
    rankRange = 1,
    rankName = 2,
    reward1 = 3,
    reward2 = 4,
}

public enum WorldbossNoticeKey
{
    content = 0,
    time = 1,
}

public enum XuYuanChiKey
{
    id = 0,
    needdiam = 1,
    boxnumber = 2,
    needvip = 3,
}

/// <summary>
/// Each monster id sits three before its drop: xiaoguaiId 1 and xiaoguai_drop 4, jingyingId 2 and
/// jingying_drop 5, bossId 3 and boss_drop 6.
/// </summary>
public enum climbTowerKey
{
    id = 0,
    xiaoguaiId = 1,
    jingyingId = 2,
    bossId = 3,
    xiaoguai_drop = 4,
    jingying_drop = 5,
    boss_drop = 6,
    rewards = 7,
    buffs = 8,
    terrainScene = 9,
    Configuration = 10,
    fightVal = 11,
    nextId = 12,
    BrushPro = 13,
    InnerBrushPro = 14,
    WaitMin = 15,
    WaitMax = 16,
    TimeSpan = 17,
}

/// <summary>
/// PhsicalAndMagic is 3, which equals Phsical | Magic (1 | 2), though there is no Flags attribute.
/// None is 0 and the default.
/// </summary>
public enum hitType_Model
{
    None = 0,
    Phsical = 1,
    Magic = 2,
    PhsicalAndMagic = 3,
}

public enum languageType
{
    /// <summary>
    /// Chinese is 0, so an unassigned languageType reads as Chinese.
    /// </summary>
    Chinese = 0,
    English = 1,
    Cantonese = 2,
    UygurLanguage = 3,
}
