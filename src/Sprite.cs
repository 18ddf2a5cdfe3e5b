using UnityEngine;

/// <summary>
/// The game's sprite: a cell of a texture atlas, of which the borders crop a fraction of its height
/// from the top and the bottom. SyncWithAtlas applies them.
/// </summary>
public class Sprite : MonoBehaviour
{
	// The cell in the atlas, in texture coordinates (y up).
	public Rect m_atlasRect = new Rect(0, 0, 1, 1);
	public float m_topBorder;
	public float m_bottomBorder;
	// The part of the atlas that shows.
	public Rect m_shownRect = new Rect(0, 0, 1, 1);

	public void SyncWithAtlas()
	{
		float height = m_atlasRect.height;
		m_shownRect = new Rect(m_atlasRect.x, m_atlasRect.y + height * m_bottomBorder, m_atlasRect.width, height * (1 - m_topBorder - m_bottomBorder));
	}
}
