/// <summary>
/// Environment events numbered from None at 0, with MiniBossGargoyle, the last member, at 12.
/// </summary>
public enum EnviroEventType
{
	None,
	SpawnItem,
	EnemySpawn,
	BirdsFlyingAbove,
	RabbitsFollowDash,
	BabyBatSpawning,
	OozeSpawnEvent,
	BugsFlyingAround,
	HeadsPoppingOutOfPuddles,
	FishJumpingOutOfWaterOverPath,
	KnightsComingAlive,
	GlobeFallRollToPlayerTapToDestroy,
	MiniBossGargoyle
}
