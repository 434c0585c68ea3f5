using UnityEngine;

public class Arrow : MonoBehaviour {
	public GameControl m_gameControl;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clicking the arrow restarts the game; initGame ignores the click while a ball is still
	/// falling.
	/// </summary>
	public void OnMouseUp ()
	{
		m_gameControl.initGame();
	}
}
