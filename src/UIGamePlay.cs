/*
 * In-game HUD. It builds one icon per bullet and one marker per stage, and shows the current and
 * next level numbers. Start subscribes to the GameManager events and Close unsubscribes from them,
 * so the two must stay paired. Event handlers mark spent bullets and reached stages, toggle the
 * bullet-time line and crosshair, and time the level and the episode. OnGameFinish decides whether
 * to advance to the next stage, save progress and open the game-over window, or show defeat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePlay : UIWindowBase
{
    public static UIGamePlay Instance { get; private set; }

    public GamePlayBullet Obj_Bullet;
    public GamePlayLevel Obj_Level;
    public Transform Root_Bullet;
    public Transform Root_Level;
    public GameObject m_EffectLine;
    public Text Label_Now_Level;
    public Text Label_NextLevel;

    /// <summary>
    /// GameTimeTotal and GameTimeLevelTotal cover the whole episode, while GameTimeLevelCurrent
    /// covers only the current stage.
    /// </summary>
    private float GameTimeTotal;
    private float GameTimeLevelCurrent;
    private float GameTimeLevelTotal;

    private List<GamePlayBullet> List_Bullet = new List<GamePlayBullet>();
    private List<GamePlayLevel> List_Level = new List<GamePlayLevel>();

    private CrosshairController m_Crosshair;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }


    void Start()
    {
        LevelConfig levelConfig = GameManager.CurrentLevel;
        //子弹节点
        for (int i = 0; i < levelConfig.BulletTotal; i++)
        {
            GamePlayBullet obj = Instantiate(Obj_Bullet, Root_Bullet);
            // Bullets below the first star threshold are flagged. With Star[0] = 5, bullets 0 to 4
            // get true.
            obj.Init(i < levelConfig.Star[0]);
            // Bullets already spent from earlier stages start as used.
            if (GameManager.Instance.UseBulletTotal > i)
                obj.SetUse();
            obj.name = i.ToString();
            // Each new bullet is moved to the front, so the sibling order runs in reverse of the
            // index order. Lookups use List_Bullet, not the sibling order.
            obj.transform.SetAsFirstSibling();
            List_Bullet.Add(obj);
        }
        //关卡节点
        for (int i = 0; i < GameManager.Instance.LevelTotalCount; i++)
        {
            GamePlayLevel obj = Instantiate(Obj_Level, Root_Level);
            // Every stage up to and including the current one is marked as current.
            obj.IsCurrent = i <= GameManager.Instance.NowLevelIndex;
            obj.name = i.ToString();
            obj.transform.SetAsLastSibling();
            List_Level.Add(obj);
        }

        Label_Now_Level.text = "" + (levelConfig.Index + 1);
        Label_NextLevel.transform.parent.SetAsLastSibling();
        int index = levelConfig.Index + 2;
        // Shows the next level's one-based number, wrapping to 1 past the last level. With 20
        // levels and Index 19, 21 > 20, so it shows 1.
        Label_NextLevel.text = "" + (index > LevelSetting.Instance.levels.Length ? 1 : index);

        // Handlers are removed in Close. Any handler added here needs a matching removal there.
        GameManager.Instance.OnPlayerShoot += OnPlayerShoot;
        GameManager.Instance.OnInitLevel += OnInitLevel;
        GameManager.Instance.OnGameFinish += OnGameFinish;
        GameManager.Instance.OnGameStart += OnGameStart;
        GameManager.Instance.OnBulletTimeStart += OnBulletTimeStart;
        GameManager.Instance.OnBulletTimeEnd += OnBulletTimeEnd;
    }

    public override void Close()
    {
        base.Close();
        GameManager.Instance.OnPlayerShoot -= OnPlayerShoot;
        GameManager.Instance.OnInitLevel -= OnInitLevel;
        GameManager.Instance.OnGameFinish -= OnGameFinish;
        GameManager.Instance.OnGameStart -= OnGameStart;
        GameManager.Instance.OnBulletTimeStart -= OnBulletTimeStart;
        GameManager.Instance.OnBulletTimeEnd -= OnBulletTimeEnd;
    }

    void Update()
    {
        GameTimeTotal += Time.deltaTime;
        GameTimeLevelCurrent += Time.deltaTime;

        // The aim hint runs only when the level enables it, bullet time is on and a crosshair was
        // found when bullet time started.
        if (GameManager.CurrentLevel.ShowHintAim && GameManager.Instance.IsBulletTime && m_Crosshair)
        {
            m_Crosshair.HintAimColor(PlayerController.Instance.ShootPosition);
        }
    }

    private void OnGameStart()
    {
        // Stage 0 opens a new episode. It resets the episode timers, counts a play of the level
        // and tracks episodeStart.
        if (GameManager.Instance.NowLevelIndex == 0)
        {
            GameTimeTotal = 0;
            GameTimeLevelTotal = 0;
            LevelDataManager.Instance.AddPlayTimes(GameManager.CurrentLevel.Index);
            RenveVanHelper.Track("episodeStart", 1);
        }
        GameTimeLevelCurrent = 0;
        RenveVanHelper.Track("levelStart");
    }

    private void OnBulletTimeStart()
    {
        m_EffectLine.SetActive(true);
        // The crosshair is cached for the length of bullet time and cleared when it ends.
        m_Crosshair = GameManager.Instance.GetLevelObjController<CrosshairController>();
    }

    private void OnBulletTimeEnd()
    {
        m_EffectLine.SetActive(false);
        m_Crosshair = null;
    }

    private void OnPlayerShoot()
    {
        // Marks the entry at UseBulletTotal - 1, which matches Start marking every bullet below
        // UseBulletTotal as used. After a third shot, bullet 2 is marked.
        List_Bullet[GameManager.Instance.UseBulletTotal - 1].SetUse();
    }

    private void OnGameFinish(bool isWin)
    {
        // The stage time is added before the episode total is reported below.
        GameTimeLevelTotal += GameTimeLevelCurrent;
        RenveVanHelper.Track("levelEnd", GameTimeLevelCurrent, isWin ? 0 : 1, GameManager.Instance.UseBulletLevel);
        // The last stage closes the episode. Stars are counted the same way as in UIGameOver and
        // reported as 0 on a loss.
        if (GameManager.Instance.NowLevelIndex >= GameManager.Instance.LevelTotalCount - 1)
        {
            int star = 3;
            for (int i = 0; i < GameManager.CurrentLevel.Star.Length; i++)
            {
                if (GameManager.Instance.UseBulletTotal <= GameManager.CurrentLevel.Star[i])
                    break;
                star--;
            }
            RenveVanHelper.Track("episodeEnd", GameTimeTotal, isWin ? 0 : 1, isWin ? star : 0,
                GameManager.Instance.UseBulletTotal,
                LevelDataManager.Instance.GetTotalTimes(GameManager.CurrentLevel.Index),
                LevelDataManager.Instance.GetFirstClearTimes(GameManager.CurrentLevel.Index),
                GameTimeLevelTotal);
        }

        if (isWin)
        {
            if (GameManager.Instance.NowLevelIndex >= GameManager.Instance.LevelTotalCount - 1)
            {
                LevelDataManager.Instance.SetLevelClear(GameManager.CurrentLevel.Index);
                // Clearing the final level saves levels.Length as the index and 0 as the last
                // played level. Otherwise it saves the next level.
                if (GameManager.CurrentLevel.Index >= LevelSetting.Instance.levels.Length - 1)
                {
                    GameData.SetLevelIndex(LevelSetting.Instance.levels.Length);
                    GameData.SetLevelLastPlay(0);
                }
                else
                {
                    GameData.SetLevelIndex(LevelSetting.Instance.GetLevelByIndex(GameManager.CurrentLevel.Index + 1).Index);
                    GameData.SetLevelLastPlay(GameManager.CurrentLevel.Index + 1);
                }
                UIManager.Instance.CloseAllWindow();
                UIManager.Instance.OpenWindow<UIGameOver>(EUIName.GameOver, (win) =>
                {
                    win.Open(true);
                });
            }
            else
            {
                // The main menu opens only after the camera finishes moving to the next stage,
                // which InitLevel starts.
                CameraController.Instance.OnMoveOver = () =>
                {
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                };
                GameManager.Instance.InitLevel();
            }
        }
        else
        {
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIGameOver>(EUIName.GameOver, (win) =>
            {
                win.Open(false);
            });
        }
    }



    public void ButtonEvent_Shoot()
    {
        if (GameManager.Instance.IsBulletTime == false)
            return;
        // With every bullet spent, a shot only plays the empty sound.
        if (GameManager.Instance.UseBulletTotal >= GameManager.CurrentLevel.BulletTotal)
        {
            Common.PlaySoundEffect("Common:none");
            return;
        }
        if (PlayerController.Instance != null)
            PlayerController.Instance.Shoot(GameManager.Instance.AimPosition);
    }

    private void OnInitLevel(int index)
    {
        // Indexes outside the built stage markers are ignored.
        if (index < 0 || index >= List_Level.Count)
            return;

        List_Level[index].IsCurrent = true;
    }
}
