/// <summary>
/// The screens of the system menus; OFF is no menu showing.
/// </summary>
public enum SystemGUIMode
{
	OFF,
	MAIN,
	PROFILES,
	CONFIRMDELETE,
	MAKENEW,
	SETTINGS,
	EXITCONFIRM,
	INGAME,
	BONUS,
	BADRESOLUTION,
	PASSEDDEMO,
	CORRUPTPROFILE,
	MORE,
}
