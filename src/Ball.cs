/*
 * Moves a dropped piece from its spawn point to its landing cell, then returns control to the game
 * controller and plays its sound.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour {
	private Vector3 m_start;
	private Vector3 m_target;
	private GameControl m_gameControl;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void fallDown(GameControl gameControl, Vector3 target)
	{
		m_gameControl = gameControl;
		m_start = transform.position;
		m_target = target;
		StartCoroutine(animate());
	}

	private IEnumerator animate()
	{
		float time = 0.0f;
		
		while (time <= 1.0f)
		{
			transform.position = Vector3.Lerp(m_start, m_target, time);
			time += 0.1f;
			yield return new WaitForFixedUpdate();
		}
		
		// The piece is snapped to the exact target because the stepped time can end the loop just
		// short of 1.0.
		transform.position = m_target;
		m_gameControl.animateEnd();
		GetComponent<AudioSource>().Play();

		yield return null;
	}
}
