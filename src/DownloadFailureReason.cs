/// <summary>
/// Why a download failed: None (0) means no failure, and each other member names the step that
/// failed.
/// </summary>
public enum DownloadFailureReason
{
	None,
	FailedToGetTime,
	FailedToParseTime,
	FailedToDownloadSettings,
	FailedToParseJSON
}
