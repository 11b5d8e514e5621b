/*
 * Spins two light objects about their Y axis at speed degrees per second and blinks two flash
 * lights.
 */
using UnityEngine;
using System.Collections;

public class PoliceLights : MonoBehaviour {

		public GameObject light1;
		public GameObject light2;
		public GameObject flash;
		public GameObject flash1;

		public float speed;

		public AudioClip siren;


	void Start () 
	{
		StartCoroutine(Lights());
	}

	void Update ()
	{
		light1.transform.Rotate(0, speed * Time.deltaTime, 0);
		light2.transform.Rotate(0, speed * Time.deltaTime, 0);

	}

	/// <summary>
	/// Flash toggles at 0, 0.2 and 0.4 s and flash1 at 0.2 and 0.4 s, so lights that start in the
	/// same state alternate. Each round starts a fresh copy of this coroutine.
	/// </summary>
	IEnumerator Lights()
	{
		flash.light.enabled = !flash.light.enabled;
		yield return new WaitForSeconds(0.2f);
		flash1.light.enabled = !flash1.light.enabled;
		StartCoroutine(Lights());

	}

	IEnumerator PlaySiren()
	{
		
		AudioSource.PlayClipAtPoint(siren,transform.position);
		yield return new WaitForSeconds(audio.clip.length);
		StartCoroutine(PlaySiren());

	}
}
