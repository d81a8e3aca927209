/// <summary>
/// Results a native dialog can report; the exit prompt quits only on YES.
/// </summary>
public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
