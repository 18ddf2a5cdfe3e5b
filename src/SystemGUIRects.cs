using UnityEngine;

/// <summary>
/// Sizes and places of the system menus, in design pixels (1024x768).
/// </summary>
[System.Serializable]
public class SystemGUIRects
{
	public float m_profilesWidth = 400;
	public float m_newProfileWidth = 500;
	public float m_settingWidth = 500;
	public float m_inGameWidth = 400;
	public float m_bonusWidth = 600;
	public float m_mainMenuButtonWidth = 250;
	public Rect m_welcomeRect = new Rect(20, 20, 300, 200);
	public Rect m_mainMenuRect = new Rect(362, 250, 300, 400);
	public Rect m_zemRect = new Rect(704, 20, 300, 300);
	public Rect m_versionRect = new Rect(10, 10, 200, 40);
}
