/// <summary>
/// The windows UIManager opens. Each name is also the window's prefab under Resources/UI/.
/// </summary>
public enum EUIName
{
	Preloading,
	GDPR,
	GDPRTips,
	GamePlay,
	MainMenu,
	Setting,
	GameOver,
	MessageBox,
	FloatingTips,
	NetWarning,
	Shop,
}
