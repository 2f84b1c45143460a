/// <summary>
/// The package a build is made for; GameSetting.AppPlatform derives it from the SDK's package flags.
/// </summary>
public enum PlatformVersion
{
	International,
	ChineseAndroid,
	ChineseAudit,
}

public enum ESkinLimitType
{
	Own,
}

public enum ESkinUnlockTypeMT
{
	NoAdsGift,
}

public enum ESkinType
{
}

public enum ESkinPageType
{
}

public enum EAwarType
{
}
