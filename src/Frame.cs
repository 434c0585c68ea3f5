/*
 * A clickable grid cell that turns red under the mouse and remembers its grid position and fill
 * state. A click is forwarded to the controller as a drop into its column.
 */
using UnityEngine;

public class Frame : MonoBehaviour {
	public enum Fill_Type{FILL_NONE, FILL_BLACK, FILL_WHITE};
	private Color m_original;
	private GameControl m_gameControl;
	private int m_posX;
	private int m_posY;
	private int m_posYForMake;
	private Fill_Type m_type;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMouseEnter()
	{
		// The current color is saved so that OnMouseExit can restore it.
		m_original = GetComponent<Renderer>().material.color;
		GetComponent<Renderer>().material.color = Color.red;
	}

	public void OnMouseExit()
	{
		GetComponent<Renderer>().material.color = m_original;
	}

	public void setData(GameControl gameControl, int x, int y, int yForMake)
	{
		m_gameControl = gameControl;
		m_posX = x;
		m_posY = y;
		m_posYForMake = yForMake;
	}

	public void fill(Fill_Type type)
	{
		m_type = type;
	}

	public Fill_Type getFill()
	{
		return m_type;
	}

	public void OnMouseUp()
	{
		// This sends the stored spawn row rather than m_posY, so every cell in a column starts its
		// drop from the same row.
		m_gameControl.makeBall(m_posX, m_posYForMake);
	}
}
