/*
 * Runs a scene's sequence of levels, each a child root in m_LevelRoot, and reports progress
 * through its public events. InitLevel advances to the next root and places the player at its
 * StartPoint, and StartGame begins the run. BulletTimeEnd schedules the win check two seconds
 * later. A level is won only when no hostage is dead and every enemy is dead; otherwise surviving
 * enemies shoot the player and failure is reported after another two seconds.
 */
using TORVILOR;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : PBase
{
	public static GameManager Instance { get; private set; }
	public static LevelConfig CurrentLevel { get; private set; }

	[Header("Binding")]
	[SerializeField] private GameObject[] m_LevelRoot;

	[Header("Property")]
	private int m_NowIndex = -1;
	public int LevelTotalCount { get { return m_LevelRoot.Length; } }
	public int NowLevelIndex { get { return m_NowIndex < 0 ? 0 : m_NowIndex; } }
	public bool IsGameOver { get; private set; }
	public bool IsBulletTime { get; private set; }
	public int UseBulletTotal { get; private set; }
	public int UseBulletLevel { get; private set; }
	public Vector3 AimPosition { get { return m_CurrentCrosshair == null ? Vector3.zero : m_CurrentCrosshair.CrosshairPos; } }
	private CrosshairController m_CurrentCrosshair;

	public Action OnGameStart;
	public Action OnBulletTimeStart;
	public Action OnBulletTimeEnd;
	public Action OnPlayerShoot;
	public Action<int> OnInitLevel;
	public Action<bool> OnGameFinish;


	protected override void SuperAwake()
	{
		base.SuperAwake();

		Instance = this;
	}

	protected override void SuperStart()
	{
		base.SuperStart();

		IsGameOver = true;

		m_NowIndex = -1;
		UseBulletTotal = 0;
		UseBulletLevel = 0;

		InitLevel();

	}


	private bool b_ShowBanner = true;


	/// <summary>
	/// The config is stored statically before loading, so it outlives the scene change. The
	/// returned operation is null for a synchronous load.
	/// </summary>
	public static AsyncOperation SetConfigToLoadScene(LevelConfig config, bool isAsync = false)
	{
		AsyncOperation op = null;
		CurrentLevel = config;

		Debug.Log("=====Load Scene: " + CurrentLevel.SceneName);

		if (isAsync)
		{
			op = SceneManager.LoadSceneAsync(CurrentLevel.SceneName, LoadSceneMode.Single);
		}
		else
		{
			SceneManager.LoadScene(CurrentLevel.SceneName, LoadSceneMode.Single);
		}

		return op;
	}


	public void InitLevel()
	{
		// On the last root this returns without changing anything, e.g. with 3 roots and index 2
		// nothing happens.
		if (m_NowIndex + 1 >= m_LevelRoot.Length)
			return;

		m_NowIndex++;

		IsBulletTime = false;

		Transform startPos = GetLevelObjTransform("StartPoint");

		CameraController.Instance.SetFollowDir(30, true);

		// The player is created from the default skin prefab only when none exists; otherwise the
		// existing one is reset and moved.
		if (PlayerController.Instance == null)
		{
			GameObject player = Instantiate(SkinSetting.Instance.DefaultSkin.Prefab);
			player.transform.position = startPos.position;
			player.transform.forward = startPos.forward;
		}
		else
		{
			PlayerController.Instance.ResetState();
			PlayerController.Instance.transform.position = startPos.position;
			PlayerController.Instance.transform.forward = startPos.forward;
		}
		if (OnInitLevel != null)
			OnInitLevel(m_NowIndex);
	}

	public void StartGame()
	{
		PlayerController.Instance.JumpStart();

		CameraController.Instance.SetFollowDir(60, false);
		CameraController.Instance.StartMotion();

		IsGameOver = false;
		UseBulletLevel = 0;

		Common.PlaySoundEffect("Common:loading");

		if (OnGameStart != null)
			OnGameStart();
	}


	public void BulletTimeStart()
	{
		m_CurrentCrosshair = GetLevelObjController<CrosshairController>();
		m_CurrentCrosshair.StartMotion();

		IsBulletTime = true;

		if (OnBulletTimeStart != null)
			OnBulletTimeStart();
	}

	public void BulletTimeEnd()
	{
		PlayerController.Instance.BulletTimeEnd();
		IsBulletTime = false;

		// Invoke looks up the method by name, so renaming DoCheckGameFinish or DoFailEvent stops
		// the finish flow without a compile error.
		Invoke("DoCheckGameFinish", 2f);

		if (OnBulletTimeEnd != null)
			OnBulletTimeEnd();
	}

	private void DoCheckGameFinish()
	{
		bool isWin = true;

		HostageUnit[] hostageCons = m_LevelRoot[m_NowIndex].GetComponentsInChildren<HostageUnit>();
		for (int i = 0; i < hostageCons.Length; i++)
		{
			if (hostageCons[i].IsDead)
			{
				isWin = false;
				break;
			}
		}

		if (isWin)
		{
			// Every surviving enemy fires, not just the first. For example, with two of three
			// enemies alive, both shoot, and the fail event follows two seconds later.
			EnemyUnit[] enemyCons = m_LevelRoot[m_NowIndex].GetComponentsInChildren<EnemyUnit>();
			for (int i = 0; i < enemyCons.Length; i++)
			{
				if (!enemyCons[i].IsDead)
				{
					enemyCons[i].Shoot(PlayerController.Instance.HurtPosition);
					isWin = false;
				}
			}

		}

		if (isWin)
		{
			if (OnGameFinish != null)
				OnGameFinish(isWin);
		}
		else
		{
			Invoke("DoFailEvent", 2f);
		}
	}

	private void DoFailEvent()
	{
		if (OnGameFinish != null)
			OnGameFinish(false);
	}

	public void PlayerShoot()
	{
		UseBulletTotal++;
		UseBulletLevel++;
		if (OnPlayerShoot != null)
			OnPlayerShoot();
	}

	public T GetLevelObjController<T>()
	{
		return m_LevelRoot[m_NowIndex].GetComponentInChildren<T>();
	}

	public Transform GetLevelObjTransform(string name)
	{
		return m_LevelRoot[m_NowIndex].transform.Find(name);
	}


	public void ShowBannerAds()
	{
		b_ShowBanner = true;
		// The banner is retried every two seconds after a one-second delay. Hiding only clears the
		// flag, so the repeating call keeps running but returns early.
		InvokeRepeating("OnBannerShow", 1f, 2f);
	}

	public void HideBannerAds()
	{
		b_ShowBanner = false;
		WJUtils.HideAds();
	}

	protected void OnBannerShow()
	{
		if (!b_ShowBanner)
			return;
		base.OnBannerShow();
	}

}
